/*
 * Sends hero and ship-loadout changes to the server and formats class and attribute data for
 * display. Each request method first sets the shared status string on the lazily created singleton
 * to a label. It then packs its arguments into a string-to-string parameter dictionary and passes
 * it to Connector.Instance.RequestNeedToken along with a wrapper callback. When the server
 * answers, the wrapper appends "...OK." to the label on success or replaces it with the
 * connector's error text, then forwards the boolean to the caller. The other static helpers read
 * configuration repositories, the language table or the current ship and make no requests.
 */
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Item;
using Model.Character;
using System;

namespace Service
{
    /// <summary>
    /// Status is the only instance state; every method is static, and the request methods reach
    /// status through instance.
    /// </summary>
    public class CharacterService : BaseService
    {
        static CharacterService _instance;
        /// <summary>
        /// Created on first read and reused afterwards, so every request method writes to one
        /// shared status value.
        /// </summary>
        public static CharacterService instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CharacterService();
                }
                return _instance;
            }
        }

        string _status;
        /// <summary>
        /// Never returns null: the first read of an unset value stores and returns an empty string.
        /// Writes go through BaseService.SetProperty together with a selector for this property.
        /// </summary>
        public string status
        {
            get { return _status ?? (_status = string.Empty); }
            set { SetProperty(ref _status, value, () => status); }
        }

        /// <summary>
        /// Requests a new hero with the given icon and name; classType is always sent as "2",
        /// whatever the arguments are.
        /// </summary>
        public static void Create(
            string icon,
            string name,
            UsrShip uh,
            Action<bool> callback)
        {
            // Runs when the server answers: on success a status of "Create Hero" becomes "Create
            // Hero...OK.", and on failure it becomes Connector.Instance.error. A null callback is
            // allowed and is simply skipped.
            Action<bool> requestHeroCallback = (b) =>
            {
                instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
            };

            // The label is set before the request so that the wrapper has a label to append to.
            instance.status = "Create Hero";
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("icon", icon);
            parameters.Add("name", name);
            parameters.Add("classType", 2.ToString());

            Connector.Instance.RequestNeedToken(
                "hero",
                parameters,
                requestHeroCallback,
                false,
                true);
        }

        /// <summary>
        /// Sends the equipped ids as four comma-separated lists, each built from six fixed slots in
        /// slot order; slots missing from the dictionary are left out. The callback may be null.
        /// </summary>
        public static void UpdateEquipment(
            Dictionary<EquipmentSlot, string> _equipIdDict,
            Action<bool> callback)
        {
            Action<bool> requestCallback = (b) =>
            {
                instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
            };


            instance.status = "Update Equipment";
            // Only the first slot of each group is written without a leading comma. Example:
            // Weapon1 "a" and Weapon3 "c" give "a,c"; Weapon2 "b" alone gives ",b"; no weapon
            // slots at all give an empty string, which is still sent.
            string weaponIds =
                (_equipIdDict.ContainsKey(EquipmentSlot.Weapon1) ? _equipIdDict[EquipmentSlot.Weapon1] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Weapon2) ? "," + _equipIdDict[EquipmentSlot.Weapon2] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Weapon3) ? "," + _equipIdDict[EquipmentSlot.Weapon3] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Weapon4) ? "," + _equipIdDict[EquipmentSlot.Weapon4] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Weapon5) ? "," + _equipIdDict[EquipmentSlot.Weapon5] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Weapon6) ? "," + _equipIdDict[EquipmentSlot.Weapon6] : string.Empty);
            // The helmet list is drawn from slots Crew1 to Crew6.
            string helmetIds =
                (_equipIdDict.ContainsKey(EquipmentSlot.Crew1) ? _equipIdDict[EquipmentSlot.Crew1] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Crew2) ? "," + _equipIdDict[EquipmentSlot.Crew2] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Crew3) ? "," + _equipIdDict[EquipmentSlot.Crew3] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Crew4) ? "," + _equipIdDict[EquipmentSlot.Crew4] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Crew5) ? "," + _equipIdDict[EquipmentSlot.Crew5] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Crew6) ? "," + _equipIdDict[EquipmentSlot.Crew6] : string.Empty);
            // The armor list is drawn from slots Crew7 to Crew12 and follows the same
            // leading-comma rule.
            string armorIds =
                (_equipIdDict.ContainsKey(EquipmentSlot.Crew7) ? _equipIdDict[EquipmentSlot.Crew7] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Crew8) ? "," + _equipIdDict[EquipmentSlot.Crew8] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Crew9) ? "," + _equipIdDict[EquipmentSlot.Crew9] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Crew10) ? "," + _equipIdDict[EquipmentSlot.Crew10] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Crew11) ? "," + _equipIdDict[EquipmentSlot.Crew11] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Crew12) ? "," + _equipIdDict[EquipmentSlot.Crew12] : string.Empty);
            // This group holds Support1 to Support6. Crew13, Crew14 and Crew15 are not sent in any
            // group.
            string accessoryIds =
                (_equipIdDict.ContainsKey(EquipmentSlot.Support1) ? _equipIdDict[EquipmentSlot.Support1] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Support2) ? "," + _equipIdDict[EquipmentSlot.Support2] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Support3) ? "," + _equipIdDict[EquipmentSlot.Support3] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Support4) ? "," + _equipIdDict[EquipmentSlot.Support4] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Support5) ? "," + _equipIdDict[EquipmentSlot.Support5] : string.Empty)
                + (_equipIdDict.ContainsKey(EquipmentSlot.Support6) ? "," + _equipIdDict[EquipmentSlot.Support6] : string.Empty);
            // All four keys are sent even when a list is empty.
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("weaponIds", weaponIds);
            parameters.Add("helmetIds", helmetIds);
            parameters.Add("armorIds", armorIds);
            parameters.Add("accessoryIds", accessoryIds);

            Connector.Instance.RequestNeedToken(
                "usr_heroes/update_equipment",
                parameters,
                requestCallback,
                false,
                true);
        }

        /// <summary>
        /// Sends the class as its underlying integer value in text form. Callers must pass a
        /// non-null callback, because the wrapper invokes it directly, unlike the wrappers in
        /// Create and UpdateEquipment.
        /// </summary>
        public static void ChangeClass(CharacterClass _class, Action<bool> callback)
        {
            Action<bool> requestCallback = (b) =>
            {
                instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
                callback(b);
            };


            instance.status = "Change Class";

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("classType", ((int)_class).ToString());

            Connector.Instance.RequestNeedToken(
                "usr_heroes/change_class",
                parameters,
                requestCallback,
                false,
                true);
        }
        /// <summary>
        /// Sends slots Pet1 to Pet4 as keys pet1 to pet4, and an empty slot is sent as an empty
        /// string, so the server always receives four keys in fixed positions. The callback must be
        /// non-null.
        /// </summary>
        public static void UpdatePetSlot(
            Dictionary<EquipmentSlot, string> _petIdDict,
            Action<bool> callback)
        {
            Action<bool> requestCallback = (b) =>
            {
                instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
                callback(b);
            };


            instance.status = "Update Pet Slot";
            string pet1 = _petIdDict.ContainsKey(EquipmentSlot.Pet1) ? _petIdDict[EquipmentSlot.Pet1] : string.Empty;
            string pet2 = _petIdDict.ContainsKey(EquipmentSlot.Pet2) ? _petIdDict[EquipmentSlot.Pet2] : string.Empty;
            string pet3 = _petIdDict.ContainsKey(EquipmentSlot.Pet3) ? _petIdDict[EquipmentSlot.Pet3] : string.Empty;
            string pet4 = _petIdDict.ContainsKey(EquipmentSlot.Pet4) ? _petIdDict[EquipmentSlot.Pet4] : string.Empty;
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("pet1", pet1);
            parameters.Add("pet2", pet2);
            parameters.Add("pet3", pet3);
            parameters.Add("pet4", pet4);

            Connector.Instance.RequestNeedToken(
                "usr_heroes/update_pet_slot",
                parameters,
                requestCallback,
                false,
                true);
        }
        /// <summary>
        /// Has the same shape as UpdatePetSlot, with five keys skill1 to skill5 taken from Skill1
        /// to Skill5. Missing slots become empty strings, and the callback must be non-null.
        /// </summary>
        public static void UpdateSkillSlot(
            Dictionary<EquipmentSlot, string> _skillIdDict,
            Action<bool> callback)
        {
            Action<bool> requestCallback = (b) =>
            {
                instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
                callback(b);
            };

            instance.status = "Update Skill Slot";
            string skill1 = _skillIdDict.ContainsKey(EquipmentSlot.Skill1) ? _skillIdDict[EquipmentSlot.Skill1] : string.Empty;
            string skill2 = _skillIdDict.ContainsKey(EquipmentSlot.Skill2) ? _skillIdDict[EquipmentSlot.Skill2] : string.Empty;
            string skill3 = _skillIdDict.ContainsKey(EquipmentSlot.Skill3) ? _skillIdDict[EquipmentSlot.Skill3] : string.Empty;
            string skill4 = _skillIdDict.ContainsKey(EquipmentSlot.Skill4) ? _skillIdDict[EquipmentSlot.Skill4] : string.Empty;
            string skill5 = _skillIdDict.ContainsKey(EquipmentSlot.Skill5) ? _skillIdDict[EquipmentSlot.Skill5] : string.Empty;
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("skill1", skill1);
            parameters.Add("skill2", skill2);
            parameters.Add("skill3", skill3);
            parameters.Add("skill4", skill4);
            parameters.Add("skill5", skill5);

            Connector.Instance.RequestNeedToken(
                "usr_heroes/update_skill_slot",
                parameters,
                requestCallback,
                false,
                true);
        }
        /// <summary>
        /// Expects at least four costs, in the order weapon, helmet, armor, accessory. A shorter
        /// array throws IndexOutOfRangeException after the status label is set and before any
        /// request is sent, and extra entries are ignored.
        /// </summary>
        public static void UpdateEquipmentCost(
            int[] _equipCosts,
            Action<bool> callback)
        {
            Action<bool> requestCallback = (b) =>
            {
                instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
                callback(b);
            };

            instance.status = "Update Equipment Cost";
            string weaponCost = _equipCosts[0].ToString();
            string helmetCost = _equipCosts[1].ToString();
            string armorCost = _equipCosts[2].ToString();
            string accessoryCost = _equipCosts[3].ToString();
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("weaponCost", weaponCost);
            parameters.Add("helmetCost", helmetCost);
            parameters.Add("armorCost", armorCost);
            parameters.Add("accessoryCost", accessoryCost);

            Connector.Instance.RequestNeedToken(
                "usr_heroes/update_equip_cost",
                parameters,
                requestCallback,
                false,
                true);
        }

        /// <summary>
        /// Maps a class to its large icon name: Ranger gives 1, Battleship 2, Speeder 3 and Tank 4.
        /// Any and unlisted values give an empty string.
        /// </summary>
        public static string GetClassIcon(CharacterClass _class)
        {
            switch (_class)
            {
                case CharacterClass.Any:
                    return string.Empty;
                case CharacterClass.Ranger:
                    return "v4_class_icon_1";
                case CharacterClass.Speeder:
                    return "v4_class_icon_3";
                case CharacterClass.Tank:
                    return "v4_class_icon_4";
                case CharacterClass.Battleship:
                    return "v4_class_icon_2";
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// Uses the same class-to-number mapping as GetClassIcon with the small-icon prefix, and
        /// gives the same empty result for Any and unlisted values.
        /// </summary>
        public static string GetSmallClassIcon(CharacterClass _class)
        {
            switch (_class)
            {
                case CharacterClass.Any:
                    return string.Empty;
                case CharacterClass.Ranger:
                    return "v4_heroicon_class_1";
                case CharacterClass.Speeder:
                    return "v4_heroicon_class_3";
                case CharacterClass.Tank:
                    return "v4_heroicon_class_4";
                case CharacterClass.Battleship:
                    return "v4_heroicon_class_2";
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// Picks the class title with the highest level threshold not above _level and formats it
        /// with the level counted from that threshold.
        /// </summary>
        public static string GetClassLevelName(CharacterClass _class, int _level)
        {
            // Keeps the titles of this class whose threshold is at most _level, orders them by
            // threshold descending and takes the first. First throws InvalidOperationException
            // when no title qualifies, for example when _level is below every threshold of the
            // class.
            CfgClassTitle classTitle = RepositoryDao<CfgClassTitle>.GetAll()
                .Where(e => e.Value.classType == _class && _level >= e.Value.level)
                .ToDictionary(x => x.Key, x => x.Value)
                .OrderByDescending(x => x.Value.level)
                .First().Value;

            // Counts from 1 within the chosen title: with thresholds 1 and 10 and a _level of 12,
            // the title at 10 is chosen and displayLevel is 12 - 10 + 1 = 3.
            int displayLevel = _level - classTitle.level + 1;

            // The title is translated when the language table has it and used as written
            // otherwise; either way it serves as the format string, so a {0} in it receives
            // displayLevel.
            string displayKey = Language.Has(classTitle.title) ? Language.Get(classTitle.title) : classTitle.title;
            return string.Format(displayKey, displayLevel);
        }
        /// <summary>
        /// Casting to int truncates toward zero, so 3.9 and 3.1 both compare as 3, and -0.5 becomes
        /// 0.
        /// </summary>
        public static string GetAttributeDiff(double _attr1, double _attr2)
        {
            return GetAttributeDiff((int)_attr1, (int)_attr2);
        }
        /// <summary>
        /// Returns the values as "old &gt; new" and colours the new value with a green tag when it
        /// rises and a red tag when it falls. Example: 5 and 8 give "5 &gt; [00ff00]8[-]", 8 and 5
        /// give "8 &gt; [b30000]5[-]", and 5 and 5 give "5 &gt; 5".
        /// </summary>
        public static string GetAttributeDiff(int _attr1, int _attr2)
        {
            // Two zeros collapse to a single "0" rather than "0 > 0".
            if (_attr1 == 0 && _attr2 == 0)
            {
                return "0";
            }
            if (_attr1 < _attr2)
            {
                return $"{_attr1} > [00ff00]{_attr2}[-]";
            }
            if (_attr1 > _attr2)
            {
                return $"{_attr1} > [b30000]{_attr2}[-]";
            }
            return $"{_attr1} > {_attr2}";
        }
        /// <summary>
        /// Finds which slot of the current ship holds the given id by scanning its equipIdDict. If
        /// several slots hold the id, the first one met in the dictionary's enumeration is
        /// returned, and None means that no slot holds it.
        /// </summary>
        public static EquipmentSlot GetEquipmentSlot(string _id)
        {
            UsrShip usrShip = Service.GameAccountService.GetCurrentUsrShip();

            foreach (KeyValuePair<EquipmentSlot, string> kv in usrShip.equipIdDict)
            {
                if (kv.Value == _id)
                {
                    return kv.Key;
                }
            }
            return EquipmentSlot.None;
        }
    }
}
