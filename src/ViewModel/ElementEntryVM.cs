using UnityEngine;
using System.Collections.Generic;
using Model;
using Model.Game;
using Model.Item;
using Service;
using View;

namespace ViewModel
{
	/// <summary>
	/// ElementEntry data structure is described in this class. 
	/// </summary>
	[ViewModel(typeof(ElementEntryView))]
    public class ElementEntryVM : BaseVM
    {

		string _title = "title";
		string _desc = "desc";
		string _youHave = "youHave";
		string _icon = "icon";

		UsrGameAccount acc;
		CfgThing cfgThing;

		string cfgThingId = string.Empty;

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementEntryVM"/> class.
		/// </summary>
		/// <param name="parameterBundle">Belongs to parent.</param>
		public ElementEntryVM(VMBundle parameterBundle=null) : base(null){
	
			if (parameterBundle != null) {
				UpdateContent(parameterBundle.Read<Parameters>());
			}
	
		}

		public string title {
			get {
				return _title;
			}
			set {
				SetProperty(ref _title, value, ()=>title);
			}
		}
		
		public string desc {
			get {
				return _desc;
			}
			set {
				SetProperty(ref _desc, value, ()=>desc);
			}
		}
		
		public string youHave {
			get {
				return _youHave;
			}
			set {
				SetProperty(ref _youHave, value, ()=>youHave);
			}
		}
		
		public string icon {
			get {
				return _icon;
			}
			set {
				SetProperty(ref _icon, value, ()=>icon);
			}
		}
		
		/// <summary>
		/// Creates the view model.
		/// </summary>
		/// <returns>The create.</returns>
        public static ElementEntryVM Create() {
			
			var parameterBundle = new VMBundle();
			var parameters = new Parameters();
			parameterBundle.Write(parameters);

			return CreateViewModel<ElementEntryVM>(parameterBundle);
        }

		/// <summary>
		/// Updates the content.
		/// </summary>
		/// <param name="parameters">Parameters.</param>
        public void UpdateContent(Parameters parameters) {

			// Clears earlier bindings before a new thing id is bound, including when parameters
			// are null.
			ClearBindings();

			if (parameters != null) {

				acc = GameAccountService.GetUsrGameAccount();
				cfgThingId = parameters.cfgThingId;
				cfgThing = RepositoryDao<CfgThing>.Get(cfgThingId);

				title = cfgThing.name;
				desc = string.Empty;
				icon = cfgThing.icon;

				// Refreshes the owned count whenever consumableDict changes; the direct call sets
				// it now.
				Bind(acc, g => g.consumableDict, UpdateStack);
				UpdateStack();

				Show();	

			} else {

				Hide ();	

			} // if-else 
	
        }

		/// <summary>
		/// Updates the element stack count.
		/// </summary>
		void UpdateStack() {

			// A thing the account has never held counts as 0 rather than throwing.
			int c = acc.consumableDict.GetValueOrDefault(cfgThingId, 0);
			// The template is localized first, then formatted with thousands separators, e.g.
			// 12345 gives "12,345".
			youHave = string.Format(Language.Get("you have: {0:N0}"), c);

		}


		/// <summary>
		/// Parameters for VM.
		/// </summary>
        public class Parameters {
		
			/// <summary>
			/// Looked up in RepositoryDao&lt;CfgThing&gt;, which also supplies the name and icon.
			/// </summary>
			public string cfgThingId; // cfgThing repoId

        }


    } // class ElementEntryVM


} // namespace ViewModel
