/*
 * Holds the bindable state of the class and skill panel. Each text, count, flag and class value is
 * a property whose setter goes through SetProperty, so a bound view refreshes when it changes. The
 * lists, the five skill slots and the four class icons are plain public fields, so reassigning
 * them sends no notice. The constructor takes no bundle, so every value keeps its initial default
 * until a caller assigns it. Parameters groups display values under the same names as several
 * properties, but nothing in this class copies them across, so a caller must set the matching
 * properties itself.
 */
using System.Collections.Generic;

using System;

using Model;
using Service;
using UnityEngine;
using View;
using Model.Item;

namespace ViewModel
{
    /// <summary>
    /// State of the class and skill panel: class buttons, the skill icon grid, text for the chosen
    /// skill, five skill slots and four class icons. Text fields start as placeholders.
    /// </summary>
    [ViewModel(typeof(PanelClassAndSkillView))]
    public class PanelClassAndSkillVM : BaseVM
    {
        #region private properties
        /// <summary>
        /// Arrays bound for the class buttons and skill icons. Both are null until set.
        /// </summary>
        private ClassSkillButtonVM.Parameters[] _classSkillBtns = null;
        private SkillIconVM.Parameters[] _skillIcons = null;
        /// <summary>
        /// Count behind the bound itemCount property. It starts at 0 until a caller sets it.
        /// </summary>
        private int _itemCount = 0;

        private string _skillIcon = "skillName";
        private string _skillName = "skillName";
        private string _skillType = "skillType";
        /// <summary>
        /// The sort label starts as "All" rather than as a placeholder named after its field, as
        /// the other texts do.
        /// </summary>
        private string _skillSortType = "All";
        private string _info = "info";
        private string _lv = "lv";
        /// <summary>
        /// Each slot has its own backing field and property, so changing one slot's text updates
        /// only that slot's binding.
        /// </summary>
        private string _skillIcon1 = "skillIcon1";
        private string _skillIcon2 = "skillIcon2";
        private string _skillIcon3 = "skillIcon3";
        private string _skillIcon4 = "skillIcon4";
        private string _skillIcon5 = "skillIcon5";

        /// <summary>
        /// Both lists are created empty along with the instance, so callers can add to them without
        /// a null check. Adding or removing items goes through no setter and sends no change
        /// notice.
        /// </summary>
        public List<ClassSkillButtonVM> csbVMListForDisplay = new List<ClassSkillButtonVM>();

        public List<ClassSkillButtonVM> classSkillBtnVMList = new List<ClassSkillButtonVM>();
        /// <summary>
        /// Private and created empty. Only skillIconVMRowList, the row grouping, is public.
        /// </summary>
        private List<SkillIconVM> skillIconVMList = new List<SkillIconVM>();
        /// <summary>
        /// Skill icon view models grouped into arrays, one array per row.
        /// </summary>
        public List<SkillIconVM[]> skillIconVMRowList = new List<SkillIconVM[]>();

        /// <summary>
        /// Both start as Any. They are separate properties, each with its own change notice.
        /// </summary>
        private Model.CharacterClass _currentClass = Model.CharacterClass.Any;
        private Model.CharacterClass _selectedClass = Model.CharacterClass.Any;


        /// <summary>
        /// A plain private counter starting at 0. It is not bound and has no property.
        /// </summary>
        private int itemRowCount = 0;
        /// <summary>
        /// A plain field, so changing it sends no property notice to the view.
        /// </summary>
        public int currentPage = 1;
        /// <summary>
        /// Backing field for changeClassEnable. The flag starts false, so class changing is off
        /// until a caller turns it on.
        /// </summary>
        private bool _changeClassEnable = false;
        /// <summary>
        /// A numeric sort setting that is kept apart from the skillSortType text. Setting one does
        /// not change the other.
        /// </summary>
        private int sortType = 0;
        /// <summary>
        /// Null until a caller assigns it. Code that reads it must allow for null.
        /// </summary>
        private UsrShip uHero = null;
        /// <summary>
        /// Null until a class button is chosen, so it holds no selection at construction.
        /// </summary>
        private ClassSkillButtonVM selectedClassSkill = null;


        #endregion
        #region Public Properties
        /// <summary>
        /// Only assigning a new array raises a notice. Writing into an element of the current array
        /// goes through no setter, so the view is not told of it.
        /// </summary>
        public ClassSkillButtonVM.Parameters[] classSkillBtns
        {
            get
            {
                return _classSkillBtns;
            }
            set
            {
                SetProperty(ref _classSkillBtns, value, () => classSkillBtns);
            }
        }

        /// <summary>
        /// Follows the same rule as classSkillBtns: replace the whole array to refresh the bound
        /// icon grid.
        /// </summary>
        public SkillIconVM.Parameters[] skillIcons
        {
            get
            {
                return _skillIcons;
            }
            set
            {
                SetProperty(ref _skillIcons, value, () => skillIcons);
            }
        }

        /// <summary>
        /// Backing field for upgradeSkillEnable, which is declared further down.
        /// </summary>
        private bool _upgradeSkillEnable = false;

        /// <summary>
        /// Public fields, not properties, so reassigning them sends no change notice.
        /// </summary>
        public SkillIconVM mySkill1;
        public SkillIconVM mySkill2;
        public SkillIconVM mySkill3;
        public SkillIconVM mySkill4;
        public SkillIconVM mySkill5;

        public ClassIconVM class1;
        public ClassIconVM class2;
        public ClassIconVM class3;
        public ClassIconVM class4;

        /// <summary>
        /// Text for the chosen skill. Its placeholder is "skillName", the same as skillName's.
        /// </summary>
        public string skillIcon
        {
            get
            {
                return _skillIcon;
            }
            set
            {
                SetProperty(ref _skillIcon, value, () => skillIcon);
            }
        }

        public string skillName
        {
            get
            {
                return _skillName;
            }
            set
            {
                SetProperty(ref _skillName, value, () => skillName);
            }
        }

        public string skillType
        {
            get
            {
                return _skillType;
            }
            set
            {
                SetProperty(ref _skillType, value, () => skillType);
            }
        }

        public string info 
        {
            get
            {
                return _info;
            }
            set
            {
                SetProperty(ref _info, value, () => info);
            }
        }

        public string lv 
        {
            get
            {
                return _lv;
            }
            set
            {
                SetProperty(ref _lv, value, () => lv);
            }
        }

        public string skillIcon1
        {
            get
            {
                return _skillIcon1;
            }
            set
            {
                SetProperty(ref _skillIcon1, value, () => skillIcon1);
            }
        }

        public string skillIcon2
        {
            get
            {
                return _skillIcon2;
            }
            set
            {
                SetProperty(ref _skillIcon2, value, () => skillIcon2);
            }
        }

        public string skillIcon3
        {
            get
            {
                return _skillIcon3;
            }
            set
            {
                SetProperty(ref _skillIcon3, value, () => skillIcon3);
            }
        }

        public string skillIcon4
        {
            get
            {
                return _skillIcon4;
            }
            set
            {
                SetProperty(ref _skillIcon4, value, () => skillIcon4);
            }
        }

        public string skillIcon5
        {
            get
            {
                return _skillIcon5;
            }
            set
            {
                SetProperty(ref _skillIcon5, value, () => skillIcon5);
            }
        }

        public string skillSortType 
        {
            get
            {
                return _skillSortType;
            }
            set
            {
                SetProperty(ref _skillSortType, value, () => skillSortType);
            }
        }

        /// <summary>
        /// Set by callers to tell the view how many items to lay out. Nothing in this class derives
        /// it from the arrays.
        /// </summary>
        public int itemCount
        {
            get
            {
                return _itemCount;
            }
            set
            {
                SetProperty(ref _itemCount, value, () => itemCount);
            }
        }

        /// <summary>
        /// Starts false through its backing field. Setting it to true is the only way it turns on.
        /// </summary>
        public bool changeClassEnable
        {
            get
            {
                return _changeClassEnable;
            }
            set
            {
                SetProperty(ref _changeClassEnable, value, () => changeClassEnable);
            }
        }

        /// <summary>
        /// These are plain C# events. Raising one with no subscriber needs a null check first, as
        /// the info box's ClearInfo does with its own event.
        /// </summary>
        public event Action goBackToHome;

        public event Action onSkillUpdated;

        public event Action onPageChanged;

        /// <summary>
        /// Starts false, so the upgrade control is off until a caller enables it.
        /// </summary>
        public bool upgradeSkillEnable
        {
            get
            {
                return _upgradeSkillEnable;
            }
            set
            {
                SetProperty(ref _upgradeSkillEnable, value, () => upgradeSkillEnable);
            }
        }

        public Model.CharacterClass currentClass
        {
            get
            {
                return _currentClass;
            }
            set
            {
                SetProperty(ref _currentClass, value, () => currentClass);
            }
        }

        /// <summary>
        /// Setting it never changes currentClass. A caller that wants both to match must set each
        /// one.
        /// </summary>
        public Model.CharacterClass selectedClass
        {
            get
            {
                return _selectedClass;
            }
            set
            {
                SetProperty(ref _selectedClass, value, () => selectedClass);
            }
        }
        #endregion

        /// <summary>
        /// Takes no bundle, so Parameters is not read at construction.
        /// </summary>
        public PanelClassAndSkillVM() : base() { }

        #region Public types/enums/struct/class

        /// <summary>
        /// Text fields default to null. expFillAmount starts at 0, which is an empty bar.
        /// </summary>
        public class Parameters
        {
            /// <summary>
            /// The fields name, classLevel, exp, heroClass and expFillAmount have no matching
            /// property in this view model. Fields that share a name with a property are still not
            /// applied automatically.
            /// </summary>
            public string name = null;
            public string classLevel = null;
            public string exp = null;
            public string skillName = null;
            public string skillType = null;
            public string info = null;
            public string lv = null;
            public string skillIcon1 = null;
            public string skillIcon2 = null;
            public string skillIcon3 = null;
            public string skillIcon4 = null;
            public string skillIcon5 = null;
            public string heroClass = null;
            public float expFillAmount = 0F;
            /// <summary>
            /// These arrays have the same element types as the bound classSkillBtns and skillIcons,
            /// so each can be assigned to them directly.
            /// </summary>
            public ClassSkillButtonVM.Parameters[] classSkillBtns = null;
            public SkillIconVM.Parameters[] skillIcons = null;
        }

        #endregion
    }
}
