/*
 * Backs EquipmentInfoBox2View with up to six rows of equipment attributes, each row made of a
 * title, an attribute value and an attribute icon name, all as bindable strings. The three sets of
 * six fields line up by their number suffix, so row n uses titleN, attributeN and attrIconN
 * together. Every setter routes through SetProperty, letting the bound view react one property at
 * a time. All fields start empty, and a Parameters object read from a VMBundle at construction is
 * handed to UpdateContent.
 */
using System;

using Model;
using Service;
using UnityEngine;
using View;
using Model.Item;

namespace ViewModel
{
    /// <summary>
    /// The attribute pairs this view model with EquipmentInfoBox2View.
    /// </summary>
    [ViewModel(typeof(EquipmentInfoBox2View))]
    public class EquipmentInfoBox2VM : BaseVM
    {
        /// <summary>
        /// Row titles 1 to 6; they start as empty strings rather than null, so they can be read
        /// without a null check until something assigns null.
        /// </summary>
        private string _title1 = string.Empty;
        private string _title2 = string.Empty;
        private string _title3 = string.Empty;
        private string _title4 = string.Empty;
        private string _title5 = string.Empty;
        private string _title6 = string.Empty;

        /// <summary>
        /// Row values 1 to 6, held as display text rather than numbers, so any formatting has to
        /// happen before assignment.
        /// </summary>
        private string _attribute1 = string.Empty;
        private string _attribute2 = string.Empty;
        private string _attribute3 = string.Empty;
        private string _attribute4 = string.Empty;
        private string _attribute5 = string.Empty;
        private string _attribute6 = string.Empty;

        /// <summary>
        /// Icon names for rows 1 to 6, matched to titles and values by suffix.
        /// </summary>
        private string _attrIcon1 = string.Empty;
        private string _attrIcon2 = string.Empty;
        private string _attrIcon3 = string.Empty;
        private string _attrIcon4 = string.Empty;
        private string _attrIcon5 = string.Empty;
        private string _attrIcon6 = string.Empty;

        public event Action onUpdate;

        #region Public Properties
        /// <summary>
        /// Every property below follows one pattern: the getter returns its backing field and the
        /// setter hands that field by ref to SetProperty along with a lambda naming the property.
        /// </summary>
        public string title1
        {
            get
            {
                return _title1;
            }
            set
            {
                // The lambda names the property by expression rather than by a string literal.
                SetProperty(ref _title1, value, () => title1);
            }
        }

        public string title2
        {
            get
            {
                return _title2;
            } 
            set
            {
                SetProperty(ref _title2, value, () => title2);
            }
        }

        public string title3
        {
            get
            {
                return _title3;
            }
            set
            {
                SetProperty(ref _title3, value, () => title3);
            }
        }

        public string title4
        {
            get
            {
                return _title4;
            }
            set
            {
                SetProperty(ref _title4, value, () => title4);
            }
        }

        public string title5
        {
            get
            {
                return _title5;
            }
            set
            {
                SetProperty(ref _title5, value, () => title5);
            }
        }

        public string title6
        {
            get
            {
                return _title6;
            }
            set
            {
                SetProperty(ref _title6, value, () => title6);
            }
        }

        /// <summary>
        /// Row values; attributeN belongs with titleN above.
        /// </summary>
        public string attribute1
        {
            get
            {
                return _attribute1;
            }
            set
            {
                // Stored as given; null is accepted and replaces the empty default.
                SetProperty(ref _attribute1, value, () => attribute1);
            }
        }

        public string attribute2
        {
            get
            {
                return _attribute2;
            }
            set
            {
                SetProperty(ref _attribute2, value, () => attribute2);
            }
        }

        public string attribute3
        {
            get
            {
                return _attribute3;
            }
            set
            {
                SetProperty(ref _attribute3, value, () => attribute3);
            }
        }

        public string attribute4
        {
            get
            {
                return _attribute4;
            }
            set
            {
                SetProperty(ref _attribute4, value, () => attribute4);
            }
        }

        public string attribute5
        {
            get
            {
                return _attribute5;
            }
            set
            {
                SetProperty(ref _attribute5, value, () => attribute5);
            }
        }

        public string attribute6
        {
            get
            {
                return _attribute6;
            }
            set
            {
                SetProperty(ref _attribute6, value, () => attribute6);
            }
        }

        /// <summary>
        /// Icon names; attrIconN belongs with titleN and attributeN.
        /// </summary>
        public string attrIcon1
        {
            get
            {
                return _attrIcon1;
            }
            set
            {
                // Stored as given; nothing here checks that the name refers to an existing icon.
                SetProperty(ref _attrIcon1, value, () => attrIcon1);
            }
        }

        public string attrIcon2
        {
            get
            {
                return _attrIcon2;
            }
            set
            {
                SetProperty(ref _attrIcon2, value, () => attrIcon2);
            }
        }

        public string attrIcon3
        {
            get
            {
                return _attrIcon3;
            }
            set
            {
                SetProperty(ref _attrIcon3, value, () => attrIcon3);
            }
        }

        public string attrIcon4
        {
            get
            {
                return _attrIcon4;
            }
            set
            {
                SetProperty(ref _attrIcon4, value, () => attrIcon4);
            }
        }

        public string attrIcon5
        {
            get
            {
                return _attrIcon5;
            }
            set
            {
                SetProperty(ref _attrIcon5, value, () => attrIcon5);
            }
        }

        public string attrIcon6
        {
            get
            {
                return _attrIcon6;
            }
            set
            {
                SetProperty(ref _attrIcon6, value, () => attrIcon6);
            }
        }
        #endregion

        #region Public methods
        private void DefaultCallback(bool pStatus)
        {
            Debug.LogWarning("DefaultCallback");
        }

        public void UpdateContent(Parameters parameters)
        {
        }
        #endregion Public methods

        #region Constructor
        /// <summary>
        /// Without a bundle every field keeps its empty starting value.
        /// </summary>
        public EquipmentInfoBox2VM(VMBundle parameterBundle = null) : base()
        {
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
        }
        #endregion
    }
}
