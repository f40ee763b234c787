/*
 * Shows one item icon, deriving the icon, star, level and stack texts from a config thing, an
 * optional owned instance and override values in Parameters. When a required count is given, the
 * stack shows owned versus required. For config items, it stays bound to the account's
 * consumableDict so the stack updates as stock changes. ThingIcon invokes the stored command, if
 * any. New constructs directly and Create goes through CreateViewModel, and neither of them sets
 * the level or star overrides.
 */
using System.Collections.Generic;
using UnityEngine;
using ViewModel;
using Service;
using Model.Item;
using Model.Game;

namespace ViewModel
{
    [ViewModel(typeof(View.ThingIconView))]
    public class ThingIconVM : BaseVM
    {
        public string level
        {
            get { return _level; }
            set
            {
                SetProperty(ref _level, value, () => level);
            }
        }
        public string icon
        {
            get { return _icon; }
            set
            {
                SetProperty(ref _icon, value, () => icon);
            }
        }
        public string iconText
        {
            get { return _iconText; }
            set
            {
                SetProperty(ref _iconText, value, () => iconText);
            }
        }
        public string stack
        {
            get { return _stack; }
            set
            {
                SetProperty(ref _stack, value, () => stack);
            }
        }
        public string star
        {
            get { return _star; }
            set
            {
                SetProperty(ref _star, value, () => star);
            }
        }
        public bool hasStar
        {
            get { return _hasStar; }
            set
            {
                SetProperty(ref _hasStar, value, () => hasStar);
            }
        }

        public CfgThing cfgThing
        {
            get { return _cfgThing; }
            set
            {
                SetProperty(ref _cfgThing, value, () => cfgThing);
            }
        }
        public UsrThing usrThing
        {
            get { return _usrThing; }
            set
            {
                SetProperty(ref _usrThing, value, () => usrThing);
            }
        }
        public EventDelegate.Callback command
        {
            get { return _command; }
            set
            {
                SetProperty(ref _command, value, () => command);
            }
        }
        public int reqCount
        {
            get { return _reqCount; }
            set
            {
                SetProperty(ref _reqCount, value, () => reqCount);
            }
        }

        public ThingIconVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        /// <summary>
        /// Does nothing when no command was supplied.
        /// </summary>
        public void ThingIcon()
        {
            if (command != null)
            {
                command();
            }
        }

        public class Parameters
        {
            public CfgThing cfgThing;
            public UsrThing usrThing;
            public string icon;
            public string stackOverride;
            /// <summary>
            /// An empty value means no level override.
            /// </summary>
            public string levelOverride = string.Empty;
            /// <summary>
            /// A negative value means no override; 0 or more selects the star key directly.
            /// </summary>
            public int starOveride = -1;
            public EventDelegate.Callback command;
            public int reqCount;
        }

        public void UpdateContent(Parameters parameters)
        {
            // A null Parameters leaves every property as it was.
            if (parameters != null)
            {
                // Bindings from any earlier call are cleared before a new consumableDict binding
                // may be added.
                ClearBindings();

                cfgThing = parameters.cfgThing;

                usrThing = parameters.usrThing;       
                stack = parameters.stackOverride;         
                command = parameters.command;  
                reqCount = parameters.reqCount;  
                acc = GameAccountService.GetUsrGameAccount();
                                              
                if (cfgThing != null)
                {
                    icon = cfgThing.icon;   
                    iconText = cfgThing.iconText;                

                    // With a stackOverride of "1" and a non-empty iconText, the iconText is shown
                    // instead of the number.
                    if(stack == "1" && iconText != string.Empty)
                    {
                        stack = iconText;
                    }                    

                    CfgEquipment equip = cfgThing as CfgEquipment;
                    UsrEquipment uequip = usrThing as UsrEquipment;

                    // Only equipment with a positive configured star counts as starred, and
                    // hasStar decides below whether a level is shown.
                    hasStar = equip != null ? equip.star > 0 : false;

                    // Star key priority is the explicit override, then the owned equipment's star,
                    // then the config's; for example, an override of 2 gives "v8_battle_star2".
                    // The key is set for all equipment, even unstarred.
                    if (equip != null)
                    {
                        if(parameters.starOveride >= 0)
                        {
                            star = "v8_battle_star" + parameters.starOveride;
                        }
                        else if (uequip != null)
                        {
                            star = "v8_battle_star" + uequip.star;
                        }
                        else
                        {
                            star = "v8_battle_star" + equip.star;
                        }
                    }

                    if (hasStar)
                    {
                        // If there is neither a level override nor a usrThing, level keeps its
                        // previous value.
                        if(parameters.levelOverride != string.Empty)
                        {
                            level = parameters.levelOverride;
                        }
                        else if(usrThing != null)
                        {
                            level = usrThing.level.ToString();
                        }                        
                    }
                    else
                    {
                        level = string.Empty;
                    }

                    // The binding keeps the count current as consumables change, and UpdateStack
                    // also runs now for the initial text.
                    if (reqCount > 0)
                    {
                        Bind(acc, g => g.consumableDict, UpdateStack);
                        UpdateStack();
                    }
                }
                else
                {
                    // Without a config, the icon comes straight from Parameters and no binding is
                    // made, so the stack text is computed only once.
                    icon = parameters.icon;
                    hasStar = false;
                    level = string.Empty;

                    if (reqCount > 0)
                    {
                        // With no cfgThing, UpdateStack counts 0, so a reqCount of 3 shows a red
                        // "0/3".
                        UpdateStack();
                    }
                }                
            }
        }

        /// <summary>
        /// Compares the owned count with reqCount. Owning 2 of 5 gives "[ff0000]2[-]/5" with the
        /// count in red; owning 5 or more gives a plain "5/5" or "7/5".
        /// </summary>
        void UpdateStack()
        {
            int count = cfgThing != null ? acc.consumableDict.GetValueOrDefault(cfgThing.repoId, 0) : 0;
            if (reqCount > count)
            {
                stack = string.Format("{0}{1}[-]/{2}", "[ff0000]", count, reqCount);
            }
            else
            {
                stack = string.Format("{0}/{1}", count, reqCount);
            }
        }

        /// <summary>
        /// Builds the view model directly with the constructor. number becomes stackOverride, and
        /// the level and star overrides stay at their inactive defaults.
        /// </summary>
        public static ThingIconVM New(CfgThing kCfgThing = null, UsrThing kUsrThing = null, string number = "", string icon = "", EventDelegate.Callback kCommand = null, int kReqCount = 0)
        {
            VMBundle bundle = new VMBundle();
            Parameters parameters = new Parameters { cfgThing = kCfgThing, usrThing = kUsrThing,stackOverride = number,icon = icon, command = kCommand, reqCount = kReqCount};
            bundle.Write(parameters);
            return new ThingIconVM(bundle);
        }
        
        /// <summary>
        /// Uses the same payload as New but creates the view model through CreateViewModel.
        /// </summary>
        public static ThingIconVM Create(CfgThing kCfgThing, UsrThing kUsrThing, string kStackOverride = "", string kIcon = "", EventDelegate.Callback kCommand = null, int kReqCount = 0)
        {
            VMBundle bundle = new VMBundle();
            Parameters parameters = new Parameters { cfgThing = kCfgThing, usrThing = kUsrThing, stackOverride = kStackOverride, icon = kIcon, command = kCommand, reqCount = kReqCount };
            bundle.Write(parameters);
            return CreateViewModel<ThingIconVM>(bundle);
        }

        bool _hasStar;
        string _level = string.Empty;
        /// <summary>
        /// This placeholder is shown until a config or parameter icon is applied.
        /// </summary>
        string _icon = "icon";
        string _iconText = string.Empty;
        string _stack = string.Empty;
        string _star = string.Empty;
        CfgThing _cfgThing = null;
        UsrThing _usrThing = null;
        EventDelegate.Callback _command;
        int _reqCount;

        /// <summary>
        /// Fetched on each UpdateContent call; UpdateStack reads consumableDict from it when
        /// cfgThing is set.
        /// </summary>
        UsrGameAccount acc = null;
    }
}
