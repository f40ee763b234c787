/*
 * A row of modifier buttons that takes an array of button parameters and a row index and passes
 * each entry to the button in the same position.
 */
using System.Collections.Generic;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Farm/modifier row")]
    public class ModifierRowView : UIView
    {
        public ModifierRowVM viewModel { get { return (ModifierRowVM)base.viewModel; } set { base.viewModel = value; } }

        [SerializeField] List<BtnModifierView> btnModifiers;
        public int rowIndex;

        protected override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// Entry i goes to button i, so the array needs at least as many entries as the button
        /// list. A null array leaves the buttons unchanged, and null button slots are skipped.
        /// </summary>
        public void UpdateContent(BtnModifierVM.Parameters[] kBtCfgModifiers, int _rowIndex)
        {
            rowIndex = _rowIndex;

            if (kBtCfgModifiers != null)
            {
                for (int i = 0; i < btnModifiers.Count; i++)
                {
                    if (btnModifiers[i] != null)
                    {
                        btnModifiers[i].viewModel.UpdateContent(kBtCfgModifiers[i]);
                    }
                }
            }
        }
    }
}
