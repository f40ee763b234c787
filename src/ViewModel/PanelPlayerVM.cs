/*
 * Builds the data behind a player profile popup for the current game account. Name, level, VIP
 * tier, experience fraction and icon are bound to the account so they follow its changes. The
 * constructor also fills a flat list of text rows once. In that list, section headers (bg true,
 * title set) are mixed with label/value rows (bg false, statusName and status set). The rows cover
 * resource caps, per-system reputation, vault caps, one mothership's stats, battle counters and
 * might. The edit actions keep at most one child popup open, tracked in popupVm, and Close shuts
 * that popup along with the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Atlas;
using Model.Character;
using Model.Game;
using Model.Item;
using View;

namespace ViewModel
{
	[ViewModel(typeof(PanelPlayerView))]
	public class PanelPlayerVM : MainTopPopupVM
	{
		#region ファクトリー
		/// <summary>
		/// Empty parameter type: the static Create writes one into the bundle, and the constructor
		/// reads it back only to pass it to UpdateContent, which has an empty body.
		/// </summary>
		public class Parameters {}
		private TextEntryVM.Parameters[] _textEntrys;
		/// <summary>
		/// Placeholder texts; the constructor's first update calls replace lv and vip right away.
		/// </summary>
		private string _lv = "lv";
		private string _vip = "vip";
		private string _name = "name";
		/// <summary>
		/// Experience progress as a fraction, for example expCurrent 250 and expToNext 1000 give
		/// 0.25; float division by a zero expToNext yields Infinity or NaN instead of throwing.
		/// </summary>
		private float _exp;
		private string _face = "face";


		/// <summary>
		/// The constructor assigns the backing field directly and raises one change notification at
		/// the end, rather than going through this setter.
		/// </summary>
		public TextEntryVM.Parameters[] textEntrys {
			get { return _textEntrys; }
			set { this.SetProperty (ref _textEntrys, value, () => textEntrys); }
		}
		public string lv {
			get { return _lv; }
			set { this.SetProperty (ref _lv, value, () => lv); }
		}
		public string vip {
			get { return _vip; }
			set { this.SetProperty (ref _vip, value, () => vip); }
		}
		public string name {
			get { return _name; }
			set { this.SetProperty (ref _name, value, () => name); }
		}
		public float exp {
			get { return _exp; }
			set { this.SetProperty (ref _exp, value, () => exp); }
		}
		public string face {
			get { return _face; }
			set { this.SetProperty (ref _face, value, () => face); }
		}

		/// <summary>
		/// Account read once in the constructor; every binding and every row below reads from this
		/// object.
		/// </summary>
		UsrGameAccount acc;
		/// <summary>
		/// Child popup opened by EditName or EditIcon; null until the first one is opened.
		/// </summary>
		BaseVM popupVm;

		public PanelPlayerVM (VMBundle parameterBundle = null)
		{
			if (parameterBundle != null)
				UpdateContent (parameterBundle.Read<Parameters> ()); 
			acc = Service.GameAccountService.GetUsrGameAccount ();
			this.BindValue (acc, g => g.name, () => name);

			// The same local is reassigned three times, but each Bind receives the delegate value
			// current at that call, so each binding keeps its own lambda; each lambda also runs
			// once immediately so the property holds a value before any change arrives.
			EventDelegate.Callback update;
			update = () => {
				lv = String.Format ("{0} {1}", Language.Get ("Level"), acc.level);
			};
			Bind (acc, g => g.level, update);
			update ();
			update = () => {
				vip = String.Format (Language.Get ("VIP {0}"), acc.vipTier);
			};
			Bind (acc, g => g.vipTier, update);
			update ();
			update = () => {
				// Only expCurrent is bound, so a change to expToNext alone does not recompute this
				// value until expCurrent changes.
				exp = (float)acc.expCurrent/(float)acc.expToNext;
			};
			update ();
			Bind (acc, g => g.expCurrent, update);
			this.BindValue (acc, g => g.icon, () => face);

			// Rows are built once as plain strings and are not bound, so they show the account as
			// it was when the panel was constructed.
			var _entrys = new System.Collections.Generic.List<TextEntryVM.Parameters> ();
			// General
			_entrys.Add (new TextEntryVM.Parameters {title = Language.Get ("General"), bg = true, status = string.Empty, statusName = string.Empty});
			// The N0 format prints the number with group separators and no decimals, for example
			// 1234567 becomes 1,234,567 under an en-US culture; the separator depends on the
			// current culture.
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName06"), status = string.Format("{0:N0}", acc.MoneyCap())});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName07"), status = string.Format("{0:N0}", acc.Res1Cap())});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName08"), status = string.Format("{0:N0}", acc.Res2Cap())});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName09"), status = string.Format("{0:N0}", acc.Res3Cap())});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName22"), status = string.Format("{0:N0}", acc.CargoCap())});

			//Reputation
			_entrys.Add (new TextEntryVM.Parameters {title = Language.Get ("Reputation"), bg = true, status = string.Empty, statusName = string.Empty});
			// Planets are sorted by level requirement, so systems are listed in order of their
			// lowest-requirement planet, and the first planet met for each system supplies that
			// row's name and reputation id.
			System.Linq.IOrderedEnumerable<CfgPlanet> planets = RepositoryDao<CfgPlanet>.GetAll().Values.OrderBy(e => e.levelReq);
			// System ids already given a row; a later planet of the same system is skipped.
			System.Collections.Generic.List<int> systems = new System.Collections.Generic.List<int>();
			foreach(CfgPlanet p in planets)
			{
				if(systems.Contains(p.system) == false)
				{
					// Shows the localized level label and reputation level, then a run of spaces
					// and the point text from the service.
					_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get (p.systemName), status = String.Format ("{0} {1}         {2}", Language.Get ("lv"), Service.GameAccountService.GetReputationLevel (p.repoId), Service.GameAccountService.GetReputationPointInString (p.repoId))});
					systems.Add(p.system);
				}
			}
			// Vault
			_entrys.Add (new TextEntryVM.Parameters {title = Language.Get ("AttributeName103"), bg = true, status = string.Empty, statusName = string.Empty});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName18"), status = string.Format("{0:N0}", acc.VaultMoneyCap())});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName19"), status = string.Format("{0:N0}", acc.VaultRes1Cap())});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName20"), status = string.Format("{0:N0}", acc.VaultRes2Cap())});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName21"), status = string.Format("{0:N0}", acc.VaultRes3Cap())});
			// Only the first ship of class Mothership in dictionary enumeration order produces
			// rows, because of the break below; if there is none, the whole section including its
			// header is left out.
			foreach (var sp in acc.shipDict) {
				var ship = sp.Value;
				if (ship.classType != CharacterClass.Mothership)
					continue;
				// motherShip
				_entrys.Add (new TextEntryVM.Parameters {title = Language.Get ("Mothership"), bg = true, status = string.Empty, statusName = string.Empty});
				_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("Level of Mothership"), status = ship.level.ToString()});
				// mothership status
				var status = ship.Calculate (acc.vals,true);
				_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("Atk of Mothership"), status = (status.AtkForDisplay()).ToString()});
				_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("Def of Mothership"), status = (status.DefForDisplay()).ToString()});
				_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("Hp of Mothership"), status = status.Hp().ToString ()});
				break;
			}
			// Military
			_entrys.Add (new TextEntryVM.Parameters {title = Language.Get ("Military"), bg = true, status = string.Empty, statusName = string.Empty});
			// A counter missing from vals shows as 0, and the int cast drops any fractional part
			// before formatting.
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName118"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.Victory))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName119"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.Lose))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName120"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.AtkWin))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName121"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.AtkLose))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName122"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.DefenseWin))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName123"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.DefenseLose))});
			// WinRate is scaled to a percentage and truncated, for example 0.756 gives (int)75.6 =
			// 75 and the text 75%.
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName124"), status = string.Format("{0:N0}%", (int)(acc.vals.GetValueOrDefault(VarType.WinRate)*100))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName125"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.TroopsDestroyed))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName126"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.TroopsLost))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName127"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.BattleshipsDestroyed))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName128"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.BattleshipsLost))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName215"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.LandTroopsDestroyed))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName216"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.LandTroopsLost))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName129"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.Top1Obtained))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName130"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.Top2Obtained))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName131"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.Top3Obtained))});
			// Power
			_entrys.Add (new TextEntryVM.Parameters {title = Language.Get ("Might"), bg = true, status = string.Empty, statusName = string.Empty});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("Might"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.Might))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName132"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.MightTroops))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName133"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.MightBattleships))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName217"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.MightLandTroops))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName134"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.MightBuilding))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName135"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.MightResearch))});
			_entrys.Add (new TextEntryVM.Parameters {title = string.Empty, bg = false, statusName = Language.Get ("AttributeName136"), status = string.Format("{0:N0}", (int)acc.vals.GetValueOrDefault(VarType.MightCrew))});
			// The list is frozen into an array and published with a single notification, so the
			// view sees the full list at once.
			_textEntrys = _entrys.ToArray ();
			this.OnPropertyChanged (() => textEntrys);
		}

		/// <summary>
		/// Reuses the open popup only if it is still open and of type T; otherwise it closes any
		/// old one first. For example, EditName twice keeps one name popup, while EditIcon after
		/// EditName closes the name popup and opens the icon popup.
		/// </summary>
		private void Create<T> () where T:BaseVM {
			if (popupVm == null || popupVm.closed || popupVm.GetType () != typeof(T)) {
				if (popupVm != null)
					popupVm.Close ();
				popupVm = CreateViewModel<T>();
			}
		}

		public void EditName()
		{
			Create<PanelChangeNameVM>();
		}

		public void EditIcon()
		{
			Create<PanelChangeIconVM>();
		}
		/// <summary>
		/// Creates the player panel.
		/// </summary>
		public static PanelPlayerVM Create ()
		{
			// A non-null bundle carrying an empty Parameters makes the constructor take its
			// UpdateContent branch.
			var parameterBundle = new VMBundle ();
			var parameters = new Parameters ();
			parameterBundle.Write (parameters);
			return CreateViewModel<PanelPlayerVM> (parameterBundle);
		}

		/// <summary>
		/// Updates the content.
		/// </summary>
		public void UpdateContent (Parameters parameters)
		{

		}

		/// <summary>
		/// Close this instance.
		/// </summary>
		public override void Close ()
		{
			// The child popup is closed before the base close so that it does not stay open after
			// the panel goes away.
			if(popupVm != null)
				popupVm.Close();
			base.Close ();
		}
		#endregion
	}
}
