/*
 * VIP status panel. PanelVipVM feeds the current level, points, tomorrow's points, login streak
 * and a progress bar. Left and right buttons browse between levels, and each appears only while
 * its bound flag is true. Two columns of level and stat labels are filled by UpdateData, which
 * reruns whenever the model's dataUpdated value changes. An info button and an info-close button
 * both call Info, and the help object's visibility is bound to help. Both refresh methods also run
 * once in Start, and the panel then fades in.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute(@"05_Prefabs/UI/Iap/panel vip")]
    public class PanelVipView : UIView
    {
        [SerializeField]
        UILabel lblVipCurrent;
        [SerializeField]
        UILabel[] lblVip;
        [SerializeField]
        UILabel[] lblCurrentLevel;
        [SerializeField]
        UILabel[] lblStatNames;
        [SerializeField]
        UILabel[] lblStatValues;
        [SerializeField]
        UILabel lblVipPoints;
        [SerializeField]
        UILabel lblPointsTmw;
        [SerializeField]
        UILabel lblConsecutiveLogin;
        [SerializeField]
        UIButton btnClose;
        [SerializeField]
        UIButton btnRight;
        [SerializeField]
        UIButton btnLeft;
        [SerializeField]
        UIButton btnInfo;
        [SerializeField]
        UIButton btnInfoClose;
        [SerializeField]
        UIButton btnGetPoints;
        [SerializeField]
        UISprite sptProgress;

        [SerializeField]
        GameObject objHelp;

        public new PanelVipVM viewModel
        {
            get { return (PanelVipVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            // The bound value is only a trigger. UpdateData reads the arrays again and ignores the
            // bool itself.
            Bind<PanelVipVM, bool>(viewModel, vm => vm.dataUpdated, UpdateData);

            Bind<PanelVipVM, string>(lblVipCurrent, viewModel, vm => vm.vipCurrent, true);
            Bind<PanelVipVM, string>(lblVipPoints, viewModel, vm => vm.vipPoints, true);
            Bind<PanelVipVM, string>(lblPointsTmw, viewModel, vm => vm.pointsTmw, true);
            Bind<PanelVipVM, string>(lblConsecutiveLogin, viewModel, vm => vm.consecutiveLogin, true);
            Bind<PanelVipVM, float>(viewModel, vm => vm.fProgress, UpdateProgress);

            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
            Bind(btnRight, viewModel.Right, "07_sfx/sfx generic click");
            Bind(btnLeft, viewModel.Left, "07_sfx/sfx generic click");
            Bind(btnInfo, viewModel.Info, "07_sfx/sfx generic click");
            // Opening and closing the info view call the same command.
            Bind(btnInfoClose, viewModel.Info, "07_sfx/sfx generic click");
            Bind(btnGetPoints, viewModel.GetPoints, "07_sfx/sfx generic click");

            // The arrows' game objects are shown or hidden from the model flags, apart from their
            // click bindings.
            Bind<PanelVipVM, bool>(btnLeft.gameObject, viewModel, vm => vm.left);
            Bind<PanelVipVM, bool>(btnRight.gameObject, viewModel, vm => vm.right);

            Bind<PanelVipVM, bool>(objHelp, viewModel, vm => vm.help);

            // Both refreshes run once here so the labels and the bar show the model's values
            // before any change notice.
            UpdateData();
            UpdateProgress();
            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn);
        }

        void UpdateProgress()
        {
            sptProgress.fillAmount = viewModel.fProgress;
        }

        /// <summary>
        /// Exactly two columns are filled, so all four label arrays and all four model arrays need
        /// at least two entries. Index 0 and index 1 go to the first and second columns.
        /// </summary>
        void UpdateData()
        {
            for (int i = 0; i < 2; i++)
            {
                lblVip[i].text = viewModel.vip[i];
                lblCurrentLevel[i].text = viewModel.currentLevel[i];
                lblStatNames[i].text = viewModel.statNames[i];
                lblStatValues[i].text = viewModel.statValues[i];
            }
        }
    }

}
