/*
 * Mirrors a skill config and its drag-and-drop flags into bindable properties for one skill icon.
 * UpdateContent copies the flags, derives the localized name and the icon from the config and then
 * raises onUpdated. Clear drops the skill but keeps the drag flags and raises onCleared. The two
 * events let the view redraw without watching every property.
 */
using System;
using Model.Battle;
using Service;

namespace ViewModel
{
    /// <summary>
    /// One skill in the skill lists and slots: its name and icon, and how it may be dragged
    /// (only into or out of skill slots). onUpdated tells the view to redraw, onCleared to show
    /// an empty icon.
    /// </summary>
    [ViewModel(typeof(View.SkillIconView))]
    public class SkillIconVM : BaseVM
    {
        /// <summary>
        /// showName defaults to true, so callers must opt out of the name label.
        /// </summary>
        public class Parameters
        {
            public CfgSkill cfgSkill;
            public bool canDragDrop;
            public bool itemIsEquipped;
            public bool isSkillSlot;
            public bool showName = true;
        }

        public SkillIconVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public event Action onUpdated;
        public event Action onCleared;

        /// <summary>
        /// Read-only from outside so others can see which skill the icon carries; null after Clear
        /// or when Parameters had no skill.
        /// </summary>
        public CfgSkill cfgSkill { get; private set; }

        private string _skillName = string.Empty;
        public string skillName { get { return _skillName; } set { SetProperty(ref _skillName, value, () => skillName); } }

        private string _skillIcon = string.Empty;
        public string skillIcon { get { return _skillIcon; } set { SetProperty(ref _skillIcon, value, () => skillIcon); } }

        private bool _showName = true;
        public bool showName { get { return _showName; } set { SetProperty(ref _showName, value, () => showName); } }

        private bool _canDragDrop;
        public bool canDragDrop { get { return _canDragDrop; } set { SetProperty(ref _canDragDrop, value, () => canDragDrop); } }

        private bool _itemIsEquipped;
        public bool itemIsEquipped { get { return _itemIsEquipped; } set { SetProperty(ref _itemIsEquipped, value, () => itemIsEquipped); } }

        private bool _isSkillSlot;
        public bool isSkillSlot { get { return _isSkillSlot; } set { SetProperty(ref _isSkillSlot, value, () => isSkillSlot); } }

        /// <summary>
        /// Convenience wrapper: the Parameters object is written into a fresh bundle and read back
        /// by the constructor.
        /// </summary>
        public static SkillIconVM New(Parameters parameters)
        {
            var bundle = new VMBundle();
            bundle.Write(parameters);
            return new SkillIconVM(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            cfgSkill = parameters.cfgSkill;
            canDragDrop = parameters.canDragDrop;
            itemIsEquipped = parameters.itemIsEquipped;
            isSkillSlot = parameters.isSkillSlot;
            showName = parameters.showName;
            // A null skill blanks name and icon, so an icon can be emptied through UpdateContent
            // as well as through Clear.
            if (cfgSkill != null)
            {
                skillName = Language.Get(cfgSkill.skillName);
                skillIcon = ItemService.GetItemIcon(cfgSkill);
            }
            else
            {
                skillName = string.Empty;
                skillIcon = string.Empty;
            }
            // Raised after every property is set, so listeners see a complete state; during the
            // constructor no listener can be attached yet.
            if (onUpdated != null)
            {
                onUpdated();
            }
        }

        /// <summary>
        /// Empties the icon (a skill slot whose skill was removed).
        /// </summary>
        public void Clear()
        {
            // canDragDrop, isSkillSlot and showName survive Clear, so an emptied slot still
            // accepts drops.
            cfgSkill = null;
            skillName = string.Empty;
            skillIcon = string.Empty;
            itemIsEquipped = false;
            if (onCleared != null)
            {
                onCleared();
            }
        }
    }
}
