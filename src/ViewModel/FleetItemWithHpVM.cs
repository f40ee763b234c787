/*
 * Backs a ship row that shows hit points, a star and a count. UpdateContent fills it either from a
 * user ship looked up by id or, when the id is empty, from a ShipInfo and its config ship, then
 * raises a change notice for contentChanged. The two New overloads wrap their arguments in a
 * VMBundle and pass it to the constructor, which reads it back into UpdateContent.
 */
using System;
using Model;
using Model.Item;
using UnityEngine.UI;
using View;

namespace ViewModel
{
    [ViewModel(typeof(FleetItemWithHpView))]
    public class FleetItemWithHpVM : BaseVM
    {
		//Fields
        private string _userheroId = "userheroId";
        private string _icon = String.Empty;
		private string _level = String.Empty;
        private int _currentHp;
        private int _totalHp;
        private int _star;
        private bool _destroyed;
        private string _count = String.Empty;

        private bool _contentChanged;
        private bool _showLost;
        private bool _hasStar;
        private bool _showCount;

		private Model.Item.ShipInfo shipInfo;

        /// <summary>
        /// Without a bundle, no content is loaded and the field defaults remain.
        /// </summary>
        public FleetItemWithHpVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

		//Properties
        public String userheroId
        {
            get => _userheroId;
            set => SetProperty(ref _userheroId, value, () => userheroId);
        }
        public String icon
        {
            get => _icon;
            set => SetProperty(ref _icon, value, () => icon);
        }
        public String level
        {
            get => _level;
            set => SetProperty(ref _level, value, () => level);
        }
        public int currentHp
        {
            get => _currentHp;
            set => SetProperty(ref _currentHp, value, () => currentHp);
        }
        public int totalHp
        {
            get => _totalHp;
            set => SetProperty(ref _totalHp, value, () => totalHp);
        }
        public int star
        {
            get => _star;
            set => SetProperty(ref _star, value, () => star);
        }

        public bool destroyed
        {
            get => _destroyed;
            set => SetProperty(ref _destroyed, value, () => destroyed);
        }
        public string count
        {
            get => _count;
            set => SetProperty(ref _count, value, () => count);
        }
        
        public bool contentChanged
        {
            get => _contentChanged;
            set => SetProperty(ref _contentChanged, value, () => contentChanged);
        }

        public bool showLost
        {
            get => _showLost;
            set => SetProperty(ref _showLost, value, () => showLost);
        }

        public bool hasStar
        {
            get => _hasStar;
            set => SetProperty(ref _hasStar, value, () => hasStar);
        }

        public bool showCount
        {
            get => _showCount;
            set => SetProperty(ref _showCount, value, () => showCount);
        }

		//Methods
        public void UpdateContent(Parameters parameters)
        {
            userheroId = parameters.userheroId;
            shipInfo = parameters.shipInfo;
            // A non-empty id takes precedence over shipInfo.
            if(userheroId != String.Empty)
            {
                showLost = parameters.showLost;
                UsrShip usrShip = RepositoryDao<UsrShip>.Get(userheroId);
                icon = usrShip.icon;
                star = usrShip.star;
                totalHp = usrShip.character.stat.hp;
                // With showLost, the incoming currentHp is subtracted from the total: a total of
                // 1000 with 300 gives 700, and 0 gives 1000, which marks the ship destroyed.
                if (showLost)
                {
                    currentHp = totalHp - parameters.currentHp;
                    destroyed = currentHp >= totalHp;
                    // The lost count is set only for ships with star 0, while others keep their
                    // earlier count; maxCount 20 and currentCount 15 give 5/20.
                    if(star == 0)
                    {
                        if (parameters.maxCount > 0)
                        {
                            count = String.Format("{0}/{1}", parameters.maxCount - parameters.currentCount, parameters.maxCount);
                        }
                        else
                        {
                            count = String.Format("{0:N0}", parameters.currentCount);
                        }
                    }
                } 
                else
                {
                    currentHp = parameters.currentHp;
                    destroyed = false;
                    // maxCount 20 and currentCount 15 give 15/20; with maxCount 0, the count uses
                    // N0 with culture-dependent group separators, so 12500 appears as 12,500 under
                    // English culture.
                    if (parameters.maxCount > 0)
                    {
                        count = String.Format("{0}/{1}", parameters.currentCount, parameters.maxCount);
                    }
                    else
                    {
                        count = String.Format("{0:N0}", parameters.currentCount);
                    }
                }
                // The count is flagged for display only when there is no maximum.
                showCount = parameters.maxCount == 0;
                // The star is shown only for battleship classes.
                hasStar = (usrShip.classType & CharacterClass.Battleship) > 0;
            }
            else if (shipInfo != null)
            {
                // Config-backed rows always show full health and the ShipInfo stack; showLost,
                // showCount and hasStar are not assigned on this path.
                CfgShip cfgShip = RepositoryDao<CfgShip>.Get(shipInfo.cfgThingId);
                icon = cfgShip.icon;
                star = shipInfo.star;
                totalHp = cfgShip.character.stat.hp;
                currentHp = totalHp;
                destroyed = false;
                count = String.Format("{0:N0}", shipInfo.stack);
            }
            // Raised without changing contentChanged, so the view learns that the whole row was
            // refilled.
            OnPropertyChanged(() => contentChanged);
        }
        /// <summary>
        /// Leaves showLost false and shipInfo null, so UpdateContent takes the user-ship path.
        /// </summary>
        public static FleetItemWithHpVM New(String kUsrHeroId, int kCurrentHp, int kCurrentCount, int kMaxCount)
        {
            VMBundle vmbundle = new VMBundle();
            FleetItemWithHpVM.Parameters data = new FleetItemWithHpVM.Parameters
            {
                userheroId = kUsrHeroId,
                currentHp = kCurrentHp,
                currentCount = kCurrentCount,
                maxCount = kMaxCount,
                shipInfo = null
            };
            vmbundle.Write<FleetItemWithHpVM.Parameters>(data);
            return new FleetItemWithHpVM(vmbundle);
        }
        /// <summary>
        /// Passes an empty id so UpdateContent takes the ShipInfo path.
        /// </summary>
        public static FleetItemWithHpVM New(ShipInfo kShipInfo, bool kShowLost = false)
        {
            VMBundle vmbundle = new VMBundle();
            FleetItemWithHpVM.Parameters data = new FleetItemWithHpVM.Parameters
            {
                userheroId = String.Empty,
                shipInfo = kShipInfo,
                showLost = kShowLost
            };
            vmbundle.Write<FleetItemWithHpVM.Parameters>(data);
            return new FleetItemWithHpVM(vmbundle);
        }

        public class Parameters
        {
            public String userheroId;
            public int currentHp;
            public int currentCount;
            public int maxCount;
            public bool showLost;
            public ShipInfo shipInfo;
        }
    }
}
