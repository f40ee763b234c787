/*
 * Builds a popup for the first pending reward bundle. The constructor formats the bundle's money
 * and two resource amounts, and flattens its item, equipment and consumable lists into two
 * parallel arrays: the ids and their icon view models. It then removes the bundle from its
 * repository once everything has been read. Dispose closes every icon view model before the base
 * disposal, and Explore passes control to the MetaGameVM instance and closes the popup.
 */
using View;
using ViewModel;
using Model;

namespace ViewModel 
{
	[ViewModelAttribute(typeof(PanelInstantRewardView))]
	public class PanelInstantRewardVM : PopupVM 
	{
		/// <summary>
		/// Placeholder texts. The constructor overwrites all three with formatted amounts.
		/// </summary>
		private string _money = "money";
		private string _resource1 = "resource1";
		private string _resource2 = "resource2";
		private string _exploreCost = string.Empty;

		/// <summary>
		/// Parallel to _itemVms: items[i] is the id whose icon view model is itemVms[i].
		/// </summary>
		private string[] _items;
		private ThingIconVM[] _itemVms;

		public PanelInstantRewardVM(VMBundle parameterBundle = null)
		{
			if (parameterBundle != null) 
			{
				UpdateContent (parameterBundle.Read<Parameters> ());
			}

			// The bundle's fields are read without a null check, so a pending bundle must exist
			// when this popup is created.
			var usrRewardBundle = Service.ItemService.GetFirstUsrRewardBundle ();

			// N0 adds group separators and drops decimals, so 12345 becomes "12,345" under an
			// English culture.
			money = string.Format ("{0:N0}", usrRewardBundle.money);
			resource1 = string.Format ("{0:N0}", usrRewardBundle.resource1);
			resource2 = string.Format ("{0:N0}", usrRewardBundle.resource2);

			// Sized to the total of all three lists. The single counter i runs through the three
			// loops in turn, so each slot is filled exactly once: items first, then equipment,
			// then consumables.
			items = new string[usrRewardBundle.itemList.Count 
				+ usrRewardBundle.consumableList.Count
				+ usrRewardBundle.equipmentList.Count];
			itemVms = new ThingIconVM[items.Length];

			var usrGameAccount = Service.GameAccountService.GetUsrGameAccount ();

			var i = 0;
			for (var j = 0; j < usrRewardBundle.itemList.Count; j++) 
			{
				var itemConfig = RepositoryDao<Model.Item.CfgThing>.Get (usrRewardBundle.itemList [j]);
				items [i] = usrRewardBundle.itemList [j];
				itemVms [i] = ThingIconVM.Create (itemConfig, null, string.Empty, string.Empty, null, 0);
				i++;
			}

			for (var j = 0; j < usrRewardBundle.equipmentList.Count; j++) 
			{
				// Equipment icons come from the account's modifier dictionary rather than the item
				// repository, and the indexer throws if the id has no entry.
				var equipmentConfig = usrGameAccount.modifierDict [usrRewardBundle.equipmentList [j]];
				items [i] = usrRewardBundle.equipmentList [j];
				// No item config is passed here; the icon is given only through the modifier's
				// shard icon name in the fourth argument.
				itemVms [i] = ThingIconVM.Create (null, null, string.Empty, equipmentConfig.cfgModifier.iconShard, null, 0);
				i++;
			}

			for (var j = 0; j < usrRewardBundle.consumableList.Count; j++) 
			{
				var itemConfig = RepositoryDao<Model.Item.CfgThing>.Get (usrRewardBundle.consumableList [j]);
				items [i] = usrRewardBundle.consumableList [j];
				itemVms [i] = ThingIconVM.Create (itemConfig, null, string.Empty, string.Empty, null, 0);
				i++;
			}

			// Removal comes last, after every list of the bundle has been copied into items and
			// itemVms.
			RepositoryDao<Model.Game.UsrRewardBundle>.RemoveFromRepository (usrRewardBundle.repoId);
		}

		public string money
		{
			set { this.SetProperty(ref _money, value, () => money); }
			get { return _money; }
		}

		public string resource1
		{
			set { this.SetProperty(ref _resource1, value, () => resource1); }
			get { return _resource1; }
		}

		public string resource2
		{
			set { this.SetProperty(ref _resource2, value, () => resource2); }
			get { return _resource2; }
		}

		public string exploreCost
		{
			set { this.SetProperty(ref _exploreCost, value, () => exploreCost); }
			get { return _exploreCost; }
		}

		public string[] items {
			get {
				return _items;
			}
			set {
				this.SetProperty (ref _items, value, () => items);
			}
		}

		public ThingIconVM[] itemVms {
			get {
				return _itemVms;
			}
			set {
				this.SetProperty (ref _itemVms, value, () => itemVms);
			}
		}

		override public void Dispose()
		{
			// Each icon view model created in the constructor is closed here, before the base
			// class disposes the popup.
			foreach (var action in itemVms) 
			{ 
				action.Close ();
			}

			base.Dispose ();
		}

		public override void Close()
		{
			base.Close();
		}
			
		public void Explore()
		{
			// Control passes to the shared MetaGameVM, and this popup closes right after.
			var metaGame = BaseVM.Instance<MetaGameVM> (true);

			metaGame.Explore ();

			Close ();
		}

		public void UpdateContent(Parameters parameters)
		{
		}

        public class Parameters
	    {
	    }
	}
}
