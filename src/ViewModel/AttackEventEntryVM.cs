/*
 * Builds the display data for one entry in a list of attack events. UpdateContent reads a
 * UsrAttackEvent and checks whether the current account was the attacker or the defender. From
 * that it fills the result text, the other player's name, level and icon, the elapsed time, the
 * score, the lost-ship lists and the reward icons. Create and New both wrap the event in a
 * VMBundle, and the constructor reads it back into UpdateContent. The tab property picks which
 * list the view shows; Reward, MyShipLost and EnemyShipDestroyed switch it. Delete asks
 * BattleService to remove the event, and on success the attack-events panel drops the entry by id.
 */
using Humanizer;
using Model;
using Service;
using UnityEngine;
using System.Collections.Generic;

namespace ViewModel
{
    [ViewModel(typeof(View.AttackEventEntryView))]
    public class AttackEventEntryVM : BaseVM
    {
        private Model.Game.UsrAttackEvent _usrAttackEvent;
        /// <summary>
        /// These starting texts stay visible only until UpdateContent runs with a non-null event,
        /// which overwrites every one of them.
        /// </summary>
        private string _level = "level";

        public string level
        {
            get { return _level; }
            set { SetProperty(ref this._level, value, () => this.level); }
        }

        private string _name = "name";

        public string name
        {
            get { return _name; }
            set { SetProperty(ref this._name, value, () => this.name); }
        }

        private string _score = "score";

        public string score
        {
            get { return _score; }
            set { SetProperty(ref this._score, value, () => this.score); }
        }

        private string _icon = "icon";

        public string icon
        {
            get { return _icon; }
            set { SetProperty(ref this._icon, value, () => this.icon); }
        }

        private string _time = string.Empty;

        public string time
        {
            get { return _time; }
            set { SetProperty(ref this._time, value, () => this.time); }
        }

        private string _battleStatus = string.Empty;

        public string battleStatus
        {
            get { return _battleStatus; }
            set { SetProperty(ref this._battleStatus, value, () => this.battleStatus); }
        }

        /// <summary>
        /// The three lists are only appended to, never cleared or replaced, so each further
        /// UpdateContent call adds its items after the ones already there.
        /// </summary>
        private List<ThingIconVM> _rewardVms = new List<ThingIconVM>();

        public List<ThingIconVM> rewardVms
        {
            get { return _rewardVms; }
            set { SetProperty(ref this._rewardVms, value, () => this.rewardVms); }
        }

        private List<FleetItemWithHpVM> _myShipVms = new List<FleetItemWithHpVM>();

        public List<FleetItemWithHpVM> myShipVms
        {
            get { return _myShipVms; }
            set { SetProperty(ref this._myShipVms, value, () => this.myShipVms); }
        }

        private List<FleetItemWithHpVM> _oppShipVms = new List<FleetItemWithHpVM>();

        public List<FleetItemWithHpVM> oppShipVms
        {
            get { return _oppShipVms; }
            set { SetProperty(ref this._oppShipVms, value, () => this.oppShipVms); }
        }

        /// <summary>
        /// A new entry opens on the reward list.
        /// </summary>
        private Tab _tab = Tab.Reward;

        public Model.Game.UsrAttackEvent usrAttackEvent
        {
            get { return _usrAttackEvent; }
            set { SetProperty(ref this._usrAttackEvent, value, () => this.usrAttackEvent); }
        }

        public Tab tab
        {
            get { return _tab; }
            set { SetProperty(ref this._tab, value, () => this.tab); }
        }

        public enum Tab
        {
            Me, Opponent, Reward
        }

        public void Delete()
        {
            // Reads usrAttackEvent.id, so an event must have been set by UpdateContent first.
            BattleService.DeleteUsrAttackEvent(usrAttackEvent.id, DeleteCallback);
        }

        void DeleteCallback(bool status)
        {
            // On failure nothing is changed, and the entry stays in the panel.
            if (!status)
            {
                return;
            }
            // When no attack-events panel is resolved, the server-side delete still stands but no
            // list is updated.
            var vm = VMManager.ResolveSingle<PanelAttackEventsVM>();
            if (vm != null)
            {
                vm.Remove(usrAttackEvent.id);
            }
        }

        public void Reward()
        {
            tab = Tab.Reward;
        }

        public void MyShipLost()
        {
            tab = Tab.Me;
        }

        public void EnemyShipDestroyed()
        {
            tab = Tab.Opponent;
        }

        public static AttackEventEntryVM Create(Model.Game.UsrAttackEvent kUsrAttackEvent)
        {
            var bundle = new VMBundle();
            var parameters = new Parameters { usrAttackEvent = kUsrAttackEvent };
            bundle.Write(parameters);
            // Creation goes through the base class's CreateViewModel, while New below calls the
            // constructor directly; both carry the same Parameters.
            return CreateViewModel<AttackEventEntryVM>(bundle);
        }

        public static AttackEventEntryVM New(Model.Game.UsrAttackEvent kUsrAttackEvent)
        {
            var bundle = new VMBundle();
            var parameters = new Parameters { usrAttackEvent = kUsrAttackEvent };
            bundle.Write(parameters);
            return new AttackEventEntryVM(bundle);
        }

        public AttackEventEntryVM(VMBundle parameterBundle = null)
            : base(null)
        {
            // With no bundle, every property keeps its starting value and usrAttackEvent stays
            // null.
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public class Parameters
        {
            public Model.Game.UsrAttackEvent usrAttackEvent;
        }

        public void UpdateContent(Parameters parameters)
        {
            // The event is stored before the null check, so a null event clears the stored one but
            // leaves all display properties as they were.
            usrAttackEvent = parameters.usrAttackEvent;
            if (usrAttackEvent != null)
            {
                //is attacker my player
                var userId = GameAccountService.GetUsrGameAccountId();
                // sign is applied to every reward amount below. It becomes -1 only when the player
                // attacked and lost outright, so losses show as negative: money 1500 with sign -1
                // gives (-1500).ToMetric(), shown as "-1.5k".
                var sign = 1;
                if (usrAttackEvent.attackerId == userId)
                {
                    // Protection is checked before draw and win, so a protected target reports
                    // "Protected." whatever the other flags say, and sign stays 1.
                    if (usrAttackEvent.underProtection)
                    {
                        battleStatus = "Protected.";
                    }
                    else if (usrAttackEvent.draw)
                    {
                        battleStatus = "Draw game.";
                    }
                    else if (!usrAttackEvent.attackerWin)
                    {
                        sign = -1;
                        battleStatus = "You lose.";
                    }
                    else
                    {
                        battleStatus = "You win!";
                    }
                    // As attacker, the entry names the defender, with the defender's fleet name in
                    // parentheses.
                    name = string.Format("{0} ({1})", GameAccountService.PlayerName(usrAttackEvent.defenderName, usrAttackEvent.defenderAllianceTag), Language.Get(FleetService.GetFleetName(usrAttackEvent.defenderFleetType)));
                    level = usrAttackEvent.defenderLevel.ToString();
                    icon = usrAttackEvent.defenderIcon;
                    time = Helpers.TimeElapse(TimeService.TimeElapsed(usrAttackEvent.attackTime));
                    score = string.Format(Language.Get("Score: {0}"), usrAttackEvent.attackerScore.ToString());

                    foreach (var battleship in usrAttackEvent.attackerLost)
                    {
                        // Only ship records with a positive stack produce an icon.
                        if (battleship.stack > 0)
                        {
                            myShipVms.Add(FleetItemWithHpVM.New(battleship));
                        }
                    }
                    foreach (var battleship in usrAttackEvent.defenderLost)
                    {
                        if (battleship.stack > 0)
                        {
                            oppShipVms.Add(FleetItemWithHpVM.New(battleship));
                        }
                    }
                }
                else
                {

                    // As defender there is no protection case, and sign stays 1, so reward amounts
                    // are shown positive even when the player lost.
                    if (usrAttackEvent.draw)
                    {
                        battleStatus = "Draw game.";
                    }
                    else if (usrAttackEvent.attackerWin)
                    {
                        battleStatus = "You lose.";
                    }
                    else
                    {
                        battleStatus = "You win!";
                    }
                    // Shows attacker → fleet, where the fleet name comes from defenderFleetType,
                    // as in the attacker branch.
                    name = string.Format("{0} → {1}", GameAccountService.PlayerName(usrAttackEvent.attackerName, usrAttackEvent.attackerAllianceTag), Language.Get(FleetService.GetFleetName(usrAttackEvent.defenderFleetType)));
                    level = usrAttackEvent.attackerLevel.ToString();
                    icon = usrAttackEvent.attackerIcon;
                    time = Helpers.TimeElapse(TimeService.TimeElapsed(usrAttackEvent.attackTime));
                    score = string.Format(Language.Get("Score: {0}"), usrAttackEvent.defenderScore.ToString());
                    // The lists are swapped relative to the attacker branch: the attacker's losses
                    // are the opponent's ships here, and the defender's losses are the player's.
                    foreach (var battleship in usrAttackEvent.attackerLost)
                    {
                        if (battleship.stack > 0)
                        {
                            oppShipVms.Add(FleetItemWithHpVM.New(battleship));
                        }
                    }
                    foreach (var battleship in usrAttackEvent.defenderLost)
                    {
                        if (battleship.stack > 0)
                        {
                            myShipVms.Add(FleetItemWithHpVM.New(battleship));
                        }
                    }
                }

                // Each key is tried first as a thing config, using its icon. If that fails it is
                // tried as a modifier config, using iconShard. Keys matching neither are skipped.
                foreach (var thing  in usrAttackEvent.thingStack)
                {
                    var cfgThing = ItemService.GetCfgThingByCfgId(thing.Key);
                    if (cfgThing != null)
                    {
                        rewardVms.Add(ThingIconVM.New(number: (sign * thing.Value).ToMetric(), icon: cfgThing.icon));
                    }
                    else
                    {
                        var cfgModifier = RepositoryDao<Model.Item.CfgModifier>.Get(thing.Key);
                        if (cfgModifier != null)
                        {
                            rewardVms.Add(ThingIconVM.New(number: (sign * thing.Value).ToMetric(), icon: cfgModifier.iconShard));
                        }
                    }
                }

                // The four currency amounts are added only when positive, and in this fixed order
                // after the thing rewards. Each is cast to double before ToMetric.
                if (usrAttackEvent.money > 0)
                {
                    this.rewardVms.Add(ThingIconVM.New(number: ((double)(sign * usrAttackEvent.money)).ToMetric(), icon: "icon_res_cash1"));
                }
                if (usrAttackEvent.resource1 > 0)
                {
                    this.rewardVms.Add(ThingIconVM.New(number: ((double)(sign * usrAttackEvent.resource1)).ToMetric(), icon: "icon_res_power1"));
                }
                if (usrAttackEvent.resource2 > 0)
                {
                    this.rewardVms.Add(ThingIconVM.New(number: ((double)(sign * usrAttackEvent.resource2)).ToMetric(), icon: "icon_res_metal1"));
                }
                if (usrAttackEvent.resource3 > 0)
                {
                    this.rewardVms.Add(ThingIconVM.New(number: ((double)(sign * usrAttackEvent.resource3)).ToMetric(), icon: "icon_res_dm1"));
                }
            }
        }

        /// <summary>
        /// Refreshes only the elapsed-time text and needs a non-null usrAttackEvent.
        /// </summary>
        public void Update()
        {
            time = Helpers.TimeElapse(TimeService.TimeElapsed(usrAttackEvent.attackTime));
        }
    }
}
