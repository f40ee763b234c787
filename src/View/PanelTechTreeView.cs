/*
 * Draws the tech tree. Start copies each node's column and row, and one entry for each
 * parent-to-child link, into UITree's parallel lists, then hands UITree the node GameObjects. When
 * updateLink changes, UpdateLink rewrites only the link-active flags, walking nodes and children
 * in the same order Start used. When springNow changes, the scroll panel springs to a target taken
 * from the view model.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute("05_Prefabs/UI/Farm/panel tech tree")]
    public class PanelTechTreeView : UIView
    {
        [SerializeField]
        private UILabel lblTitle;
        [SerializeField]
        private UIButton btnClose;
        [SerializeField]
        private UITree uiTree;
        [SerializeField]
        private GameObject springPanel;

        private SpringPanel sp;
        [SerializeField]
        private Vector3 springOffset = new Vector3(0f, -100f, 0f);
        [SerializeField]
        private float springModifier = -1f;

        public ViewModel.PanelTechTreeVM viewModel
        {
            get
            {
                return base.viewModel as ViewModel.PanelTechTreeVM;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();

            //Bind binds text in the View to the model.
            Bind(lblTitle, viewModel, vm => vm.title, true);

            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");

            Bind(viewModel, vm => vm.updateLink, UpdateLink);
            Bind(viewModel, vm => vm.springNow, UpdateSpring);

            // The lists are cleared before filling, so a second Start would not append duplicates.
            this.uiTree.numNodes = viewModel.techNodeVmList.Count;
            this.uiTree.nodeColumns.Clear();
            this.uiTree.nodeRows.Clear();
            this.uiTree.linkNodeFromIDs.Clear();
            this.uiTree.linkNodeToIDs.Clear();
            this.uiTree.linkActive.Clear();

            foreach(TechNodeVM node in viewModel.techNodeVmList)
            {
                this.uiTree.nodeColumns.Add(node.cfgTreeNode.column);
                this.uiTree.nodeRows.Add(node.cfgTreeNode.row);
                // Each child gives one link. The from side uses cfgTreeNode.index, while node
                // columns and rows are stored in list order.
                foreach(int link in node.cfgTreeNode.childIndices)
                {
                    this.uiTree.linkNodeFromIDs.Add(node.cfgTreeNode.index);
                    this.uiTree.linkNodeToIDs.Add(link);
                    this.uiTree.linkActive.Add(node.cfgTreeNode.IsChildUnlocked(link));
                }
            }
            // Equals the number of links added above, which is the total count of childIndices
            // over all nodes.
            this.uiTree.numLinks= this.uiTree.linkNodeFromIDs.Count;

            GameObject[] goNodes = new GameObject[viewModel.techNodeVmList.Count];
            for(int i=0; i<goNodes.Length;i++)
            {
                goNodes[i] = this.viewModel.techNodeVmList[i].view.gameObject;
            }
            this.uiTree.AddNodes(goNodes);
            this.uiTree.gameObject.SetActive(true);
            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f, null);
        }

        private void UpdateSpring()
        {
            // With springTo (50, 200, 0) and the default fields, the target is (50,200,0)*-1 +
            // (0,-100,0) = (-50, -300, 0).
            SpringPanel.Begin(this.springPanel, this.viewModel.springTo * this.springModifier + this.springOffset, 10);
        }
        private void Update()
        {
        }

        private void UpdateLink()
        {
            // linkIndex follows the order Start used to fill linkActive. For nodes A[1,2] and
            // B[2], slot 0 is A→1, slot 1 is A→2 and slot 2 is B→2.
            int linkIndex = 0;
            foreach(TechNodeVM node in viewModel.techNodeVmList)
            {
                for(int i=0; i< node.cfgTreeNode.childIndices.Length; i++)
                {
                    this.uiTree.linkActive[linkIndex++] = node.cfgTreeNode.IsChildUnlocked(node.cfgTreeNode.childIndices[i]);
                }
            }
            this.uiTree.UpdateAllLink();
        }
    }

}
