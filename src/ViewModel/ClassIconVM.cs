using System.Collections.Generic;
using Model;
using Service;
using View;

namespace ViewModel
{
    /// <summary>
    /// One class icon on the class and skill page: class title at its level, experience toward the
    /// next level, and whether the class is the equipped or the selected one.
    /// </summary>
    [ViewModel(typeof(ClassIconView))]
    public class ClassIconVM : BaseVM
    {
        public class Parameters
        {
            public CharacterClass classType;
            public int level;
            public int exp;
            public int expToNext;
            public bool isEquipped;
            public bool isSelected;
        }

        private CharacterClass classType;
        private string _name = "name";
        private string _exp = "exp";
        private string _classIcon = string.Empty;
        private float _expFillAmount;
        private bool _isEquipped;
        private bool _isSelected;

        public ClassIconVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, () => name); }
        }

        public string exp
        {
            get { return _exp; }
            set { SetProperty(ref _exp, value, () => exp); }
        }

        public string classIcon
        {
            get { return _classIcon; }
            set { SetProperty(ref _classIcon, value, () => classIcon); }
        }

        public float expFillAmount
        {
            get { return _expFillAmount; }
            set { SetProperty(ref _expFillAmount, value, () => expFillAmount); }
        }

        public bool isEquipped
        {
            get { return _isEquipped; }
            set { SetProperty(ref _isEquipped, value, () => isEquipped); }
        }

        public bool isSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value, () => isSelected); }
        }

        /// <summary>
        /// Selects this class; every other open class icon is deselected, so one stays selected.
        /// </summary>
        public void Class()
        {
            IEnumerable<ClassIconVM> others = VMManager.ResolveMult<ClassIconVM>(e => !e.closed && e != this);
            foreach (var other in others)
            {
                other.isSelected = false;
            }
            isSelected = true;
        }

        public void UpdateContent(Parameters parameters)
        {
            classType = parameters.classType;
            classIcon = CharacterService.GetClassIcon(classType);
            name = CharacterService.GetClassLevelName(classType, parameters.level);
            exp = string.Format("{0}/{1}", parameters.exp, parameters.expToNext);
            // An unknown next-level amount shows an empty bar rather than dividing by zero.
            expFillAmount = parameters.expToNext > 0 ? (float)parameters.exp / parameters.expToNext : 0f;
            isEquipped = parameters.isEquipped;
            isSelected = parameters.isSelected;
        }
    }
}
