/*
 * Renders one submap city cell: a background sprite, an optional city icon, and a selection marker
 * driven by the selected flag of CityCellUIVM.
 */
using UnityEngine;
using System.Linq.Expressions;
using UBootstrap;
using USingleton;
using Vector3 = UnityEngine.Vector3;

namespace View
{
	[View("05_Prefabs/Submap/City Cell UI")]
    public class CityCellUIView : UIView
    {
        [SerializeField] private SpriteRenderer srBg;
        [SerializeField] private SpriteRenderer srCity;
        [SerializeField] private GameObject objSelected;
        public ViewModel.CityCellUIVM viewModel
        {
            get {
                return (ViewModel.CityCellUIVM)base.viewModel;
            }
            set {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();
            // Start makes no first call to UpdateSprite, so the sprites appear only once updated
            // changes.
            this.Bind<ViewModel.CityCellUIVM, bool>(viewModel, vm => vm.updated, UpdateSprite);
            this.Bind<ViewModel.CityCellUIVM, bool>(objSelected, viewModel, vm => vm.selected);
        }

        UBootstrap.SpriteCollection spriteCollection;
        UBootstrap.SpriteCollection spriteCollectionCapital;
        /// <summary>
        /// Both collections load together on the first call. The capital collection path is built
        /// from capitalName at that moment, so a later change to capitalName does not switch
        /// collections. The background comes from the common collection and the icon from the
        /// capital one.
        /// </summary>
        public void UpdateSprite()
        {
            if(spriteCollection == null){
                SpriteCollectionManager.CreateInstance();
                spriteCollection = SpriteCollectionManager.Instance.GetCollection("05_Prefabs/UI/SubMap/SubMapCollection_common");
                spriteCollectionCapital = SpriteCollectionManager.Instance.GetCollection(string.Format("05_Prefabs/UI/SubMap/SubMapCollection_{0}", viewModel.capitalName));
            }
            srBg.sprite = spriteCollection.GetSprite(viewModel.bg);

            // An empty icon name hides the city sprite object.
            if(viewModel.icon != string.Empty){
                srCity.gameObject.SetActive(true);
                srCity.sprite = spriteCollectionCapital.GetSprite(viewModel.icon);
            }else{
                srCity.gameObject.SetActive(false);
            }
        }
    }
}
