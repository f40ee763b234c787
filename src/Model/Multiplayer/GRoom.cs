/*
 * Snapshot of one multiplayer room. It holds the Photon room name, a separate shown name and a
 * progression value. It also keeps the leader's face id, level, isLeaderMale flag and class, plus
 * a per-CharacterClass player count. The constructor sets every value once through private setters
 * that call SetProperty. playerDict is filled lazily when null, and AddCharacterToPlayerDict
 * raises the count for a ship's class.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using UnityEngine;

using Model.Battle;
using Service;

namespace Model.Multiplayer {
	public class GRoom : GObject {
        /*--------------------------------------------*/
		//Players
        private string _shownRoomName;
        private string _photonRoomName;
		private int _roomProgression;

		//Leader
		private int _leaderFaceId;
		private int _leaderLv;
		private bool _isLeaderMale;
		private string _leaderClass;

		/// <summary>
		/// Maps each class to a count; may hold null after construction until the getter replaces
		/// it.
		/// </summary>
		private Dictionary<CharacterClass, int> _playerDict;
        /*--------------------------------------------*/

		public GRoom(string photonRoomName, string shownRoomName, int leaderFaceId, int leaderLv, Dictionary<CharacterClass, int> playerDict, int roomProgression, bool isLeaderMale, CharacterClass leaderClass) {                
            this.photonRoomName   =  photonRoomName;
            this.shownRoomName = shownRoomName;
			this.leaderFaceId = leaderFaceId;
			this.leaderLv = leaderLv;
			this.playerDict = playerDict;
			this.roomProgression = roomProgression;
			this.isLeaderMale = isLeaderMale;
			// Enum ToString stores the member's name rather than its numeric value, so leaderClass
			// is a string while playerDict keys stay CharacterClass.
			this.leaderClass = leaderClass.ToString();
		}

		//------------------------ INTERFACES
		public string shownRoomName {
			get { return _shownRoomName; }
			private set{ this.SetProperty(ref _shownRoomName, value, "shownRoomName"); }
		}
		public string  photonRoomName {
			get { return _photonRoomName; }
			private set{ this.SetProperty(ref _photonRoomName, value, "photonRoomName"); }
		}
		public int roomProgression {
			get { return _roomProgression; }
			private set{ this.SetProperty(ref _roomProgression, value, "roomProgression"); }
		}
		public int leaderFaceId {
			get { return _leaderFaceId; }
			private set{ this.SetProperty(ref _leaderFaceId, value, "leaderFaceId"); }
		}
		public int leaderLv {
			get { return _leaderLv; }
			private set{ this.SetProperty(ref _leaderLv, value, "leaderLv"); }
		}
		public bool isLeaderMale {
			get { return _isLeaderMale; }
			private set{ this.SetProperty(ref _isLeaderMale, value, "isLeaderMale"); }
		}
		public string leaderClass {
            get { return _leaderClass ; }
			private set{ this.SetProperty(ref _leaderClass, value, "leaderClass"); }
        }
		public Dictionary<CharacterClass, int> playerDict {
            get { 
				// Writes the new empty dictionary straight to the field, so no SetProperty call is
				// made for it; callers never receive null.
				if (_playerDict == null ) {
					_playerDict = new Dictionary<CharacterClass, int>();
				}
				return _playerDict; 
			}
			private set{ this.SetProperty(ref _playerDict, value, "playerDict"); }
        }

		//------------------------ PRIVATE
		private void AddCharacterToPlayerDict(Character.GCharacter gChar) {
			// Compares exact runtime types, so a subclass of GShip fails this test and is not
			// counted, and any other character is ignored.
			if (gChar.GetType().Equals(typeof(Character.GShip))) {
				Character.GShip gShip = gChar as Character.GShip;
				// Example: two ships of one class on an empty dictionary first add the key at 0,
				// then raise it to 1, then to 2.
				if (!playerDict.ContainsKey(gShip.classType)) {
					playerDict.Add(gShip.classType, 0);
				}
				playerDict[gShip.classType]++;
			}
		}
	}//GRoom
 } //namespace
