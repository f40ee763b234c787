/*
 * Displays one conversation entry. Start binds four labels and the icon sprite to the matching
 * string properties of a ConversationRowVM, and wires the player-icon button to the view model's
 * PlayerIcon command with a click sound.
 */
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
    using ViewModel;

    /// <summary>
    /// ExecuteInEditMode makes Unity call Start in the editor as well, so these bindings run there
    /// too. viewModel must already be assigned at that point, because Start dereferences it to
    /// reach PlayerIcon.
    /// </summary>
    [ExecuteInEditMode]
    [View("05_Prefabs/UI/Alliance/conversation row")]
    public class ConversationRowView : UIView {

        #region Variables
        [SerializeField] private UILabel lblName;
        [SerializeField] private UILabel lblLevel;
        [SerializeField] private UILabel lblContent;
        [SerializeField] private UILabel lblTime;
        [SerializeField] private UIButton playerIcon;
        [SerializeField] private UISprite sptIcon;
        #endregion

        #region Properties
        public ConversationRowVM viewModel
        {
            get { return (ConversationRowVM)base.viewModel; }
            set { base.viewModel = value; }
        }
        #endregion

        protected override void Start()
        {
            base.Start();
            Bind<ConversationRowVM, string>(lblName, viewModel, vm => vm.name, true);
            Bind<ConversationRowVM, string>(lblLevel, viewModel, vm => vm.level, true);
            Bind<ConversationRowVM, string>(lblContent, viewModel, vm => vm.content, true);
            Bind<ConversationRowVM, string>(lblTime, viewModel, vm => vm.time, true);
            Bind<ConversationRowVM, string>(sptIcon, viewModel, vm => vm.icon);
            Bind(playerIcon, viewModel.PlayerIcon, "07_sfx/sfx generic click");

        }

        void Update()
        {
        }
    }
}
