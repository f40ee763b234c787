/*
 * Backs the popup where the player fills three part slots and forges one piece of equipment from
 * them. Choose stores a part id in a three-entry selection, then UpdateAttributes rebuilds
 * everything derived from it: summed attribute ranges, total weight against the account's weight
 * limit, and the money and resource costs. The constructor hands the account's values, money and
 * resources to Bind, each paired with the update method that recomputes what depends on it. Forge
 * checks, in order, that all slots are filled, storage has room, weight is within the limit and
 * balances cover the cost. Only then does it pass the selection to ItemService, and the panel
 * closes when the callback reports success.
 */
using System.Collections.Generic;
using UnityEngine;

using System.Linq;
using Model;
using View;
using Model.Game;
using Service;
using System;
using Model.Item;
using Humanizer;

namespace ViewModel
{
    [ViewModel(typeof(PanelForgeEquipmentView))]
    public class PanelForgeEquipmentVM : MainTopPopupVM
    {
        /// <summary>
        /// Bundle payload for Create and the constructor; higlight only seeds the highlight
        /// property in UpdateContent.
        /// </summary>
        public class Parameters
        {
            public bool higlight;
        }

        /// <summary>
        /// Rows shown in the attribute list; UpdateAttributes clears and refills this same list
        /// instance and then raises the change notification itself, because the setter is never
        /// called.
        /// </summary>
        private List<ValRowVM.Parameters> _valRows = new List<ValRowVM.Parameters>();
        /// <summary>
        /// Three slot buttons created in the constructor. Their positions match the indices of
        /// _selectedCfgModifiers, and Choose relies on that when it writes the chosen id back.
        /// </summary>
        private List<BtnCfgModifierVM.Parameters> _btnCfgModifiers = new List<BtnCfgModifierVM.Parameters>();

        private string _icon = string.Empty;
        private string _name = "???";
        private string _weight = string.Empty;
        private bool _canForge = false;

        private int _iMoney = 0;
        private int _iRes1 = 0;
        private int _iRes2 = 0;
        private int _iRes3 = 0;
        private bool _displayMoneyBtn;
        private bool _displayRes1Btn;
        private bool _displayRes2Btn;
        private bool _displayRes3Btn;

        private string _money = "money";
        private string _res1 = "res1";
        private string _res2 = "res2";
        private string _res3 = "res3";

        private bool _highlight;
        private bool _highlightSlot1;
        private bool _highlightSlot2;
        private bool _highlightSlot3;

        /// <summary>
        /// Chosen part ids, one per slot. A null or empty entry means the slot is still empty; slot
        /// 0 also decides the name, the icon and the attribute family in CheckEquipmentType.
        /// </summary>
        private string[] _selectedCfgModifiers = new string[3];

        private string _maxModifierCount = string.Empty;

        /// <summary>
        /// Weight allowed by the account (set in UpdateWeight) and summed weight of the selected
        /// parts (set in UpdateAttributes); both feed the weight row and the check in Forge.
        /// </summary>
        private int iWeightLimit;
        private int iWeightToForge;
        /// <summary>
        /// Account read once in the constructor; every update method except Forge reads limits and
        /// balances through this reference.
        /// </summary>
        private UsrGameAccount acc;
        /// <summary>
        /// Consumable popup opened by the most recent Add* call, kept so Dispose can close it along
        /// with this panel.
        /// </summary>
        private BaseVM popupVm;

        /// <summary>
        /// 配置值列表
        /// </summary>
        public List<ValRowVM.Parameters> valRows
        {
            get { return _valRows; }
            set { SetProperty(ref _valRows, value, () => valRows); }
        }

        /// <summary>
        /// 可配置属性列表
        /// </summary>
        public List<BtnCfgModifierVM.Parameters> btnCfgModifiers
        {
            get { return _btnCfgModifiers; }
            set { SetProperty(ref _btnCfgModifiers, value, () => btnCfgModifiers); }
        }

        /// <summary>
        /// 图标
        /// </summary>
        public string icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value, () => icon); }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, () => name); }
        }

        /// <summary>
        /// 重量
        /// </summary>
        public string weight
        {
            get { return _weight; }
            set { SetProperty(ref _weight, value, () => weight); }
        }

        /// <summary>
        /// 是否可锻造
        /// </summary>
        public bool canForge
        {
            get { return _canForge; }
            set { SetProperty(ref _canForge, value, () => canForge); }
        }

        public int iMoney
        {
            get { return _iMoney; }
            set { SetProperty(ref _iMoney, value, () => iMoney); }
        }

        public int iRes1
        {
            get { return _iRes1; }
            set { SetProperty(ref _iRes1, value, () => iRes1); }
        }

        public int iRes2
        {
            get { return _iRes2; }
            set { SetProperty(ref _iRes2, value, () => iRes2); }
        }

        public int iRes3
        {
            get { return _iRes3; }
            set { SetProperty(ref _iRes3, value, () => iRes3); }
        }

        public bool displayMoneyBtn
        {
            get { return _displayMoneyBtn; }
            set { SetProperty(ref _displayMoneyBtn, value, () => displayMoneyBtn); }
        }

        public bool displayRes1Btn
        {
            get { return _displayRes1Btn; }
            set { SetProperty(ref _displayRes1Btn, value, () => displayRes1Btn); }
        }

        public bool displayRes2Btn
        {
            get { return _displayRes2Btn; }
            set { SetProperty(ref _displayRes2Btn, value, () => displayRes2Btn); }
        }

        public bool displayRes3Btn
        {
            get { return _displayRes3Btn; }
            set { SetProperty(ref _displayRes3Btn, value, () => displayRes3Btn); }
        }

        /// <summary>
        /// 金钱
        /// </summary>
        public string money
        {
            get { return _money; }
            set { SetProperty(ref _money, value, () => money); }
        }

        public string res1
        {
            get { return _res1; }
            set { SetProperty(ref _res1, value, () => res1); }
        }

        public string res2
        {
            get { return _res2; }
            set { SetProperty(ref _res2, value, () => res2); }
        }

        public string res3
        {
            get { return _res3; }
            set { SetProperty(ref _res3, value, () => res3); }
        }

        /// <summary>
        /// 高亮显示
        /// </summary>
        public bool highlight
        {
            get { return _highlight; }
            set { SetProperty(ref _highlight, value, () => highlight); }
        }

        /// <summary>
        /// 高亮显示槽位1
        /// </summary>
        public bool highlightSlot1
        {
            get { return _highlightSlot1; }
            set { SetProperty(ref _highlightSlot1, value, () => highlightSlot1); }
        }

        /// <summary>
        /// 高亮显示槽位2
        /// </summary>
        public bool highlightSlot2
        {
            get { return _highlightSlot2; }
            set { SetProperty(ref _highlightSlot2, value, () => highlightSlot2); }
        }

        /// <summary>
        /// 高亮显示槽位3
        /// </summary>
        public bool highlightSlot3
        {
            get { return _highlightSlot3; }
            set { SetProperty(ref _highlightSlot3, value, () => highlightSlot3); }
        }

        /// <summary>
        /// 当前选择的配置
        /// </summary>
        public string[] selectedCfgModifiers
        {
            get { return _selectedCfgModifiers; }
            set { SetProperty(ref _selectedCfgModifiers, value, () => selectedCfgModifiers); }
        }

        /// <summary>
        /// 最大值
        /// </summary>
        public string maxModifierCount
        {
            get { return _maxModifierCount; }
            set { SetProperty(ref _maxModifierCount, value, () => maxModifierCount); }
        }

        void UpdateMaxEquipmentCount()
        {
            // Shows the number of owned parts against the ModifierCount limit, e.g. 12 owned with
            // a limit of 20 gives "label : 12/20" inside a color tag.
            maxModifierCount = string.Format("{0} : [00ff00]{1}/{2}[-]"
                                             , Language.Get("AttributeName197")
                                             , acc.modifierDict.Count
                                             , acc.vals.GetValueOrDefault(VarType.ModifierCount));
        }

        /// <summary>
        /// The bundle is read first because the slot-1 highlight below depends on the highlight
        /// flag it carries.
        /// </summary>
        public PanelForgeEquipmentVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            if (highlight)
                highlightSlot1 = true;


            // One button per slot: slot 0 holds the type None and slots 1 and 2 the type Support.
            // The count of three matches the length of _selectedCfgModifiers.
            btnCfgModifiers.Add(new BtnCfgModifierVM.Parameters()
            {
                cfgModifierId = string.Empty
                ,
                modifierType = ModifierType.None
                ,
                slotIndex = 0
            });
            btnCfgModifiers.Add(new BtnCfgModifierVM.Parameters()
            {
                cfgModifierId = string.Empty
                ,
                modifierType = ModifierType.Support
                ,
                slotIndex = 1
            });
            btnCfgModifiers.Add(new BtnCfgModifierVM.Parameters()
            {
                cfgModifierId = string.Empty
                ,
                modifierType = ModifierType.Support
                ,
                slotIndex = 2
            });

            // acc must be set before the calls below, since each of them reads it.
            acc = GameAccountService.GetUsrGameAccount();
            Bind(acc, g => g.vals, UpdateWeight);
            Bind(acc, g => g.money, UpdateMoney);
            Bind(acc, g => g.resource1, UpdateResource1);
            Bind(acc, g => g.resource2, UpdateResource2);
            Bind(acc, g => g.resource3, UpdateResource3);
            Bind(acc, g => g.vals, UpdateMaxEquipmentCount);

            // UpdateAttributes runs here while iWeightLimit is still 0, and UpdateWeight then runs
            // it again with the real limit, so the weight row ends up correct.
            UpdateMaxEquipmentCount();
            UpdateAttributes();
            UpdateWeight();
        }

        /// <summary>
        /// Closes any consumable popup this panel opened before the base class tears down its own
        /// state.
        /// </summary>
        public override void Dispose()
        {
            if (popupVm != null)
            {
                popupVm.Close();
                popupVm = null;
            }
            base.Dispose();
        }

        /// <summary>
        /// 更新重量
        /// </summary>
        void UpdateWeight()
        {
            // Fetches the limit as a double and truncates it to an int. UpdateAttributes is called
            // again because the weight row shows this limit and must be redrawn.
            iWeightLimit = (int)acc.vals.GetValueOrDefault(VarType.ModifierWeight);
            weight = string.Format(Language.Get("You can forge equipment of weight {0} or below only."), iWeightLimit);
            UpdateAttributes();
        }
        /// <summary>
        /// 选择配置
        /// @slotIndex 锻造槽位置 0:必选 1/2:可选
        /// @cfgModifierId 选中的CfgModifier
        /// </summary>
        public void Choose(string cfgModifierId, int slotIndex)
        {

            // Indices at or beyond the three slots change no selection, but the canForge
            // recalculation at the end still runs.
            if (slotIndex < selectedCfgModifiers.Length)
            {
                selectedCfgModifiers[slotIndex] = cfgModifierId;

                CfgModifier m = RepositoryDao<CfgModifier>.Get(cfgModifierId);

                // Only the first slot names the item and supplies its icon; the other two slots
                // only add attributes and cost.
                if (slotIndex == 0)
                {
                    name = m.desc;
                    icon = m.icon;
                }

                // The button parameter is changed in place inside the list, which does not trigger
                // the setter, so the list change is announced explicitly.
                if (btnCfgModifiers.Count > slotIndex)
                {
                    btnCfgModifiers[slotIndex].cfgModifierId = cfgModifierId;
                    OnPropertyChanged(() => btnCfgModifiers);
                }

                UpdateAttributes();

                // In highlight mode the glow moves to the first slot that is still empty. For
                // example, if slot 0 is filled and slot 1 is empty, only highlightSlot2 is set;
                // when all three slots are filled, no slot glows.
                if (highlight)
                {
                    if (btnCfgModifiers[0].cfgModifierId == null || btnCfgModifiers[0].cfgModifierId == string.Empty)
                    {
                        highlightSlot1 = true;
                        highlightSlot2 = false;
                        highlightSlot3 = false;
                    }
                    else if (btnCfgModifiers[1].cfgModifierId == null || btnCfgModifiers[1].cfgModifierId == string.Empty)
                    {
                        highlightSlot1 = false;
                        highlightSlot2 = true;
                        highlightSlot3 = false;
                    }
                    else if (btnCfgModifiers[2].cfgModifierId == null || btnCfgModifiers[2].cfgModifierId == string.Empty)
                    {
                        highlightSlot1 = false;
                        highlightSlot2 = false;
                        highlightSlot3 = true;
                    }
                    else
                    {
                        highlightSlot1 = false;
                        highlightSlot2 = false;
                        highlightSlot3 = false;
                    }
                }
            }

            // Forging is allowed only when every entry of the selection is non-null and non-empty.
            // The backing field is written directly and the notification is raised explicitly, so
            // listeners are told even when the value did not change.
            _canForge = true;
            foreach (string s in selectedCfgModifiers)
            {
                if (s == null || s == string.Empty)
                    _canForge = false;
            }
            OnPropertyChanged(() => canForge);
        }


        // 根据第一个部件，区分类型，这样在属性列表里面就不显示其他类型的了
        bool isTank;
        bool isSpeeder;
        bool isRanger;
        /// <summary>
        /// Decides the attribute family from the first slot's part only. It scans that part's
        /// valsFrom in enumeration order and stops at the first key that belongs to one of the
        /// three families; if no key matches, all three flags stay false.
        /// </summary>
        void CheckEquipmentType()
        {
            isTank = false;
            isSpeeder = false;
            isRanger = false;

            // An empty string passes this check, so the lookup result is also checked for null
            // before it is used.
            if (selectedCfgModifiers[0] != null)
            {
                CfgModifier m = RepositoryDao<CfgModifier>.Get(selectedCfgModifiers[0]);
                if (m != null)
                {
                    foreach (KeyValuePair<VarType, double> v in m.valsFrom)
                    {
                        if (v.Key == VarType.BsCvAtk || v.Key == VarType.BsCvAtkMult ||
                                v.Key == VarType.BsCvDf || v.Key == VarType.BsCvDfMult ||
                                v.Key == VarType.BsCvHp || v.Key == VarType.BsCvHpMult)
                        {
                            isTank = true;
                            return;
                        }
                        if (v.Key == VarType.BsDsAtk || v.Key == VarType.BsDsAtkMult ||
                                v.Key == VarType.BsDsDf || v.Key == VarType.BsDsDfMult ||
                                v.Key == VarType.BsDsHp || v.Key == VarType.BsDsHpMult)
                        {
                            isSpeeder = true;
                            return;
                        }
                        if (v.Key == VarType.BsFgAtk || v.Key == VarType.BsFgAtkMult ||
                                v.Key == VarType.BsFgDf || v.Key == VarType.BsFgDfMult ||
                                v.Key == VarType.BsFgHp || v.Key == VarType.BsFgHpMult)
                        {
                            isRanger = true;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a generic attack, defense or HP type (base or multiplier) to the matching
        /// family-specific type for the current flags. For example, when isTank is set, BsAtk
        /// becomes BsCvAtk, so generic and tank-specific values land in the same row. Any other
        /// type, or no family set, returns the input unchanged.
        /// </summary>
        VarType ConvertType(VarType t)
        {
            if (isTank)
            {
                switch (t)
                {
                    case VarType.BsAtk: return VarType.BsCvAtk;
                    case VarType.BsAtkMult: return VarType.BsCvAtkMult;
                    case VarType.BsDf: return VarType.BsCvDf;
                    case VarType.BsDfMult: return VarType.BsCvDfMult;
                    case VarType.BsHp: return VarType.BsCvHp;
                    case VarType.BsHpMult: return VarType.BsCvHpMult;
                }
            }
            else if (isSpeeder)
            {
                switch (t)
                {
                    case VarType.BsAtk: return VarType.BsDsAtk;
                    case VarType.BsAtkMult: return VarType.BsDsAtkMult;
                    case VarType.BsDf: return VarType.BsDsDf;
                    case VarType.BsDfMult: return VarType.BsDsDfMult;
                    case VarType.BsHp: return VarType.BsDsHp;
                    case VarType.BsHpMult: return VarType.BsDsHpMult;
                }
            }
            else if (isRanger)
            {
                switch (t)
                {
                    case VarType.BsAtk: return VarType.BsFgAtk;
                    case VarType.BsAtkMult: return VarType.BsFgAtkMult;
                    case VarType.BsDf: return VarType.BsFgDf;
                    case VarType.BsDfMult: return VarType.BsFgDfMult;
                    case VarType.BsHp: return VarType.BsFgHp;
                    case VarType.BsHpMult: return VarType.BsFgHpMult;
                }
            }
            return t;
        }

        /// <summary>
        /// 更新配置属性列表
        /// </summary>
        void UpdateAttributes()
        {
            // Recomputes all derived values from scratch each call, so totals never carry over
            // from a previous selection.
            _valRows.Clear();

            Dictionary<VarType, double> dict = new Dictionary<VarType, double>();
            Dictionary<VarType, double> dict2 = new Dictionary<VarType, double>();
            iWeightToForge = 0;

            iMoney = 0;
            iRes1 = 0;
            iRes2 = 0;
            iRes3 = 0;

            // Must run before the summing loop, because ConvertType reads the flags it sets.
            CheckEquipmentType();

            foreach (string s in selectedCfgModifiers)
            {
                // Only null slots are skipped here; the repository lookup below is still made for
                // empty strings.
                if (s == null)
                    continue;

                CfgModifier m = RepositoryDao<CfgModifier>.Get(s);
                if (m != null)
                {
                    // The lower bounds (valsFrom) and upper bounds (valsTo) are summed per
                    // converted type across all parts. For example, two parts with BsAtk 10 and 5
                    // give dict[BsAtk] = 15.
                    foreach (KeyValuePair<VarType, double> v in m.valsFrom)
                    {
                        VarType key = ConvertType(v.Key);
                        if (dict.ContainsKey(key))
                        {
                            dict[key] += v.Value;
                        }
                        else
                        {
                            dict[key] = v.Value;
                        }
                    }
                    foreach (KeyValuePair<VarType, double> v in m.valsTo)
                    {
                        VarType key = ConvertType(v.Key);
                        if (dict2.ContainsKey(key))
                        {
                            dict2[key] += v.Value;
                        }
                        else
                        {
                            dict2[key] = v.Value;
                        }
                    }
                    // Weight and costs are totaled across the selected parts; the (int) cast
                    // truncates each part's cost toward zero before it is added.
                    iWeightToForge += m.weight;

                    iMoney += (int)m.money;
                    iRes1 += (int)m.resource1;
                    iRes2 += (int)m.resource2;
                    iRes3 += (int)m.resource3;
                }
            }

            // Humanizer's ToMetric gives the short text shown on the cost labels, e.g. 1500
            // becomes "1.5k".
            money = iMoney.ToMetric();
            res1 = iRes1.ToMetric();
            res2 = iRes2.ToMetric();
            res3 = iRes3.ToMetric();

            // The costs just changed, so each shortage button is recalculated against the current
            // balances.
            UpdateMoney();
            UpdateResource1();
            UpdateResource2();
            UpdateResource3();

            string w;
            // The total is tagged in a different color when it exceeds the limit, e.g. 12 against
            // a limit of 10; a total equal to the limit is formatted as within limit.
            if (iWeightToForge > iWeightLimit)
                w = string.Format("[ff0000]{0}[-][00ff00]/{1}[-]", iWeightToForge, iWeightLimit);
            else
                w = string.Format("[00ff00]{0}/{1}[-]", iWeightToForge, iWeightLimit);
            _valRows.Add(new ValRowVM.Parameters()
            {
                icon = FarmService.GetAttributeIcon(VarType.ModifierWeight), title = FarmService.GetAttributeName(VarType.ModifierWeight), val = w
            });

            // One row per type that appears in valsFrom. A type that appears only in valsTo gets
            // no row, and a missing upper value falls back to the dictionary default.
            foreach (KeyValuePair<VarType, double> k in dict)
            {
                _valRows.Add(new ValRowVM.Parameters()
                {
                    icon = FarmService.GetAttributeIcon(k.Key)
                    ,
                    title = FarmService.GetAttributeName(k.Key)
                    ,
                    val = FarmService.FormatAttributeRange(k.Value, dict2.GetValueOrDefault(k.Key))
                });
            }

            OnPropertyChanged(() => valRows);
        }


        /// <summary>
        /// The buy button for money shows only when the balance is below the current cost, e.g. 800
        /// held against a cost of 1000. The three resource methods below apply the same rule.
        /// </summary>
        void UpdateMoney()
        {
            displayMoneyBtn = acc.money < iMoney;
        }

        void UpdateResource1()
        {
            displayRes1Btn = acc.resource1 < iRes1;
        }

        void UpdateResource2()
        {
            displayRes2Btn = acc.resource2 < iRes2;
        }

        void UpdateResource3()
        {
            displayRes3Btn = acc.resource3 < iRes3;
        }

        /// <summary>
        /// 锻造
        /// </summary>
        public void Forge()
        {
            // Reads the account again into a local variable that hides the field; the checks below
            // use this local copy.
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            // Checks are ordered so that only the first failing condition is reported. Storage
            // counts as full when the ModifierCount limit is at or below the number owned, e.g. 20
            // owned with a limit of 20 blocks forging.
            if (!canForge)
            {
                MessageVM.CreateMessage("Notice", "You need three parts forge a battleship equipment.", "OK", null, false, string.Empty, null, false);
            }
            else if (acc.vals.GetValueOrDefault(VarType.ModifierCount) <= acc.modifierDict.Count)
            {
                MessageVM.CreateMessage("Notice", Language.Get("Your Battleship Equipment Store is full."), "OK", null, false, string.Empty, null, false);
            }
            else if (iWeightLimit < iWeightToForge)
            {
                MessageVM.CreateMessage("Notice", string.Format(Language.Get("You can forge equipment of weight {0} or below only."), iWeightLimit), "OK", null, false);
            }
            else if (acc.money < iMoney || acc.resource1 < iRes1 || acc.resource2 < iRes2 || acc.resource3 < iRes3)
            {
                MessageVM.CreateMessage("Info", "You don't have enough resources.", "OK", null, false, string.Empty, null, false);
            }
            else
            {
                // The selection array is handed over as-is; the result arrives asynchronously in
                // ForgeCallback.
                ItemService.ForgeModifier(selectedCfgModifiers, ForgeCallback);
            }
        }

        /// <summary>
        /// On failure, shows the message stored in ItemService.status. On success, closes this
        /// panel and leaves the account bindings to report the new balances.
        /// </summary>
        void ForgeCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", ItemService.status, "OK", null, false, string.Empty, null, false);
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Wraps the highlight flag in a bundle; the constructor reads it back with
        /// Read&lt;Parameters&gt;.
        /// </summary>
        public static PanelForgeEquipmentVM Create(bool highlight)
        {
            VMBundle vmBundle = new VMBundle();
            Parameters parameter = new Parameters()
            {
                higlight = highlight
            };
            vmBundle.Write(parameter);
            return CreateViewModel<PanelForgeEquipmentVM>(vmBundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            highlight = parameters.higlight;
        }

        /// <summary>
        /// Opens the consumable panel for money and stores it in popupVm, replacing any earlier
        /// reference. AddRes1 to AddRes3 follow the same pattern for each resource type.
        /// </summary>
        public void AddMoney()
        {
            VMBundle vmBundle = new VMBundle();
            PanelUseConsumableVM.Parameters parameter = new PanelUseConsumableVM.Parameters()
            {
                thingType = ThingType.Money
            };
            vmBundle.Write(parameter);

            popupVm = BaseVM.CreateViewModel<PanelUseConsumableVM>(vmBundle);
        }

        public void AddRes1()
        {
            VMBundle vmBundle = new VMBundle();
            PanelUseConsumableVM.Parameters parameter = new PanelUseConsumableVM.Parameters()
            {
                thingType = ThingType.Resource1
            };
            vmBundle.Write(parameter);

            popupVm = BaseVM.CreateViewModel<PanelUseConsumableVM>(vmBundle);
        }

        public void AddRes2()
        {
            VMBundle vmBundle = new VMBundle();
            PanelUseConsumableVM.Parameters parameter = new PanelUseConsumableVM.Parameters()
            {
                thingType = ThingType.Resource2
            };
            vmBundle.Write(parameter);

            popupVm = BaseVM.CreateViewModel<PanelUseConsumableVM>(vmBundle);
        }

        public void AddRes3()
        {
            VMBundle vmBundle = new VMBundle();
            PanelUseConsumableVM.Parameters parameter = new PanelUseConsumableVM.Parameters()
            {
                thingType = ThingType.Resource3
            };
            vmBundle.Write(parameter);

            popupVm = BaseVM.CreateViewModel<PanelUseConsumableVM>(vmBundle);
        }
    }
}
