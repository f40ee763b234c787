/*
 * Builds the battle roster for one stage and keeps it current as players join, leave or swap
 * ships. The constructor loads the stage config and wraps each entry of the photon-id-to-ship
 * dictionary in a GMapChar. On the master client it also adds the stage's listed heroes as NPCs,
 * with photon ids counted up from npcPhotonIdFrom. ChangeAvatar, AddAvatar and RemoveAvatar later
 * edit the shared charList and mainChar. gameState becomes Loading only after the roster is built.
 */
using Model.Character;
using System.Collections.Generic;
using System.Collections.Concurrent;
using UnityEngine;
using System.Collections.ObjectModel;

namespace Model.Battle{
	/// <summary>
	/// For IB game.
	/// Player or npc characters are spawned here
	/// </summary>
	public class GMap : GObject {
        /*--------------------------------------------*/
        private CfgStage _stage;
		/// <summary>
		/// Public field, so code outside this class can also edit the roster; as an
		/// ObservableCollection, each change raises CollectionChanged.
		/// </summary>
		public ObservableCollection<GMapChar> charList;
		/// <summary>
		/// Null until some entry's photon id equals the constructor's mainCharPhotonId, or until
		/// SetMainAvatar is called.
		/// </summary>
		private GMapChar _mainChar;
		private GameState _gameState;

		/*-------------------------------------------------*/
		public const int npcPhotonIdFrom = 101;
		/*-------------------------------------------------*/

		public GMap(string stageId, int mainCharPhotonId, Dictionary<int, Item.UsrShip> photonIdToHeroDict, bool isMasterCLient){
            // Must run before the loop, which reads stage.repoId for each NPC entry.
            stage = RepositoryDao<CfgStage>.Get(stageId);
			charList = new ObservableCollection<GMapChar>();
			foreach( KeyValuePair<int, Item.UsrShip> kv in photonIdToHeroDict ){
				bool isMainChar = (mainCharPhotonId == kv.Key);
				// Ids of 101 and above count as NPCs, the same test IsNpc applies; only they
				// receive the stage's repoId, while players get string.Empty.
				bool isNpc = (kv.Key >= npcPhotonIdFrom);
				GMapChar gMapChar = new GMapChar(kv.Value, this, kv.Key, isMainChar, (isNpc? stage.repoId: string.Empty));
				charList.Add(gMapChar);
				if (isMainChar) {
					mainChar = gMapChar;
				}
			}

			//For both npc battles, masterclient generates npc
			if (isMasterCLient) {
				// One NPC per entry of the stage hero list, with ids counted from npcPhotonIdFrom:
				// the entry at index 2 gets 101 + 2 = 103.
				for (int i=0; i<stage.usrheroList.Count; i++) {
					string userHeroId = stage.usrheroList[i];
					/*Seemingly using cfgHeroId for GMapChar hash would be
					*better, but it wasn't done for backward compatibility*/
					GMapChar gMapChar = new GMapChar(RepositoryDao<Item.UsrShip>.Get(userHeroId), this, npcPhotonIdFrom+i, false, stage.repoId);
					charList.Add(gMapChar);
				}
			}

			gameState = GameState.Loading;
		}

		/*------------------------------------------------------------------*/
        public CfgStage stage {
            get { return _stage; }
            private set{ this.SetProperty(ref _stage, value, "stage"); }
        }
		public GMapChar mainChar {
			get { return _mainChar; }
			private set{ this.SetProperty(ref _mainChar, value, "mainChar"); }
		}
		public GameState gameState {
            get { return _gameState ; }
            private set{ this.SetProperty(ref _gameState, value, "gameState"); }
        }
		/*------------------------------------------------------------------*/
		public static bool IsNpc(GMapChar ga){
			// Example: a photon id of 100 gives false and 101 gives true.
			return (ga.photonId >= npcPhotonIdFrom);
		}

		public GMapChar ChangeAvatar(string _userHeroId, int _photonId){
			int i = 0;
			GMapChar gMapChar = null;
			// Linear scan for the first entry with the photon id; the list is only edited after
			// the break, so the enumerator is never used after a change.
			foreach(GMapChar gc in charList){
				if (gc.photonId == _photonId) {
                    // The replacement keeps main-character status, and mainChar is repointed
                    // before the old entry leaves the list; it always gets string.Empty as stage
                    // id, even for ids of 101 or more.
                    bool isMainChar = (gc == mainChar);
					gMapChar = new GMapChar(RepositoryDao<Item.UsrShip>.Get(_userHeroId), this, _photonId, isMainChar, string.Empty);
					if (isMainChar) {
						SetMainAvatar(gMapChar);
					}
					break;
				}
				i++;
			}
			// Removing and inserting at the same index keeps the slot's position and raises a
			// Remove, then an Add, notification. If no entry matched, i equals charList.Count and
			// RemoveAt throws ArgumentOutOfRangeException.
			charList.RemoveAt(i);
			charList.Insert(i, gMapChar);

			return gMapChar;
		}

		public GMapChar AddAvatar(string _userHeroId, int _photonId){
			GMapChar gMapChar = null;
			// Appended at the end as a non-main character with an empty stage id; no check is made
			// for an entry that already has this photon id.
			gMapChar = new GMapChar(RepositoryDao<Item.UsrShip>.Get(_userHeroId), this, _photonId, false, string.Empty);
			charList.Add(gMapChar); 
			return gMapChar;
		}

		public GMapChar RemoveAvatar(int _photonId){
			int i = 0;
			GMapChar gMapChar = null;
			foreach(GMapChar gc in charList){
				if (gc.photonId == _photonId) {
					gMapChar = gc;
					// Removing inside the foreach works only because break follows at once; going
					// on with the loop would throw InvalidOperationException. If nothing matches,
					// null is returned.
					charList.RemoveAt(i);
					break;
				}
				i++;
			}
			return gMapChar;
		}

		/// <summary>
		/// Does not check that gChar is in charList.
		/// </summary>
		public void SetMainAvatar (GMapChar gChar){
			mainChar = gChar;
		}

	}//end of GMap
	
}//end of namespace
