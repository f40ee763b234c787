/*
 * Holds the text one ship entry's view binds to: name, icon, level, star sprite, and the total and
 * in-operation counts. The constructor gets the game account and, if its bundle carries a ship,
 * fills the entry through UpdateContent. UpdateContent sets the fixed values, binds account and
 * ship changes to the three update methods, then runs those methods once. The counts come from
 * ShipService by the ship's cfgThingId and are not read from the ship itself.
 */
using View;
using Service;
using Model.Game;
using Model.Item;

namespace ViewModel
{
    [ViewModel(typeof(ShipEntryView))]
    public class ShipEntryVM : BaseVM
    {
        public class Parameters
        {
            public UsrShip usrShip;
        }

        /// <summary>
        /// These starting strings are placeholders that stay in place until UpdateContent assigns
        /// real values.
        /// </summary>
        private string _title = "title";

        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }

        private string _total = "total";

        public string total
        {
            get { return _total; }
            set { SetProperty(ref _total, value, () => total); }
        }

        private string _inOperation = "inOperation";

        public string inOperation
        {
            get { return _inOperation; }
            set { SetProperty(ref _inOperation, value, () => inOperation); }
        }

        private string _icon = "consumale";

        public string icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value, () => icon); }
        }

        private string _level = string.Empty;

        public string level
        {
            get { return _level; }
            set { SetProperty(ref _level, value, () => level); }
        }

        private string _star = string.Empty;

        public string star
        {
            get { return _star; }
            set { SetProperty(ref _star, value, () => star); }
        }

        private bool _hasStar;

        public bool hasStar
        {
            get { return _hasStar; }
            set { SetProperty(ref _hasStar, value, () => hasStar); }
        }

        private UsrShip _usrShip;

        public UsrShip usrShip
        {
            get { return _usrShip; }
            set { SetProperty(ref _usrShip, value, () => usrShip); }
        }

        /// <summary>
        /// acc is a plain field, so assigning it raises no change notice and the shipDict binding
        /// made in UpdateContent stays on the old account.
        /// </summary>
        public UsrGameAccount acc;

        #region ctor
        public ShipEntryVM(VMBundle parameterBundle = null) : base()
        {
            // acc must exist before UpdateContent, which binds to it.
            acc = GameAccountService.GetUsrGameAccount();
            if (parameterBundle != null)
            {
                // A bundle whose ship is null leaves every property at its default, and the entry
                // stays blank until UpdateContent is called.
                var parameters = parameterBundle.Read<Parameters>();
                if (parameters.usrShip != null)
                {
                    UpdateContent(parameters);
                }
            }
        }
        #endregion

        #region static
        /// <summary>
        /// The bundle holds an empty Parameters, so usrShip is null and the constructor skips
        /// UpdateContent; the caller must pass a ship through UpdateContent afterwards.
        /// </summary>
        public static ShipEntryVM Create()
        {
            var bundle = new VMBundle();
            var parameters = new Parameters();
            bundle.Write(parameters);
            return CreateViewModel<ShipEntryVM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            // Drops the previous ship's bindings so a reused entry follows only the new one.
            // usrShip and its cfgShip must be non-null.
            ClearBindings();
            usrShip = parameters.usrShip;
            title = usrShip.cfgShip.name;
            icon = usrShip.icon;
            // hasStar is set only here. The star binding updates the sprite but not hasStar.
            hasStar = usrShip.star > 0;
            // Counts refresh when the account's ship dictionary or this ship's stack changes.
            this.Bind(acc, g => g.shipDict, UpdateStack);
            this.Bind(usrShip, u => u.level, UpdateLevel);
            this.Bind(usrShip, u => u.stack, UpdateStack);
            this.Bind(usrShip, u => u.star, UpdateStar);
            // These direct calls fill level, counts and star at once instead of waiting for a
            // bound value to change.
            UpdateLevel();
            UpdateStack();
            UpdateStar();
            UpdateStack();
        }

        private void UpdateStar()
        {
            // The sprite name is fetched for every star value, zero included.
            star = ItemService.GetStarSprite(usrShip.star);
        }

        private void UpdateLevel()
        {
            level = usrShip.level.ToString();
        }

        private void UpdateStack()
        {
            // If the localized label is "Total" and the service reports 3 built ships, this reads
            // "Total : 3". The lookup is by cfgThingId, so entries for the same ship type show the
            // same counts.
            total = string.Format("{0} : {1}", Language.Get("Total"), ShipService.GetUsrShipBult(usrShip.cfgThingId));
            inOperation = string.Format("{0} : {1}", Language.Get("In Operation"), ShipService.GetUsrShipInOperation(usrShip.cfgThingId));
        }

        #endregion
    }
}
