/*
 * Supplies six fixed help rows for the tactic help view: two variants each of tank, speeder and
 * ranger. Create writes an empty Parameters into a bundle so that the constructor calls
 * UpdateContent, which builds the rows. Constructing without a bundle leaves helprows null.
 */
using View;
using ViewModel;
using Model;

namespace ViewModel 
{
	[ViewModelAttribute(typeof(PanelTacticHelpView))]
	public class PanelTacticHelpVM : BaseVM
	{
		private HelpRowVM.Parameters[] _helpRows;
		public PanelTacticHelpVM(VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle != null) 
			{
				UpdateContent (parameterBundle.Read<Parameters> ());
			}
		}
		public HelpRowVM.Parameters[] helprows {
			get {
				return _helpRows;
			}
			set {
				this.SetProperty (ref _helpRows, value, () => helprows);
			}
		}

		public static PanelTacticHelpVM Create()
		{
			var bundle = new VMBundle ();
			var parameters = new Parameters ();
			bundle.Write (parameters);
			return BaseVM.CreateViewModel<PanelTacticHelpVM> (bundle);
		}
		public void UpdateContent(Parameters parameters)
		{
			// Assigns a fresh six-slot array through the property and then fills each slot in
			// place. Each row holds a title, an icon sprite name and a description string.
			helprows = new HelpRowVM.Parameters[6];
			helprows[0] = new HelpRowVM.Parameters () {
				title = "Normal Tank",
				icon = "v8_tactics_icon_tank1",
				desc = "Normal Tank Desc"
			};
			helprows[1] = new HelpRowVM.Parameters () {
				title = "Defensive Tank",
				icon = "v8_tactics_icon_tank2",
				desc = "Defensive Tank Desc"
			};
			helprows[2] = new HelpRowVM.Parameters () {
				title = "Normal Speeder",
				icon = "v8_tactics_icon_speeder1",
				desc = "Normal Speeder Desc"
			};
			helprows[3] = new HelpRowVM.Parameters () {
				title = "Hidden Speeder",
				icon = "v8_tactics_icon_speeder2",
				desc = "Hidden Speeder Desc"
			};
			helprows[4] = new HelpRowVM.Parameters () {
				title = "Normal Ranger",
				icon = "v8_tactics_icon_ranger1",
				desc = "Normal Ranger Desc"
			};
			helprows[5] = new HelpRowVM.Parameters () {
				title = "Long Ranger",
				icon = "v8_tactics_icon_ranger2",
				desc = "Long Ranger Desc"
			};

		}
        public class Parameters
	    {
	    }
	}
}
