/*
 * Shows one announcement row and rebinds it whenever the list hands it another entry. ChangeVM is
 * the single path. It drops the old bindings and hides the row for a null entry. Otherwise it
 * binds the four labels, the banner texture and the click button to the new view model, then shows
 * either the text block or the banner block. Start reruns it for a view model assigned before the
 * view started.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    /// <summary>
    /// One recycled row of the announcement list: a text entry (type, title, date, content) or a
    /// banner entry.
    /// </summary>
    [View("05_Prefabs/UI/Global/announce content")]
    public class AnnounceContentView : UIView
    {
        [SerializeField] private UILabel lblAnnounceType;
        [SerializeField] private UILabel lblTitle;
        [SerializeField] private UILabel lblDate;
        [SerializeField] private UILabel lblContent;
        [SerializeField] private UITexture texBanner;
        [SerializeField] private GameObject textContent;
        [SerializeField] private GameObject bannerContent;
        [SerializeField] private UIButton btnClick;

        public new AnnounceContentVM viewModel
        {
            get { return (AnnounceContentVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            if (viewModel != null)
            {
                ChangeVM(viewModel);
            }
        }

        /// <summary>
        /// Rebinds this row to another entry; null hides the row.
        /// </summary>
        public void ChangeVM(AnnounceContentVM myVM)
        {
            // Bindings from the previous entry are removed first, so a recycled row never keeps
            // updating from an entry it no longer shows.
            ClearAllBindings();
            if (myVM == null)
            {
                gameObject.SetActive(false);
                return;
            }

            gameObject.SetActive(true);
            viewModel = myVM;
            Bind(lblAnnounceType, viewModel, vm => vm.announceType, true);
            Bind(lblTitle, viewModel, vm => vm.title, false);
            Bind(lblDate, viewModel, vm => vm.date, false);
            Bind(lblContent, viewModel, vm => vm.content, false);
            Bind(texBanner, viewModel, vm => vm.banner);
            Bind(btnClick, viewModel.Click, "07_sfx/sfx generic click");

            // Each block is optional in the prefab; when both exist, exactly one is active, chosen
            // by isTextContent.
            if (textContent != null)
            {
                textContent.SetActive(viewModel.isTextContent);
            }

            if (bannerContent != null)
            {
                bannerContent.SetActive(!viewModel.isTextContent);
            }

            // Called last, after the new bindings and the block visibility are in place.
            VMChanged();
        }
    }
}
