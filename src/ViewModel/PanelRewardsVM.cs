/*
 * Builds a rewards popup from a UsrRewardBundle. The constructor turns the bundle's items,
 * consumables, modifiers, gems, money, three resources and VIP points into
 * IapItemEntryVM.Parameters rows and fills the heading text. On close, the bundle either goes to
 * PanelCrewUpdateVM, or it is deleted and CreateNext is scheduled after 0.2 seconds if
 * GetUsrRewardBundleWithoutUsrStage still returns a bundle. CreateNext picks the next pending
 * bundle, builds an intro from the stage that references it and opens a new panel, so bundles are
 * shown one after another.
 */
using Model;
using Model.Battle;
using Model.Game;
using Model.Item;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;
using View;

namespace ViewModel
{
	[ViewModel(typeof(PanelRewardsView))]
	public class PanelRewardsVM : MainTopPopupVM
	{
		public class Parameters
		{
			public UsrRewardBundle usrRewardBundle;

			public string intro;
		}

		private UsrRewardBundle _usrRewardBundle;

		private string _youHaveGot = string.Empty;

		private List<IapItemEntryVM.Parameters> _iapItemEntries = new List<IapItemEntryVM.Parameters>();

		public string youHaveGot
		{
			get
			{
				return this._youHaveGot;
			}
			set
			{
				base.SetProperty<string>(ref this._youHaveGot, value, () => this.youHaveGot);
			}
		}

		public UsrRewardBundle usrRewardBundle
		{
			get
			{
				return this._usrRewardBundle;
			}
			set
			{
				base.SetProperty<UsrRewardBundle>(ref this._usrRewardBundle, value, () => this.usrRewardBundle);
			}
		}

		public List<IapItemEntryVM.Parameters> iapItemEntries
		{
			get
			{
				return this._iapItemEntries;
			}
			set
			{
				base.SetProperty<List<IapItemEntryVM.Parameters>>(ref this._iapItemEntries, value, () => this.iapItemEntries);
			}
		}

		public PanelRewardsVM(VMBundle parameterBundle = null)
		{
			if (parameterBundle != null)
			{
				// UpdateContent runs first so the checks below see the bundle and intro that were
				// passed in.
				this.UpdateContent(parameterBundle.Read<PanelRewardsVM.Parameters>());
			}
			AppVM.PlaySfx("sfx reward chest");
			if (this.usrRewardBundle != null)
			{
				// The default heading is built only when the intro is empty. The bundle name is
				// translated when Language has a key for it and shown as is otherwise, inside
				// [00ff00]...[-] markup.
				if (this.youHaveGot == string.Empty)
				{
					this.youHaveGot = string.Format("{0} [00ff00]{1}[-].", Language.Get("You've Got"), (!Language.Has(this.usrRewardBundle.name)) ? this.usrRewardBundle.name : Language.Get(this.usrRewardBundle.name));
				}
				if (this.usrRewardBundle.itemList.Count > 0)
				{
					this.AddEntryHelper(this.usrRewardBundle.itemList);
				}
				if (this.usrRewardBundle.consumableList.Count > 0)
				{
					this.AddEntryHelper(this.usrRewardBundle.consumableList);
				}
				// Modifier ids missing from RepositoryDao<UsrModifier> are skipped, and each id
				// that is found adds its own row with amount 1, with no merging of repeats.
				for (int i = 0; i < this.usrRewardBundle.modifierList.Count; i++)
				{
					UsrModifier usrModifier = RepositoryDao<UsrModifier>.Get(this.usrRewardBundle.modifierList[i]);
					if (usrModifier != null)
					{
						CfgModifier cfgModifier = RepositoryDao<CfgModifier>.Get(usrModifier.cfgModifierId);
						this.iapItemEntries.Add(new IapItemEntryVM.Parameters
						{
							name = cfgModifier.name,
							amount = "x 1",
							icon = cfgModifier.icon,
							iAmount = 1
						});
					}
				}
				// Each currency gets a row only when its amount is positive, and iAmount is not
				// set for these rows. N0 groups digits, so 12500 shows as "x 12,500" in a culture
				// that groups with commas.
				if (this.usrRewardBundle.gemCount > 0L)
				{
					this.iapItemEntries.Add(new IapItemEntryVM.Parameters
					{
						name = "AttributeName96",
						amount = string.Format("x {0:N0}", this.usrRewardBundle.gemCount),
						icon = "icon_gems1"
					});
				}
				if (this.usrRewardBundle.money > 0L)
				{
					this.iapItemEntries.Add(new IapItemEntryVM.Parameters
					{
						name = "Money",
						amount = string.Format("x {0:N0}", this.usrRewardBundle.money),
						icon = "icon_res_cash1"
					});
				}
				if (this.usrRewardBundle.resource1 > 0L)
				{
					this.iapItemEntries.Add(new IapItemEntryVM.Parameters
					{
						name = "Energy",
						amount = string.Format("x {0:N0}", this.usrRewardBundle.resource1),
						icon = "icon_res_power1"
					});
				}
				if (this.usrRewardBundle.resource2 > 0L)
				{
					this.iapItemEntries.Add(new IapItemEntryVM.Parameters
					{
						name = "Metal",
						amount = string.Format("x {0:N0}", this.usrRewardBundle.resource2),
						icon = "icon_res_metal1"
					});
				}
				if (this.usrRewardBundle.resource3 > 0L)
				{
					this.iapItemEntries.Add(new IapItemEntryVM.Parameters
					{
						name = "Dark Matter",
						amount = string.Format("x {0:N0}", this.usrRewardBundle.resource3),
						icon = "icon_res_dm1"
					});
				}
				if (this.usrRewardBundle.vipPoint > 0)
				{
					this.iapItemEntries.Add(new IapItemEntryVM.Parameters
					{
						name = "AttributeName102",
						amount = string.Format("x {0:N0}", this.usrRewardBundle.vipPoint),
						icon = "icon_vip1"
					});
				}
			}
		}

		/// <summary>
		/// Counts repeated ids while keeping first-seen order, then adds one row for each distinct
		/// id. For example, ["a","b","a"] becomes (a,2),(b,1) and shows as "x 2" and "x 1". Each id
		/// is looked up first as a CfgThing through ItemService, then as a CfgModifier, and ids
		/// found in neither are dropped.
		/// </summary>
		private void AddEntryHelper(List<string> itemList)
		{
			List<Tuple<string, int>> list = new List<Tuple<string, int>>();
			for (int i = 0; i < itemList.Count; i++)
			{
				bool flag = false;
				for (int j = 0; j < list.Count; j++)
				{
					if (list[j].Item1 == itemList[i])
					{
						list[j] = new Tuple<string, int>(itemList[i], list[j].Item2 + 1);
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					list.Add(new Tuple<string, int>(itemList[i], 1));
				}
			}
			for (int k = 0; k < list.Count; k++)
			{
				CfgThing cfgThingByCfgId = Service.ItemService.GetCfgThingByCfgId(list[k].Item1);
				if (cfgThingByCfgId != null)
				{
					this.iapItemEntries.Add(new IapItemEntryVM.Parameters
					{
						name = cfgThingByCfgId.name,
						amount = string.Format("x {0}", list[k].Item2),
						icon = cfgThingByCfgId.icon,
						iAmount = list[k].Item2
					});
				}
				else
				{
					CfgModifier cfgModifier = RepositoryDao<CfgModifier>.Get(list[k].Item1);
					if (cfgModifier != null)
					{
						this.iapItemEntries.Add(new IapItemEntryVM.Parameters
						{
							name = cfgModifier.name,
							amount = string.Format("x {0}", list[k].Item2),
							icon = cfgModifier.icon,
							iAmount = list[k].Item2
						});
					}
				}
			}
		}

		public override void Close()
		{
			// Skipped when closed is already set, while base.Close is called either way.
			if (!this.closed)
			{
				// If HasCountToBattleUpdated is true, the bundle goes to PanelCrewUpdateVM and is
				// not deleted here. Otherwise it is deleted, and the next panel comes from
				// CreateNext through AppVM.CallCoroutine.
				if (Service.ItemService.HasCountToBattleUpdated(this.usrRewardBundle))
				{
					PanelCrewUpdateVM.Create(this.usrRewardBundle);
				}
				else
				{
					Service.IapService.DeleteUsrRewardBundle(this.usrRewardBundle.repoId);
					UsrRewardBundle usrRewardBundleWithoutUsrStage = Service.ItemService.GetUsrRewardBundleWithoutUsrStage();
					if (usrRewardBundleWithoutUsrStage != null)
					{
						AppVM.CallCoroutine(new Action(PanelRewardsVM.CreateNext), 0.2f);
					}
				}
			}
			base.Close();
		}

		public static void CreateNext()
		{
			UsrRewardBundle usrRewardBundle = null;
			UsrGameAccount usrGameAccount = Service.GameAccountService.GetUsrGameAccount();
			// With no open PanelMiningResultVM, the next bundle comes from ItemService. With one
			// open, the code scans all stored bundles by ascending id and takes the first whose
			// repoId no stage in stageDict references.
			PanelMiningResultVM panelMiningResultVM = VMManager.ResolveSingle<PanelMiningResultVM>((PanelMiningResultVM e) => !e.closed);
			if (panelMiningResultVM == null)
			{
				usrRewardBundle = Service.ItemService.GetUsrRewardBundleWithoutUsrStage();
			}
			else
			{
				IOrderedEnumerable<KeyValuePair<string, UsrRewardBundle>> orderedBundles = RepositoryDao<UsrRewardBundle>.GetAll().OrderBy((KeyValuePair<string, UsrRewardBundle> e) => e.Value.id);
				foreach (KeyValuePair<string, UsrRewardBundle> current in orderedBundles)
				{
					UsrRewardBundle value = current.Value;
					bool flag = true;
					foreach (KeyValuePair<string, UsrStage> current2 in usrGameAccount.stageDict)
					{
						if (current2.Value.rewardBundleId == value.repoId)
						{
							flag = false;
							break;
						}
					}
					if (flag)
					{
						usrRewardBundle = value;
						break;
					}
				}
			}
			if (usrRewardBundle != null)
			{
				string intro = string.Empty;
				// The intro comes from a stage whose rewardBundleId matches, and the last match in
				// enumeration order wins. It stays empty with no match or another stage type, so
				// it is always empty in the mining-result branch above, since that bundle has no
				// referencing stage.
				foreach (KeyValuePair<string, UsrStage> current3 in usrGameAccount.stageDict)
				{
					if (current3.Value.rewardBundleId == usrRewardBundle.repoId)
					{
						FleetType stageType = current3.Value.stageType;
						// Explore stages produce smuggling text and Mining stages produce mining
						// text. A positive score adds the planet name and the score to the
						// translated format string.
						if (stageType == FleetType.Explore1 || stageType == FleetType.Explore2)
						{
							if (usrRewardBundle.score > 0)
							{
								intro = string.Format(Language.Get("Smuggling Finished. Score in {0}: {1}."), Service.MapService.GetPlanetName(usrRewardBundle.planetId), usrRewardBundle.score);
							}
							else
							{
								intro = Language.Get("Smuggling Completed");
							}
						}
						else if (stageType == FleetType.Mining1 || stageType == FleetType.Mining2)
						{
							if (usrRewardBundle.score > 0)
							{
								intro = string.Format(Language.Get("Mining Finished. Score in {0}: {1}."), Service.MapService.GetPlanetName(usrRewardBundle.planetId), usrRewardBundle.score);
							}
							else
							{
								intro = Language.Get("Mining Finished. You've got:");
							}
						}
					}
				}
				PanelRewardsVM.Create(usrRewardBundle, intro);
			}
		}

		public static PanelRewardsVM CreateIfNone(UsrRewardBundle kUsrRewardBundle, string kIntro = "")
		{
			// Counts open PanelRewardsVM instances (not closed) and creates a new one only when
			// the count is zero, otherwise returning null.
			IEnumerable<PanelRewardsVM> source = VMManager.ResolveMult<PanelRewardsVM>((PanelRewardsVM e) => !e.closed);
			if (source.Count<PanelRewardsVM>() == 0)
			{
				return PanelRewardsVM.Create(kUsrRewardBundle, kIntro);
			}
			return null;
		}

		public static PanelRewardsVM Create(UsrRewardBundle kUsrRewardBundle, string kIntro = "")
		{
			VMBundle vMBundle = new VMBundle();
			PanelRewardsVM.Parameters parameters = new PanelRewardsVM.Parameters();
			parameters.usrRewardBundle = kUsrRewardBundle;
			parameters.intro = kIntro;
			vMBundle.Write<PanelRewardsVM.Parameters>(parameters);
			return BaseVM.CreateViewModel<PanelRewardsVM>(vMBundle);
		}

		public void UpdateContent(PanelRewardsVM.Parameters parameters)
		{
			// A non-empty intro here stops the constructor from building its default heading,
			// while an empty one lets it run.
			this.usrRewardBundle = parameters.usrRewardBundle;
			this.youHaveGot = parameters.intro;
		}
	}
}
