using Service;
using System.Collections;
using UnityEngine;

namespace View
{
    /// <summary>
    /// Lottery draw panel; entries are refreshed at start and whenever the item service reports a
    /// new draw list.
    /// </summary>
    [View("05_Prefabs/UI/Farm/panel draw lot")]
    public class PanelDrawLotView : UIView
    {
        [SerializeField]
        private DrawLotEntryView[] drawlotEntries;

        [SerializeField]
        private UIButton btnClose;

        [SerializeField]
        private UIButton btnHint;

        public ViewModel.PanelDrawLotVM viewModel
        {
            get { return (ViewModel.PanelDrawLotVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
            Bind(btnHint, viewModel.Hint, "07_sfx/sfx generic click");
            // The first fill waits one fixed update, the same delay used elsewhere for new list
            // items.
            StartCoroutine(UpdateContent());

            // This subscribes to a static event; it is removed again in OnDestroy.
            ItemService.onDrawLotListUpdated += OnDrawLotListUpdated;
        }

        protected override void OnDestroy()
        {
            ItemService.onDrawLotListUpdated -= OnDrawLotListUpdated;
            base.OnDestroy();
        }

        IEnumerator UpdateContent()
        {
            yield return new WaitForFixedUpdate();
            OnDrawLotListUpdated();
        }

        void OnDrawLotListUpdated()
        {
            viewModel.UpdateContent();
            // Only as many entries are filled and shown as both the view array and the data list
            // hold; spare views are hidden, so no outdated draw lot stays listed.
            for (int i = 0; i < drawlotEntries.Length; i++)
            {
                drawlotEntries[i].gameObject.SetActive(i < viewModel.drawLotEntries.Count);
            }
            for (int i = 0; i < drawlotEntries.Length && i < viewModel.drawLotEntries.Count; i++)
            {
                drawlotEntries[i].viewModel.UpdateContent(viewModel.drawLotEntries[i]);
            }
        }
    }
}
