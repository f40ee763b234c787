/*
 * Builds the popup shown when the account's VIP tier goes up. Create packs the previous tier into
 * a VMBundle, and the constructor reads it back before loading the account's current tier and its
 * VIP config. From these it fills the title, the from/now labels and a list of stat lines, each a
 * StatEntryVM.Parameters text. CreateIfNone returns null instead of opening a second popup while
 * an unclosed one exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ViewModel {
	[ViewModel(typeof(View.PanelVipUpView))]
	public class PanelVipUpVM : PopupVM {
		public class Parameters {
			public int lastVIpTier;
		}

		private string _title = "title";
		private string _vipFrom = "vipFrom";
		private string _vipNow = "vipNow";
		private List<StatEntryVM.Parameters> _statEntries = new List<StatEntryVM.Parameters>();
		private int _lastVIpTier;
		private Model.Game.UsrGameAccount acc;

		// Constructors

		public PanelVipUpVM(VMBundle parameterBundle = null) {
			// UpdateContent has to run before vipFrom is formatted, because vipFrom reads
			// lastVIpTier; with no bundle the tier stays 0.
			if (parameterBundle != null) {
				UpdateContent(parameterBundle.Read<Parameters>());
			}
			acc = Service.GameAccountService.GetUsrGameAccount();
			Model.Game.CfgVip cfg = Service.IapService.GetCfgVip(acc.vipTier.ToString());

			title = string.Format(Language.Get("VIP {0}"), acc.vipTier);
			vipFrom = string.Format(Language.Get("VIP {0}"), lastVIpTier);
			vipNow = string.Format(Language.Get("VIP {0}"), acc.vipTier);
			// Counts icons whose required tier is at or below the config's tier; for example,
			// values {0, 2, 5} at tier 3 give 2.
			int numPortraitIcons = cfg.iconToVipTier.Where((e) => e.Value <= cfg.vipTier).Count();
			statEntries.Add(new StatEntryVM.Parameters() { 
				text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Portrait Icon Available"), numPortraitIcons)
			});
			// freeAcceleration is divided by 60 before FormatTime, so 600 is formatted as 10.
			statEntries.Add(new StatEntryVM.Parameters() {
				text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Free Acceleration"), Helpers.FormatTime(cfg.freeAcceleration / 60f))
			});

			// Adds one line per attribute in cfg.vals, after the two fixed lines and in the
			// dictionary's enumeration order.
			foreach (var attr in cfg.vals) {
				statEntries.Add(new StatEntryVM.Parameters() {
					text = string.Format(
						"{0} → {1}",
						Service.FarmService.GetAttributeName(attr.Key),
						Service.FarmService.FormatAttributeColored(attr.Key, attr.Value)
					)
				});
			}

			AppVM.PlaySfx("sfx star up");
		}

		// Properties

		public string title {
			get { return _title; }
			set { SetProperty(ref _title, value, () => title); }
		}

		public string vipFrom {
			get { return _vipFrom; }
			set { SetProperty(ref _vipFrom, value, () => vipFrom); }
		}

		public string vipNow {
			get { return _vipNow; }
			set { SetProperty(ref _vipNow, value, () => vipNow); }
		}

		public int lastVIpTier {
			get { return _lastVIpTier; }
			set { SetProperty(ref _lastVIpTier, value, () => lastVIpTier); }
		}

		public List<StatEntryVM.Parameters> statEntries {
			get { return _statEntries; }
			set { SetProperty(ref _statEntries, value, () => statEntries); }
		}

		// Static methods

		public static PanelVipUpVM Create(int kLastVipTier) {
			VMBundle bundle = new VMBundle();
			Parameters p = new Parameters() {
				lastVIpTier = kLastVipTier,
			};
			bundle.Write(p);
			return CreateViewModel<PanelVipUpVM>(bundle);
		}

		public static PanelVipUpVM CreateIfNone(int kLastVipTier) {
			var vms = VMManager.ResolveMult<PanelVipUpVM>((e) => !e.closed);
			// Any instance not yet closed blocks creation.
			if (vms.Count() == 0) {
				return Create(kLastVipTier);
			} else {
				return null;
			}
		}

		// Methods

		public void UpdateContent(Parameters parameters) {
			lastVIpTier = parameters.lastVIpTier;
		}
	}
}
