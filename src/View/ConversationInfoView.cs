/*
 * Displays one conversation entry: online state, name, level, last content and its time, plus a
 * delete button and a player icon. Start does nothing, so bindings exist only after ChangeVM is
 * called.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Chat/coversation info")]
    public class ConversationInfoView : UIView
    {
        [SerializeField]
        UILabel lblOnline;
        [SerializeField]
        UILabel lblName;
        [SerializeField]
        UILabel lblLevel;
        [SerializeField]
        UILabel lblContent;
        [SerializeField]
        UILabel lblContentTime;
        [SerializeField]
        UIButton btnDelete;
        [SerializeField]
        PlayerIconView iconView;

        public new ConversationInfoVM viewModel
        {
            get { return (ConversationInfoVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
        }

        protected void Update()
        {
        }

        public void ChangeVM(ConversationInfoVM conversationInfoVM)
        {
            // Old bindings are cleared before rebinding, so a reused view does not keep updating
            // from its previous view model. Passing null leaves the view unbound and inactive.
            ClearAllBindings();
            if (conversationInfoVM != null)
            {
                viewModel = conversationInfoVM;
                iconView.ChangeVM(viewModel.iconVm);
                Bind(lblOnline, viewModel, vm => vm.online, true);
                Bind(lblName, viewModel, vm => vm.name, true);
                Bind(lblLevel, viewModel, vm => vm.level, true);
                Bind(lblContent, viewModel, vm => vm.content, true);
                Bind(lblContentTime, viewModel, vm => vm.contentTime, true);
                Bind(btnDelete, viewModel.Delete, "07_sfx/sfx generic click");
                VMChanged();
            }
            gameObject.SetActive(conversationInfoVM == null ? false : true);
        }
    }
}
