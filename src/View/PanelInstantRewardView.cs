/*
 * Shows a reward summary: money, two resource amounts and the explore cost come from
 * PanelInstantRewardVM. Close and explore are wired to view-model methods. In Start, the view of
 * each item view model is moved under a matching placeholder slot, and those slots are then
 * switched on.
 */
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Battle/panel instant reward")]
    public class PanelInstantRewardView : UIView
    {
        [SerializeField] private UILabel labelMoney;
        [SerializeField] private UILabel labelResource1;
        [SerializeField] private UILabel labelResource2;
        [SerializeField] private UILabel labelExploreCost;
        [SerializeField] private UIButton btnClose;
        [SerializeField] private UIButton btnExplore;
        [SerializeField] private GameObject[] eqIconParents;

        public new PanelInstantRewardVM viewModel
        {
            get { return (PanelInstantRewardVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            // bindings
            Bind(labelMoney, viewModel, vm => vm.money);
            Bind(labelResource1, viewModel, vm => vm.resource1);
            Bind(labelResource2, viewModel, vm => vm.resource2);
            Bind(labelExploreCost, viewModel, vm => vm.exploreCost);
            // bind button
            Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
            Bind(btnExplore, viewModel.Explore, "07_sfx/sfx generic click");
            
            // bind equipment icon prefabs
            for (var i = 0; i < viewModel.itemVms.Length; i++)
                Helpers.SetParent(viewModel.itemVms[i].view.transform, eqIconParents[i].transform);
            // Runs after the reparenting loop, so a slot is only shown once its icon is in place.
            // Slot i pairs with item i, so eqIconParents needs at least itemVms.Length entries or
            // indexing throws. For example, with 3 items and 5 slots, slots 0 to 2 get icons and
            // are activated, and slots 3 and 4 are left as they were.
            for (var i = 0; i < viewModel.itemVms.Length; i++)
                eqIconParents[i].SetActive(true);
        }

        void Update()
        {
        }
    }
}
