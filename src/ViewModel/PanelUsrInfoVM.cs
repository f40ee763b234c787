/*
 * Fills a user profile panel from a UsrInfo: the name, the level text, the icon and a list of stat
 * rows. Create writes the UsrInfo into a Parameters inside a VMBundle and calls
 * BaseVM.CreateViewModel. The constructor reads it back and runs UpdateContent, which sets the
 * bindable properties and builds eleven rows: a header, nine counters and one percentage, each
 * read from usrInfo.vals by VarType.
 */
using Model.Multiplayer;
using System.Collections.Generic;
using Model;
using System.Linq.Expressions;


namespace ViewModel
{
    [ViewModelAttribute(typeof(View.PanelUsrInfoView))]
	public class PanelUsrInfoVM : BaseVM
    {
		private TextEntryVM.Parameters[] _textEntrys;
		/// <summary>
		/// These defaults remain only when no bundle is passed; UpdateContent overwrites all three.
		/// </summary>
		private string _lv = "lv";
		private string _name = "name";
		private string _icon = string.Empty;
		/// <summary>
		/// The base constructor receives null. A bundle, when given, is asked for this class's
		/// Parameters type.
		/// </summary>
		public PanelUsrInfoVM(VMBundle parameterBundle = null) : base(null)
        {
			if (parameterBundle != null) {
				UpdateContent(parameterBundle.Read<Parameters>());
			}
        }
		public TextEntryVM.Parameters[] textEntrys {
			get {
				return this._textEntrys;
			}
			set {
				this.SetProperty(ref this._textEntrys, value, () => this.textEntrys);
			}
		}
		public string lv {
			get {
				return this._lv;
			}
			set {
				this.SetProperty(ref this._lv, value, () => this.lv);
			}
		}
		public string name {
			get {
				return this._name;
			}
			set {
				this.SetProperty(ref this._name, value, () => this.name);
			}
		}
		public string icon {
			get {
				return this._icon;
			}
			set {
				this.SetProperty(ref this._icon, value, () => this.icon);
			}
		}
		/// <summary>
		/// Plain field with no change notification; it keeps the UsrInfo last assigned by
		/// UpdateContent.
		/// </summary>
		public UsrInfo usrInfo;

		public static PanelUsrInfoVM Create(Model.Multiplayer.UsrInfo kUsrInfo)
		{
			var parameterBundle = new VMBundle();
			var parameters = new Parameters{usrInfo = kUsrInfo};

			parameterBundle.Write(parameters);
			return BaseVM.CreateViewModel<PanelUsrInfoVM>(parameterBundle);
		}

		public class Parameters
		{
			public Model.Multiplayer.UsrInfo usrInfo;
			public Parameters()
			{
			}
		}

	public void UpdateContent(PanelUsrInfoVM.Parameters parameters)
		{
			// Both parameters and its usrInfo must be non-null, because the next line dereferences
			// usrInfo.
			usrInfo = parameters.usrInfo;
			name = usrInfo.NameFormatted;
			lv = usrInfo.level.ToString();
			icon = usrInfo.icon;
			// The first row is a section header: bg is set, the title is localised and both status
			// texts are empty.
			List<TextEntryVM.Parameters> texts = new List<TextEntryVM.Parameters>();
			texts.Add(new TextEntryVM.Parameters
			{
				title = Language.Get("Military"),
				bg = true,
				status = string.Empty,
				statusName = string.Empty
			});
			// A missing key counts as 0. The double is cast to int, which drops any fraction (3.9
			// → 3). N0 then adds culture group separators, e.g. 12345 → "12,345" in en-US.
			texts.Add(new TextEntryVM.Parameters
			{
				title = string.Empty,
				bg = false,
				statusName = Language.Get("AttributeName118"),
				status = string.Format("{0:N0}", (int)usrInfo.vals.GetValueOrDefault(VarType.Victory, 0d))
			});
			texts.Add(new TextEntryVM.Parameters
			{
				title = string.Empty,
				bg = false,
				statusName = Language.Get("AttributeName119"),
				status = string.Format("{0:N0}", (int)usrInfo.vals.GetValueOrDefault(VarType.Lose, 0d))
			});
			texts.Add(new TextEntryVM.Parameters
			{
				title = string.Empty,
				bg = false,
				statusName = Language.Get("AttributeName120"),
				status = string.Format("{0:N0}", (int)usrInfo.vals.GetValueOrDefault(VarType.AtkWin, 0d))
			});
			texts.Add(new TextEntryVM.Parameters
			{
				title = string.Empty,
				bg = false,
				statusName = Language.Get("AttributeName121"),
				status = string.Format("{0:N0}", (int)usrInfo.vals.GetValueOrDefault(VarType.AtkLose, 0d))
			});
			texts.Add(new TextEntryVM.Parameters
			{
				title = string.Empty,
				bg = false,
				statusName = Language.Get("AttributeName122"),
				status = string.Format("{0:N0}", (int)usrInfo.vals.GetValueOrDefault(VarType.DefenseWin, 0d))
			});
			texts.Add(new TextEntryVM.Parameters
			{
				title = string.Empty,
				bg = false,
				statusName = Language.Get("AttributeName123"),
				status = string.Format("{0:N0}", (int)usrInfo.vals.GetValueOrDefault(VarType.DefenseLose, 0d))
			});
			// WinRate is read as a fraction: 0.5737 × 100 = 57.37, which is cast to 57 and shown
			// as "57%".
			texts.Add(new TextEntryVM.Parameters
			{
				title = string.Empty,
				bg = false,
				statusName = Language.Get("AttributeName124"),
				status = string.Format("{0:N0}%", (int)(usrInfo.vals.GetValueOrDefault(VarType.WinRate, 0d) * 100))
			});
			texts.Add(new TextEntryVM.Parameters
			{
				title = string.Empty,
				bg = false,
				statusName = Language.Get("AttributeName129"),
				status = string.Format("{0:N0}", (int)usrInfo.vals.GetValueOrDefault(VarType.Top1Obtained, 0d))
			});
			texts.Add(new TextEntryVM.Parameters
			{
				title = string.Empty,
				bg = false,
				statusName = Language.Get("AttributeName130"),
				status = string.Format("{0:N0}", (int)usrInfo.vals.GetValueOrDefault(VarType.Top2Obtained, 0d))
			});
			texts.Add(new TextEntryVM.Parameters
			{
				title = string.Empty,
				bg = false,
				statusName = Language.Get("AttributeName131"),
				status = string.Format("{0:N0}", (int)usrInfo.vals.GetValueOrDefault(VarType.Top3Obtained, 0d))
			});
			// This writes the backing field directly instead of going through SetProperty, so the
			// change is raised explicitly, once, for the whole list. Without that call the view
			// gets no notice of the new rows.
			_textEntrys = texts.ToArray();
			OnPropertyChanged(() => textEntrys);
		}
    }
}
