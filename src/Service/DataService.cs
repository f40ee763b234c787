/*
 * Loads the configuration repositories one type at a time, checking each against the server for
 * updates. Load first fetches the config data version, then walks cfgTypes in order. At each step
 * it calls RepositoryDao<T>.Load and CheckUpdate through reflection, and each successful check
 * schedules the next step through AppVM.CallCoroutine. The loading and dataLoaded flags stop
 * repeat calls from restarting a load in progress and let calls after a full load succeed at once.
 * The observable status string reports which type is loading and how far its download has
 * progressed.
 */
using System;
using System.Linq;
using System.Reflection;
using Model;
using Model.Battle;
using Model.Farm;
using Model.Game;
using Model.Atlas;
using Model.Item;
using Model.SubMap;
using Model.Character;

namespace Service
{
	public class DataService : BaseService
	{
		private static DataService _instance;
		public static DataService instance
		{
			get
			{
				if (_instance == null){ _instance = new DataService();}
				return _instance;
			}
		}

		/// <summary>
		/// Holds the callback of the latest Load call. Every failure and the final success are
		/// reported through it.
		/// </summary>
		public System.Action<bool> callbackOfLoad;
		bool dataLoaded = false;
		bool configVersionLoaded = false;
		bool loading = false;

		#region observable property

		private string _status = string.Empty;
		public string status
		{
			get
			{
				return _status;
			}
			set
			{
				SetProperty(ref _status, value, () => this.status);
			}
		}

		#endregion

		public void Load(Action<bool> callback)
		{
			DateTime startTime = DateTime.Now;
			// Replaced on every call, even while a load is running. A call made mid-load swaps in
			// its own callback and returns, so only the most recent caller hears the result.
			this.callbackOfLoad = delegate(bool status)
			{
				callback (status);
			};

			// Once all types have loaded, later calls report success immediately without
			// contacting the server.
			if (dataLoaded) { callbackOfLoad(true); return; }

			if (loading) { return; }
			loading = true;

			// 去拿ConfigData的版本
			if (!configVersionLoaded){ GameAccountService.GetConfigDataVersion(LoadConfigDataVersionCallback); return; }

			LoadAndCheckUpdate ();
		}

		public void LoadFromView(Action<bool> callback)
		{
			ViewModel.DataVM.Load(callback);
		}

		#region load configuration data from the server

		/// <summary>
		/// Sets the load order; cfgLoadProgress indexes into this array. Each entry is used as the
		/// type argument of RepositoryDao and must expose static Load and CheckUpdate methods,
		/// since they are invoked by name.
		/// </summary>
		Type[] cfgTypes = new Type[]{
			#region Core

			typeof(CfgServer),

			#endregion

			#region Battle
			typeof(CfgDmgAction),
			typeof(CfgAddBuffAction),
			typeof(CfgRmBuffAction),
			typeof(CfgBuff),
			typeof(CfgHealAction),
			typeof(CfgShieldAction),
			typeof(CfgSkill),
			typeof(CfgCurve),
			#endregion

			#region Game

			typeof(CfgGame),

			#endregion
			#region Item

			typeof(CfgThing),
			typeof(CfgEquipment),
			typeof(CfgShip), 
			typeof(CfgRecipe),
			typeof(UsrEquipment), 
			typeof(UsrShip),

			#endregion

			typeof(CfgStage),

			#region Game
			typeof(CfgRewardBundle),

			#endregion

			#region Atlast
			typeof(CfgPath),
			typeof(CfgPlanet),
			#endregion

			#region Farm
			typeof(CfgInitialFarm),
			typeof(CfgVip),
			typeof(CfgThingLevel),
			typeof(CfgThingHelp),
			typeof(CfgTreeNode),
			typeof(CfgIncident),
			typeof(CfgIncidentGroup),
			typeof(CfgSmuggling),
			typeof(CfgRewardVal),
			#endregion

			typeof(CfgSchedule),

			#region Quest
			typeof(CfgQuest),
			typeof(CfgQuestSet),
			typeof(CfgRegularQuestSet),
			#endregion

			#region story
			typeof(CfgStory),
			typeof(CfgIapPackage),
			typeof(CfgStoryTrigger),
			#endregion 

			typeof(CfgTactic),

			#region draw lot 
			typeof(CfgDrawLot),
			typeof(CfgDrawLotList),
			#endregion
			#region CfgSubMap
			typeof(CfgSubMap),
			typeof(CfgEntity),
			#endregion

			#region item offer
			typeof(CfgOfferSeries),
			typeof(CfgItemOffer),
			typeof(CfgModifier),
			#endregion

			typeof(CfgHint),
			typeof(CfgHintLine),
			typeof(CfgReputation),
			typeof(Model.Multiplayer.CfgChatPreset),
		};

		int cfgLoadProgress = 0;
		void LoadConfigDataVersionCallback(bool res)
		{
			if(res == true)
			{
				// 去载入各个Repository
				cfgLoadProgress = 0;
				// Restarts the chain from the first type, scheduling LoadAndCheckUpdate rather
				// than calling it directly.
				ViewModel.AppVM.CallCoroutine(this.LoadAndCheckUpdate, 0);
			}
			else
			{
				// Clears loading so a later Load call can retry.
				loading = false;
				if(callbackOfLoad != null){ callbackOfLoad(false); }
			}
		}

		void LoadAndCheckUpdate()
		{
			Type genericClass = typeof(RepositoryDao<>);

			// Builds RepositoryDao<T> at run time because the array holds Type values. Load and
			// CheckUpdate are invoked as static members with a null target.
			Type constructedClass = genericClass.MakeGenericType(cfgTypes[cfgLoadProgress]);
			constructedClass.InvokeMember("Load", 
				BindingFlags.InvokeMethod,
				null, null, null);

			Action<bool> callback = new Action<bool>(CheckUpdateCallback);

			status = string.Format(Language.Get("Loading {0} data..."), Language.Get((cfgTypes[cfgLoadProgress].Name)));

			// Each progress update appends current/total to the translated loading message, for
			// example "...data...3/10".
			Action<int, int> progress = (current, total) => {
				status =  string.Format(Language.Get("Loading {0} data..."), 
					Language.Get((cfgTypes[cfgLoadProgress].Name))) + string.Format("{0}/{1}", current, total);;
			};

			// 去检查并下载cfg data
			constructedClass.InvokeMember("CheckUpdate", 
				BindingFlags.InvokeMethod,
				null, null, new object[]{callback, progress});
		}

		/// <summary>
		/// Checks the new data callback.
		/// </summary>
		/// <param name="res">If set to <c>true</c> res.</param>
		void CheckUpdateCallback(bool res)
		{
			if(res == true)
			{
				// Advances only while another type remains. After the last index it sets
				// dataLoaded, so later Load calls return at once.
				if(cfgLoadProgress+1 < cfgTypes.Length)
				{
					cfgLoadProgress++;
					ViewModel.AppVM.CallCoroutine(this.LoadAndCheckUpdate, 0);
				}
				else
				{
					this.dataLoaded = true;
					this.loading = false;
					if(this.callbackOfLoad != null){ this.callbackOfLoad(true); }
				}
			}
			else
			{
				// A failed check stops the chain at the current type. cfgLoadProgress keeps that
				// index until the version callback resets it to 0.
				loading = false;
				if(callbackOfLoad != null){ callbackOfLoad(false); }
			}
		}

		#endregion

		#region getting usr objects

		/// <summary>
		/// Requests one user document from usrdoc/{class}/{id} with no query arguments. Before
		/// calling back, sets status to OK on success or to the connector's error on failure.
		/// </summary>
		public static void GetUsrObject(string classFullName, string usrDocId,  Action<bool> callback)
		{
			Action<bool> connctorCallback = delegate(bool b) 
			{
				instance.status = b ? "OK" : Connector.Instance.error;
				if(callback != null){callback(b);}
			};

			Connector.Instance.RequestNeedToken(
				string.Format("usrdoc/{0}/{1}", classFullName, usrDocId), null, connctorCallback);
		}

		#endregion
	}
}
