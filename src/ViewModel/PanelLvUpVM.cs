/*
 * Builds the contents of a level-up popup from the player's current account when the view model is
 * constructed. It takes the previous level as one below the current one and appends localized
 * lines to statEntries for planets and empty farm buildings whose required level falls within that
 * step. It also adds fixed lines for the new battleship and crewman level caps and the first
 * mothership's level and computed attack, defence and hit points, then plays a sound. Create is
 * the factory that wraps an empty Parameters in a bundle for BaseVM.CreateViewModel.
 */
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Atlas;
using Model.Farm;
using Model.Game;
using Model.Item;
using Service;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelLvUpView))]
    public class PanelLvUpVM : PopupVM
    {
        /// <summary>
        /// Has no fields, so reading it from the bundle passes no data; UpdateContent ignores it.
        /// </summary>
        public class Parameters
        {
            public Parameters() { }
        }

        private UsrGameAccount acc;

        private string _title="title";
        public string title
        {
            get
            {
                return _title;
            }
            set
            {
                this.SetProperty(ref _title, value, () => title);
            }
        }

        private string _lvFrom="lvFrom";
        public string lvFrom
        {
            get
            {
                return _lvFrom;
            }
            set
            {
                this.SetProperty(ref _lvFrom, value, () => lvFrom);
            }
        }

        private string _lvNow="lvNow";
        public string lvNow
        {
            get
            {
                return _lvNow;
            }
            set
            {
                this.SetProperty(ref _lvNow, value, () => lvNow);
            }
        }
        
        /// <summary>
        /// The constructor appends to this list in place, so the setter and its notification are
        /// not used while it fills.
        /// </summary>
        private List<StatEntryVM.Parameters> _statEntries = new List<StatEntryVM.Parameters>(); 
        public List<StatEntryVM.Parameters> statEntries
        {
            get
            {
                return _statEntries;
            }
            set
            {
                this.SetProperty(ref _statEntries, value, () => statEntries);
            }
        }

        public static PanelLvUpVM Create()
        {
            var bundle = new VMBundle();
            var param = new PanelLvUpVM.Parameters();

            bundle.Write(param);		

            return BaseVM.CreateViewModel<PanelLvUpVM>(bundle);
        }

        public PanelLvUpVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            acc = GameAccountService.GetUsrGameAccount();
            // The previous level never goes below 1, e.g. level 5 gives the range (4, 5]; at level
            // 1 both ends are 1, so no planet or room entries match.
            int levelPrev = Mathf.Max(1, acc.level - 1); 
            int levelCurrent = acc.level;

            title = $"{Language.Get("Level")} {levelCurrent}";

            lvFrom = $"{Language.Get("Level")} {levelPrev}";
            lvNow = $"{Language.Get("Level")} {levelCurrent}";

            // 1. unlock planet

            foreach (var keyValue in
                from e in RepositoryDao<CfgPlanet>.GetAll() where e.Value.levelReq <= levelCurrent && e.Value.levelReq > levelPrev select e)
            {
                // Each planet config whose levelReq falls within this level step adds one line
                // naming it.
                var cfg = keyValue.Value;

                statEntries.Add(new StatEntryVM.Parameters
                {
                    text = string.Format(Language.Get("Planet [00ff00]{0}[-] unlocked"), Language.Get(cfg.name))
                });
            }


            // 2. new rooms available

            var cfgFarm =
                (
                    from e in RepositoryDao<CfgInitialFarm>.GetAll()
                    select e
                ).First().Value;
            // Only the first CfgInitialFarm entry is used, and First throws if the repository is
            // empty. Its empty buildings that unlock within the same range are counted, and a
            // summary line is added only when the count is positive.
            int cntBldg = 0;
            foreach (CfgInitialBuilding e in cfgFarm.emptyBldgs)
            {
                if (e.level <= levelCurrent && e.level > levelPrev)
                {
                    cntBldg++;
                    
                } 
            }
            if (cntBldg > 0)
            {
                statEntries.Add(new StatEntryVM.Parameters
                {
                    text = string.Format(Language.Get("New rooms available: [00ff00]{0}[-]"), cntBldg)
                });
            }

            // The battleship and crewman cap lines are always added, and both show the current
            // level.
            statEntries.Add(new StatEntryVM.Parameters
            {
                text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Max. Level of Battleships"),levelCurrent)
            });

            statEntries.Add(new StatEntryVM.Parameters
            {
                text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Max. Level of Crewmen"), levelCurrent)
            });


            // Only the first ship of class Mothership contributes; break stops the loop after its
            // four lines, and no lines are added if there is none.
            foreach (KeyValuePair<string, UsrShip> e in acc.shipDict) {
                UsrShip usrShip = e.Value;
                if (usrShip.classType == CharacterClass.Mothership) {

                    statEntries.Add(new StatEntryVM.Parameters
                    {
                        text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Level of Mothership"), usrShip.level)
                    });

                    // Stats are recomputed from the account's vals through Calculate before Atk,
                    // Def and Hp are formatted.
                    Model.Character.Character mothership = usrShip.Calculate(acc.vals, true);

                    statEntries.Add(new StatEntryVM.Parameters
                    {
                        text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Atk of Mothership"), mothership.AtkForDisplay().ToString())
                    });
                    statEntries.Add(new StatEntryVM.Parameters
                    {
                        text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Def of Mothership"), mothership.DefForDisplay().ToString())
                    });
                    statEntries.Add(new StatEntryVM.Parameters
                    {
                        text = string.Format("{0} → [00ff00]{1}[-]", Language.Get("Hp of Mothership"), mothership.Hp().ToString())
                    });
                    break;
                }
            }

            // The sound plays once the entries are built, still inside the constructor.
            AppVM.PlaySfx("sfx star up");
        }

        public void UpdateContent(Parameters parameters)
        {
        }
    }
}
