/*
 * Holds Inspector-assigned widget references for the equipment evolve panel prefab named in its
 * ViewAttribute path, including arrays for titles, attributes, material textures, stars, counts
 * and blocking objects, and exposes the base view model under its concrete type; the class adds no
 * binding or update logic.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute("05_Prefabs/UI/Equipment/Panel Equip Evolve")]
    public class PanelEquipEvolveView : UIView
    {
        [SerializeField]
        private UILabel[] lblTitle;
        [SerializeField]
        private UILabel[] lblAttribute;
        [SerializeField]
        private UIButton btnSelect;
        [SerializeField]
        private UITexture[] texMaterials;
        [SerializeField]
        private UISprite[] sptMaterialStars;
        [SerializeField]
        private UILabel[] lblCounts;
        [SerializeField]
        private GameObject[] blocking;
        [SerializeField]
        private UILabel lblSelectedLevel;
        [SerializeField]
        private UITexture texSelectedIcon;
        [SerializeField]
        private UISprite sptSelectedStar;
        [SerializeField]
        private UILabel lblSelectedCost;
        [SerializeField]
        private UITexture texEvolvedIcon;
        [SerializeField]
        private UISprite sptEvolvedStar;
        [SerializeField]
        private UILabel lblEvolvedCost;
        [SerializeField]
        private UILabel lblMyMoney;
        [SerializeField]
        private UILabel lblRequiredMoney;
        [SerializeField]
        private Transform infoPath;
        [SerializeField]
        private Transform materialPath;
        [SerializeField]
        private Transform itemSelectionPath;
        /// <summary>
        /// Without SerializeField this field is not filled from the prefab and starts null.
        /// </summary>
        private Transform itemSelection;
        [SerializeField]
        private UISprite sptSelectionSize;

        /// <summary>
        /// The new property casts on read, so a base view model of another type throws
        /// InvalidCastException.
        /// </summary>
        public new PanelEquipEvolveVM viewModel
        {
            get { return (PanelEquipEvolveVM)base.viewModel; }
            set { base.viewModel = value; }
        }
    }
}
