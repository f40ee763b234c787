/*
 * Builds the headquarters crew panel: one button per crew slot, plus two text columns listing each
 * assigned crew member's headquarters stats. The constructor derives the slots from the
 * headquarters level table. Each level that raises the head count opens the next equipment slot,
 * and one extra slot is appended whose lock depends on the account owning a head-count item. Later
 * changes arrive through bindings: equipment assignments rebuild the stat text through UpdateData,
 * and building status changes rerun UpdateUnlocked, which walks the same level table in the same
 * order to match buttons to levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Model;
using Model.Farm;
using Model.Game;
using Model.Item;
using View;

namespace ViewModel
{
    /// <summary>
    /// 指挥中心界面相关VM
    /// </summary>
    [ViewModelAttribute(typeof(PanelHqView))]
    public class PanelHqVM : MainTopPopupVM
    {
        private string _crewStatValues = string.Empty;

        private string _crewStatNames = string.Empty;

        /// <summary>
        /// Buttons are kept in slot order: index i holds EquipmentSlot i+1, and both UpdateData and
        /// UpdateUnlocked rely on this.
        /// </summary>
        private List<BtnHqCrewVM> _btnHpCrewVms = new List<BtnHqCrewVM>();

        private UsrBuilding _usrBuilding;

        public PanelHqVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                // Runs first so that usrBuilding is set before the lock checks below read it.
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            var acc = Service.GameAccountService.GetUsrGameAccount();
            var hqLevels = Service.FarmService.GetHqLevels();

            // Holds the last level that opened a slot. A level opens a new slot only when its head
            // count is above this one's, or above zero for the first slot. For example, counts 0,
            // 1, 1, 2 on levels 1 to 4 give slot 1 at level 2 and slot 2 at level 4.
            CfgThingLevel lastHind = null;
            var iter = 0;
            for (var i = 0; i < hqLevels.Length; i++)
            {
                var hqLevel = hqLevels[i];
                if ((lastHind == null && hqLevel.vals[VarType.HqHeadCount] > 0) ||
                    (lastHind != null && lastHind.vals[VarType.HqHeadCount] < hqLevel.vals[VarType.HqHeadCount]))
                {
                    iter++;
                    // Slots are numbered from 1, in the order their levels appear in the table.
                    var equipmentSlot = (EquipmentSlot)iter;
                    var equipmentId = acc.equipIdDict.ContainsKey(equipmentSlot) ? acc.equipIdDict[equipmentSlot] : string.Empty;
                    // A slot with no entry in equipIdDict gets a null equipment and shows as
                    // empty.
                    var equipment = equipmentId == string.Empty ? null : acc.equipmentDict[equipmentId];
                    var text = string.Empty;
                    var unlocked = true;
                    // A slot is locked when there is no building or the building's level is below
                    // the level that opens it; the text then names that level.
                    if (usrBuilding == null || usrBuilding.level < hqLevel.level)
                    {
                        text = string.Format(Language.Get("Unlock at Bridge Lv{0}"), hqLevel.level);
                        unlocked = false;
                    }

                    btnHpCrewVms.Add(BtnHqCrewVM.Create(equipment, text, unlocked, equipmentSlot));
                    lastHind = hqLevel;
                }
            }

            // 检测有没开放的船员栏位
            var slot = (EquipmentSlot)(iter + 1);
            // Looks up equipment for the extra slot, numbered one past the level-based slots.
            var id = acc.equipIdDict.ContainsKey(slot) ? acc.equipIdDict[slot] : string.Empty;
            var ce = id == string.Empty ? null : acc.equipmentDict[id];
            var ct = string.Empty;
            var cunlocked = true;
            // On a dictionary, FirstOrDefault yields a default pair whose Value is null when
            // nothing matches, so this tests whether the account owns any item of type
            // HeadQuarterHeadCount.
            if (acc.thingDict.FirstOrDefault(e => e.Value.thingType == ThingType.HeadQuarterHeadCount).Value == null)
            {
                ct = Language.Get("Unlock in Lab");
                cunlocked = false;
            }

            btnHpCrewVms.Add(BtnHqCrewVM.Create(ce, ct, cunlocked, slot));

            // The bindings are made after all buttons exist, because both handlers iterate
            // btnHpCrewVms.
            Bind(acc, a => a.equipIdDict, UpdateData);

            UpdateData();

            Bind(usrBuilding, e => e.status, UpdateUnlocked);
        }

        public string crewStatValues
        {
            set { SetProperty(ref _crewStatValues, value, () => crewStatValues); }
            get { return _crewStatValues; }
        }

        public string crewStatNames
        {
            set { SetProperty(ref _crewStatNames, value, () => crewStatNames); }
            get { return _crewStatNames; }
        }

        public List<BtnHqCrewVM> btnHpCrewVms
        {
            set { SetProperty(ref _btnHpCrewVms, value, () => btnHpCrewVms); }
            get { return _btnHpCrewVms; }
        }

        public UsrBuilding usrBuilding
        {
            set { SetProperty(ref _usrBuilding, value, ()=> usrBuilding); }
            get { return _usrBuilding; }
        }

        /// <summary>
        /// Recomputes the lock state of the level-based buttons. iter is one cursor shared across
        /// all buttons, so each button consumes the next qualifying level, matching the
        /// constructor's assignment. The extra slot has no qualifying level left, so the while loop
        /// runs out and leaves that button unchanged.
        /// </summary>
        private void UpdateUnlocked()
        {
            var hqLevels = Service.FarmService.GetHqLevels();

            CfgThingLevel lastHind = null;
            int iter = 0;

            for (var i = 0; i < btnHpCrewVms.Count; i++)
            {
                while (iter < hqLevels.Length)
                {
                    var hqLevel = hqLevels[iter];
                    iter++;
                    if ((lastHind == null && hqLevel.vals[VarType.HqHeadCount] > 0) ||
                        (lastHind != null && lastHind.vals[VarType.HqHeadCount] < hqLevel.vals[VarType.HqHeadCount]))
                    {
                        var unlocked = true;
                        if (usrBuilding == null || usrBuilding.level < hqLevel.level)
                        {
                            unlocked = false;
                        }

                        // Only changed buttons are written, so unchanged buttons raise no updates;
                        // unlocking a button clears its text.
                        if (btnHpCrewVms[i].unlocked != unlocked)
                        {
                            btnHpCrewVms[i].unlocked = unlocked;
                            btnHpCrewVms[i].text = unlocked
                                ? string.Empty
                                : string.Format(Language.Get("Unlock at Bridge Lv{0}"), hqLevel.level);
                        }

                        lastHind = hqLevel;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds two parallel newline-separated columns, one line per entry, so names and values
        /// stay aligned. Each slot contributes a character name line (blank in the values column),
        /// then one line per headquarters attribute, then a blank separator line. Empty slots add
        /// no lines.
        /// </summary>
        private void UpdateData()
        {
            var names = string.Empty;
            var values = string.Empty;
            for (var i = 0; i < btnHpCrewVms.Count; i++)
            {
                var slot = (EquipmentSlot)(i + 1);
                var acc = Service.GameAccountService.GetUsrGameAccount();
                var id = acc.equipIdDict.ContainsKey(slot) ? acc.equipIdDict[slot] : string.Empty;
                if (id != string.Empty)
                {
                    var equip = acc.equipmentDict[id];
                    names += equip.character.name + "\n";
                    values += "\n";
                    // The stat row is taken from the equipment config at star minus one.
                    var level = equip.cfgEquipment.Level(equip.star - 1);
                    foreach (var kvp in level.vals)
                    {
                        // The attribute's VarType name is parsed as an IsForHq member. Enum.Parse
                        // throws if that name is not defined, so every VarType in the level needs
                        // an IsForHq value with the same name. Attributes that map to No are
                        // skipped.
                        var h = (IsForHq) Enum.Parse(typeof(IsForHq), kvp.Key.ToString());
                        if (h == IsForHq.No)
                        {
                            continue;
                        }

                        names += string.Format("{0}\n", Service.FarmService.GetAttributeName(kvp.Key));
                        values += string.Format("{0}\n", Service.FarmService.FormatAttribute(true, false, kvp.Key, level));
                    }

                    names += "\n";
                    values += "\n";
                }
            }

            // Assigned once at the end, so each property raises one change rather than one per
            // slot.
            crewStatNames = names;
            crewStatValues = values;
        }

        /// <summary>
        /// Wraps the building in Parameters inside a bundle and passes it to CreateViewModel; the
        /// constructor reads such a bundle through UpdateContent.
        /// </summary>
        public static PanelHqVM Create(UsrBuilding usrBuilding)
        {
            var vmBundle = new VMBundle();
            var parameters = new Parameters();
            parameters.usrBuilding = usrBuilding;
            vmBundle.Write(parameters);

            return CreateViewModel<PanelHqVM>(vmBundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            usrBuilding = parameters.usrBuilding;
        }

        public class Parameters
        {
            public UsrBuilding usrBuilding;
        }
    }
}
