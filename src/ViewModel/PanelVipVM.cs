/*
 * Drives a VIP panel that shows two adjacent tiers side by side, starting at the account's current
 * tier, and lets the user page through tiers. UpdateData rebuilds all text from UsrGameAccount and
 * the CfgVip entries from IapService, then raises dataUpdated. It runs on construction, on each
 * page step, and whenever the bound vipTier changes, which also resets the pair to the current
 * tier. Close also closes any PanelGetVipVM opened by GetPoints.
 */
using Model;
using Model.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;
using View;

namespace ViewModel
{
	[ViewModel(typeof(PanelVipView))]
	public class PanelVipVM : MainTopPopupVM
	{
		public class Parameters
		{
		}

		private string _vipCurrent = "vip";

		private string[] _vip = new string[2];

		private string[] _currentLevel = new string[2];

		private string[] _statNames = new string[2];

		private string[] _statValues = new string[2];

		private string _vipPoints = "vipPoints";

		private string _pointsTmw = "pointsTmw";

		private string _consecutiveLogin = "consecutiveLogin";

		private float _fProgress;

		private bool _left;

		private bool _right;

		private bool _dataUpdated;

		private bool _help;

		/// <summary>
		/// Fetched once in the constructor, then read by UpdateData and UpdateVipTier.
		/// </summary>
		private UsrGameAccount acc;

		/// <summary>
		/// iVip1 and iVip2 are the tiers in the left and right columns. They always differ by one,
		/// because every change moves both.
		/// </summary>
		private int iVip1;

		private int iVip2 = 1;

		private PanelGetVipVM popupVm;

		public string vipCurrent
		{
			get
			{
				return this._vipCurrent;
			}
			set
			{
				base.SetProperty<string>(ref this._vipCurrent, value, () => this.vipCurrent);
			}
		}

		public string[] vip
		{
			get
			{
				return this._vip;
			}
			set
			{
				base.SetProperty<string[]>(ref this._vip, value, () => this.vip);
			}
		}

		public string[] currentLevel
		{
			get
			{
				return this._currentLevel;
			}
			set
			{
				base.SetProperty<string[]>(ref this._currentLevel, value, () => this.currentLevel);
			}
		}

		public string[] statNames
		{
			get
			{
				return this._statNames;
			}
			set
			{
				base.SetProperty<string[]>(ref this._statNames, value, () => this.statNames);
			}
		}

		public string[] statValues
		{
			get
			{
				return this._statValues;
			}
			set
			{
				base.SetProperty<string[]>(ref this._statValues, value, () => this.statValues);
			}
		}

		public string vipPoints
		{
			get
			{
				return this._vipPoints;
			}
			set
			{
				base.SetProperty<string>(ref this._vipPoints, value, () => this.vipPoints);
			}
		}

		public string pointsTmw
		{
			get
			{
				return this._pointsTmw;
			}
			set
			{
				base.SetProperty<string>(ref this._pointsTmw, value, () => this.pointsTmw);
			}
		}

		public string consecutiveLogin
		{
			get
			{
				return this._consecutiveLogin;
			}
			set
			{
				base.SetProperty<string>(ref this._consecutiveLogin, value, () => this.consecutiveLogin);
			}
		}

		public float fProgress
		{
			get
			{
				return this._fProgress;
			}
			set
			{
				base.SetProperty<float>(ref this._fProgress, value, () => this.fProgress);
			}
		}

		public bool left
		{
			get
			{
				return this._left;
			}
			set
			{
				base.SetProperty<bool>(ref this._left, value, () => this.left);
			}
		}

		public bool right
		{
			get
			{
				return this._right;
			}
			set
			{
				base.SetProperty<bool>(ref this._right, value, () => this.right);
			}
		}

		public bool dataUpdated
		{
			get
			{
				return this._dataUpdated;
			}
			set
			{
				base.SetProperty<bool>(ref this._dataUpdated, value, () => this.dataUpdated);
			}
		}

		public bool help
		{
			get
			{
				return this._help;
			}
			set
			{
				base.SetProperty<bool>(ref this._help, value, () => this.help);
			}
		}

		public PanelVipVM(VMBundle parameterBundle = null)
		{
			if (parameterBundle != null)
			{
				this.UpdateContent(parameterBundle.Read<PanelVipVM.Parameters>());
			}
			this.acc = Service.GameAccountService.GetUsrGameAccount();
			// The binding calls UpdateVipTier when vipTier changes, so paging snaps back to the
			// new current tier.
			base.Bind<UsrGameAccount, int>(this.acc, (UsrGameAccount g) => g.vipTier, new EventDelegate.Callback(this.UpdateVipTier));
			this.iVip1 = this.acc.vipTier;
			this.iVip2 = this.acc.vipTier + 1;
			this.UpdateData();
		}

		private void UpdateVipTier()
		{
			this.iVip1 = this.acc.vipTier;
			this.iVip2 = this.acc.vipTier + 1;
			this.UpdateData();
		}

		private void UpdateData()
		{
			// The login count shown is capped, so 10 consecutive logins display as 7.
			this.consecutiveLogin = string.Format("{0} : {1}", Language.Get("Consecutive Logins"), Mathf.Min(this.acc.consecutiveLogin, 7));
			CfgVip cfgVip = Service.IapService.GetCfgVip(this.acc.vipTier.ToString());
			// Points tomorrow are vipPtsForLogin × (consecutiveLogin + 2), capped at six times
			// vipPtsForLogin. With 10 points per login, 3 logins give min(60, 50) = 50, and from 4
			// logins on the value stays at 60.
			this.pointsTmw = string.Format("{0} : {1}", Language.Get("Points Tomorrow"), Mathf.Min(cfgVip.vipPtsForLogin * 6, cfgVip.vipPtsForLogin * (this.acc.consecutiveLogin + 2)));
			this.vipCurrent = string.Format(Language.Get("VIP {0}"), this.acc.vipTier);
			CfgVip cfgVip2 = Service.IapService.GetCfgVip((this.acc.vipTier + 1).ToString());
			// When there is no CfgVip for the next tier, points are shown without a target and
			// progress is 1. Otherwise progress is vipPoint / vipPts, so 300 of 500 gives 0.6.
			if (cfgVip2 != null)
			{
				this.vipPoints = string.Format("{0} : {1} / {2}", Language.Get("AttributeName102"), this.acc.vipPoint, cfgVip2.vipPts);
				this.fProgress = (float)this.acc.vipPoint / (float)cfgVip2.vipPts;
			}
			else
			{
				this.vipPoints = string.Format("{0} : {1}", Language.Get("AttributeName102"), this.acc.vipPoint);
				this.fProgress = 1f;
			}
			int[] array = new int[]
			{
				this.iVip1,
				this.iVip2
			};
			// Fills column i (0 is left, 1 is right) for tier array[i]. A tier with no CfgVip gets
			// empty strings in all four arrays.
			for (int i = 0; i < 2; i++)
			{
				CfgVip cfg = Service.IapService.GetCfgVip(array[i].ToString());
				if (cfg != null)
				{
					this.vip[i] = string.Format(Language.Get("VIP {0}"), array[i]);
					this.statNames[i] = Language.Get("Portrait Icon Available");
					// Counts the portrait icons whose required tier is at most this config's
					// vipTier.
					int num = (from e in cfg.iconToVipTier
					where e.Value <= cfg.vipTier
					select e).Count<KeyValuePair<string, int>>();
					this.statValues[i] = string.Format("{0}", num);
					// statNames and statValues grow line by line in step, so line n of one labels
					// line n of the other. freeAcceleration is divided by 60 before
					// Helpers.FormatTime.
					this.statNames[i] += string.Format("\n{0}", Language.Get("Free Acceleration"));
					this.statValues[i] += "\n" + Helpers.FormatTime(cfg.freeAcceleration / 60f);
					foreach (KeyValuePair<VarType, double> current in cfg.vals)
					{
						this.statNames[i] += string.Format("\n{0}", Service.FarmService.GetAttributeName(current.Key));
						this.statValues[i] += string.Format("\n{0}", Service.FarmService.FormatAttributeUnColored(current.Value));
					}
					// Only the current tier's column skips the [808080]...[-] markup. The next
					// tier is labelled Next Level and any other tier gets no label.
					if (array[i] == this.acc.vipTier)
					{
						this.currentLevel[i] = Language.Get("Current Level");
					}
					else if (array[i] == this.acc.vipTier + 1)
					{
						this.currentLevel[i] = Language.Get("Next Level");
						this.statNames[i] = "[808080]" + this.statNames[i] + "[-]";
						this.statValues[i] = "[808080]" + this.statValues[i] + "[-]";
					}
					else
					{
						this.currentLevel[i] = string.Empty;
						this.statNames[i] = "[808080]" + this.statNames[i] + "[-]";
						this.statValues[i] = "[808080]" + this.statValues[i] + "[-]";
					}
				}
				else
				{
					this.vip[i] = string.Empty;
					this.currentLevel[i] = string.Empty;
					this.statNames[i] = string.Empty;
					this.statValues[i] = string.Empty;
				}
			}
			// The arrow flags are left while iVip1 > 0 and right while iVip2 < GetVipMax().
			this.left = (this.iVip1 > 0);
			this.right = (this.iVip2 < Service.IapService.GetVipMax());
			// The array elements were changed in place, so their setters never ran. This
			// notification tells the view that all the values above are ready.
			base.OnPropertyChanged(() => this.dataUpdated);
		}

		public void Right()
		{
			this.iVip1++;
			this.iVip2++;
			this.UpdateData();
		}

		public void Left()
		{
			this.iVip1--;
			this.iVip2--;
			this.UpdateData();
		}

		public void Info()
		{
			this.help = !this.help;
		}

		/// <summary>
		/// Kept so that Close can also close this popup.
		/// </summary>
		public void GetPoints()
		{
			this.popupVm = PanelGetVipVM.Create();
		}

		public static PanelVipVM Create()
		{
			VMBundle vMBundle = new VMBundle();
			PanelVipVM.Parameters parameters = new PanelVipVM.Parameters();
			vMBundle.Write<PanelVipVM.Parameters>(parameters);
			return BaseVM.CreateViewModel<PanelVipVM>(vMBundle);
		}

		public void UpdateContent(PanelVipVM.Parameters parameters)
		{
		}

		public override void Close()
		{
			if (this.popupVm != null)
			{
				this.popupVm.Close();
			}
			base.Close();
		}
	}
}
