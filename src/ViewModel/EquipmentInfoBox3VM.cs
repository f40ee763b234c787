/*
 * Backs EquipmentInfoBox3View, which has a details page and a skill page. Skill() and Details()
 * only move currentPage between 1 and 0, and that change goes out through SetProperty like every
 * other property. The text for both pages (general content, skill text, skill name, skill icon)
 * comes through Parameters, from a VMBundle at construction or via UpdateContent, and ClearInfo
 * blanks it.
 */
using UnityEngine;
using View;
using Model;
using Model.Item;

namespace ViewModel
{
    [ViewModel(typeof(EquipmentInfoBox3View))]
    public class EquipmentInfoBox3VM : BaseVM
    {
        #region private properties
        /// <summary>
        /// Page index: 0 for details, 1 for skill, as set by Details and Skill; starts on details.
        /// </summary>
        private int _currentPage = 0;

        private string _content = "content";

        private string _skillContent = "skillContent";

        private string _skillName = "content";

        private string _skillIcon = "content";
        #endregion
        #region Public Properties
        public string content
        {
            get
            {
                return _content;
            }
            set
            {
                SetProperty(ref _content, value, () => content);
            }
        }

        public string skillContent
        {
            get
            {
                return _skillContent;
            }
            set
            {
                SetProperty(ref _skillContent, value, () => skillContent);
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

        public int currentPage
        {
            get
            {
                return _currentPage;
            }
            set
            {
                SetProperty(ref _currentPage, value, () => currentPage);
            }
        }
        #endregion
        #region Public methods
        private void DefaultCallback(bool pStatus)
        {
            Debug.LogWarning("DefaultCallback");
        }

        /// <summary>
        /// Sets page 1; calling it while already on page 1 passes an unchanged value to
        /// SetProperty.
        /// </summary>
        public void Skill()
        {
            Debug.Log("Skill Clicked");
            currentPage = 1;
        }

        public void Details()
        {
            Debug.Log("Details Clicked");
            currentPage = 0;
        }

        /// <summary>
        /// Blanks the four texts but leaves currentPage alone, so a cleared box stays on whichever
        /// page it was showing.
        /// </summary>
        public void ClearInfo()
        {
            content = string.Empty;
            skillContent = string.Empty;
            skillName = string.Empty;
            skillIcon = string.Empty;
        }

        /// <summary>
        /// Copies all four texts; a null parameters argument throws, and null members are stored as
        /// null.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            content = parameters.content;
            skillContent = parameters.skillContent;
            skillName = parameters.skillName;
            skillIcon = parameters.skillIcon;
        }
        #endregion Public methods

        #region Constructor
        public EquipmentInfoBox3VM(VMBundle parameterBundle = null) : base()
        {
            // With no bundle the placeholder texts set on the fields remain.
            if (parameterBundle != null)
            {
                var parameters = parameterBundle.Read<Parameters>();
                this.UpdateContent(parameters);
            }
        }
        #endregion Constructor


        #region public types/enums/struct/class

        public class Parameters
        {
            public string content;
            public string skillContent;
            public string skillName;
            public string skillIcon;
        }
        #endregion
    }
}
