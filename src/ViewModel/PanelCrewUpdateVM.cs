/*
 * Builds and closes a panel that lists owned crew equipment whose shards arrived in a reward
 * bundle. Create packs the bundle into a VMBundle, and the constructor reads it back and passes it
 * to UpdateContent. UpdateContent matches each id in the item and consumable lists against
 * equipment shard ids and adds one entry per owned equipment, with its shard count taken from both
 * lists. Close deletes the bundle and, if a reward bundle without a stage remains, queues the next
 * rewards panel.
 */
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Game;
using Model.Item;
using Service;
using View;

namespace ViewModel
{
	[ViewModel(typeof(PanelCrewUpdateView))]
	public class PanelCrewUpdateVM : BaseVM
	{
		public class Parameters
		{
			public UsrRewardBundle usrRewardBundle;
		}

		private UsrRewardBundle _usrRewardBundle;

		private CrewUpdateEntryVM.Parameters[] _crewUpdateEntrys;

		public PanelCrewUpdateVM(VMBundle parameterBundle = null)
			: base(null)
		{
			// With no bundle, no content is built.
			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<Parameters>());
			}
		}

		public UsrRewardBundle usrRewardBundle
		{
			get
			{
				return _usrRewardBundle;
			}
			set
			{
				SetProperty(ref _usrRewardBundle, value, () => usrRewardBundle);
			}
		}

		public CrewUpdateEntryVM.Parameters[] crewUpdateEntrys
		{
			get
			{
				return _crewUpdateEntrys;
			}
			set
			{
				SetProperty(ref _crewUpdateEntrys, value, () => crewUpdateEntrys);
			}
		}

		public void Ok()
		{
			Close();
		}

		public override void Close()
		{
			// Checking closed keeps a repeated Close from deleting the bundle or queuing the next
			// panel twice.
			if (!closed)
			{
				IapService.DeleteUsrRewardBundle(usrRewardBundle.repoId);
				UsrRewardBundle usrRewardBundleWithoutUsrStage = ItemService.GetUsrRewardBundleWithoutUsrStage();
				if (usrRewardBundleWithoutUsrStage != null)
				{
					AppVM.CallCoroutine(PanelRewardsVM.CreateNext, 0.2f);
				}
			}
			base.Close();
		}

		public static PanelCrewUpdateVM Create(UsrRewardBundle usrRewardBundle)
		{
			VMBundle vMBundle = new VMBundle();
			Parameters value = new Parameters
			{
				usrRewardBundle = usrRewardBundle
			};
			vMBundle.Write(value);
			return CreateViewModel<PanelCrewUpdateVM>(vMBundle);
		}

		/// <summary>
		/// Matches are counted across both lists, so itemList [a, a] and consumableList [a] give 3
		/// for a.
		/// </summary>
		private int CountOfShard(string cfgThingId)
		{
			int num = 0;
			foreach (string item in usrRewardBundle.itemList)
			{
				if (item == cfgThingId)
				{
					num++;
				}
			}
			foreach (string consumable in usrRewardBundle.consumableList)
			{
				if (consumable == cfgThingId)
				{
					num++;
				}
			}
			return num;
		}

		public void UpdateContent(Parameters parameters)
		{
			List<CrewUpdateEntryVM.Parameters> list = new List<CrewUpdateEntryVM.Parameters>();
			UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount();
			usrRewardBundle = parameters.usrRewardBundle;
			List<string> list2 = new List<string>();
			foreach (string cfgThingId in usrRewardBundle.itemList)
			{
				// All equipment configs are scanned for each id, and the first one whose shardId
				// matches is used.
				CfgEquipment cfgEquipment = RepositoryDao<CfgEquipment>.GetAll().Values.FirstOrDefault((CfgEquipment e) => e.shardId == cfgThingId);
				// list2 keeps repeated shard ids to one entry per equipment, and equipment missing
				// from the account's equipmentDict is skipped.
				if (cfgEquipment != null && !list2.Contains(cfgEquipment.repoId) && usrGameAccount.equipmentDict.ContainsKey(cfgEquipment.repoId))
				{
					list.Add(new CrewUpdateEntryVM.Parameters
					{
						cfgCrewId = cfgEquipment.repoId,
						shardCount = CountOfShard(cfgThingId)
					});
					list2.Add(cfgEquipment.repoId);
				}
			}
			foreach (string cfgThingId2 in usrRewardBundle.consumableList)
			{
				CfgEquipment cfgEquipment2 = RepositoryDao<CfgEquipment>.GetAll().Values.FirstOrDefault((CfgEquipment e) => e.shardId == cfgThingId2);
				// Equipment already listed from itemList is skipped here, because its count
				// already includes matches in consumableList.
				if (cfgEquipment2 != null && !list2.Contains(cfgEquipment2.repoId) && usrGameAccount.equipmentDict.ContainsKey(cfgEquipment2.repoId))
				{
					list.Add(new CrewUpdateEntryVM.Parameters
					{
						cfgCrewId = cfgEquipment2.repoId,
						shardCount = CountOfShard(cfgThingId2)
					});
					list2.Add(cfgEquipment2.repoId);
				}
			}
			// The entries are gathered in a local list and assigned once as a complete array.
			crewUpdateEntrys = list.ToArray();
		}
	}
}
