/*
 * Shows a summary button for a ship in a stage: its name, icon, level, star sprite and a power
 * figure. The constructor fills these only when the bundle carries both a ship and a stage. A VM
 * made by Create therefore keeps its placeholder strings until UpdateContent is called with both.
 */
using Model;
using Model.Item;
using Model.Game;
using Model.Battle;

using Service;
using View;

namespace ViewModel
{
    [ViewModel(typeof(BtnShipInfoView))]
    public class BtnShipInfoVM : BaseVM
    {
        private bool _hasStar;
        private UsrShip _usrShip;
        private UsrStage _usrStage;

        private string _name = "name";
        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, () => name); }
        }

        private string _level = "level";
        public string level
        {
            get { return _level; }
            set { SetProperty(ref _level, value, () => level); }
        }

        private string _power = "power";
        public string power
        {
            get { return _power; }
            set { SetProperty(ref _power, value, () => power); }
        }

        private string _icon = "icon";
        public string icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value, () => icon); }
        }

        private string _star = "star";
        public string star
        {
            get { return _star; }
            set { SetProperty(ref _star, value, () => star); }
        }

        public bool hasStar
        {
            get { return _hasStar; }
            set { SetProperty(ref _hasStar, value, () => hasStar); }
        }

        public UsrShip usrShip
        {
            get { return _usrShip; }
            set { SetProperty(ref _usrShip, value, () => usrShip); }
        }

        public UsrStage usrStage
        {
            get { return _usrStage; }
            set { SetProperty(ref _usrStage, value, () => usrStage); }
        }

        public BtnShipInfoVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                var parameters = parameterBundle.Read<Parameters>();
                if (parameters.usrShip != null && parameters.usrStage != null)
                {
                    UpdateContent(parameters);
                }
            }
        }

        public static BtnShipInfoVM Create()
        {
            var bundle = new VMBundle();
            var parameters = new Parameters();
            bundle.Write(parameters);

            return CreateViewModel<BtnShipInfoVM>(bundle);
        }

        /// <summary>
        /// Both usrShip and usrStage are dereferenced without checks, so callers must pass non-null
        /// values.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            usrStage = parameters.usrStage;
            usrShip = parameters.usrShip;

            // The name and icon come from the ship's config, while the level and star come from
            // the user's ship.
            CfgShip cfgShip = usrShip.cfgShip;
            name = cfgShip.name;

            level = usrShip.level.ToString();
            // Power is computed against the stage's vals, scaled by the ship's count over the
            // config's troopCount, and printed with group separators and no decimals. For example,
            // Power 1200 with count 3 and troopCount 4 gives 1200 * 3 / 4 = 900.
            power = string.Format("{0:N0}", usrShip.Power(usrStage.vals) * usrShip.count / cfgShip.troopCount);
            icon = cfgShip.icon;
            star = ItemService.GetStarSprite(usrShip.star);
            // hasStar is true only when the star count is above zero.
            hasStar = usrShip.star > 0;
        }

        public class Parameters
        {
            public UsrStage usrStage;
            public UsrShip usrShip;
        }
    }
}
