using ViewModel;

namespace View
{
    /// <summary>
    /// Root of scene "Login". BaseView.Start creates its LoginVM, which then runs the start of
    /// the game.
    /// </summary>
    public class LoginView : BaseView
    {
        public new LoginVM viewModel
        {
            get { return (LoginVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            viewModel.StartLogin();
        }
    }
}
