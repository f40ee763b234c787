/*
 * Shows stats for a hero or a pet in one panel, choosing the visible page set once at Start from
 * isHeroInfo. Start binds the stat labels to string members of PanelEquipmentHeroInfoVM, drives
 * both experience bars from expFillAmount, wires buttons to view model commands, and mounts the
 * icon view from pIconVM under iconArea. btnShowHide is handled locally, sliding the whole panel
 * sideways and back, with isShowed recording its current side. The panel then fades in.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute("05_Prefabs/UI/Equipment/Panel Equipment Hero Info")]
    public class PanelEquipmentHeroInfoView : UIView
    {
        [SerializeField]
        private UILabel lblClassRank;
        [SerializeField]
        private UILabel lblClassExp;
        [SerializeField]
        private UILabel lblTotalPower;
        [SerializeField]
        private UILabel lblHp;
        [SerializeField]
        private UILabel lblAttack;
        [SerializeField]
        private UILabel lblDefence;
        [SerializeField]
        private UILabel lblSpeed;
        [SerializeField]
        private UILabel lblCritC;
        [SerializeField]
        private UILabel lblEAttack1;
        [SerializeField]
        private UILabel lblEAttack2;
        [SerializeField]
        private UILabel lblEAttack3;
        [SerializeField]
        private UILabel lblEAttack4;
        [SerializeField]
        private UILabel lblEAttack5;
        [SerializeField]
        private UILabel lblEDefence1;
        [SerializeField]
        private UILabel lblEDefence2;
        [SerializeField]
        private UILabel lblEDefence3;
        [SerializeField]
        private UILabel lblEDefence4;
        [SerializeField]
        private UILabel lblEDefence5;
        [SerializeField]
        private UILabel lblCostLeft;
        [SerializeField]
        private UISprite sptExp;
        [SerializeField]
        private UIButton btnShowHide;
        [SerializeField]
        private UIButton btnUpgrade;
        [SerializeField]
        private UIButton btnAddCost;
        [SerializeField]
        private Transform iconArea;

        [SerializeField]
        private UILabel lblPetTotalPower;
        [SerializeField]
        private UILabel lblPetExp;
        [SerializeField]
        private UISprite sptPetExp;
        [SerializeField]
        private UIButton btnPetLock;
        [SerializeField]
        private UIButton btnPetUpgrade;
        [SerializeField]
        private UIButton btnPetChange;

        [SerializeField]
        private GameObject[] heroPages;
        [SerializeField]
        private GameObject[] petPages;
        private Transform icon;
        /// <summary>
        /// Starts true, so the first show/hide press slides the panel out to x -590 and the next
        /// brings it back to x 0.
        /// </summary>
        private bool isShowed = true;

        public new PanelEquipmentHeroInfoVM viewModel
        {
            get
            {
                return (PanelEquipmentHeroInfoVM)base.viewModel;
            }
            set
            {
                base.viewModel = value;
            }
        }
        protected override void Start()
        {
            base.Start();
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblClassRank, viewModel, vm => vm.classRank);
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblClassExp, viewModel, vm => vm.classExp);
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblTotalPower, viewModel, vm => vm.totalPower);
            // The pet labels read the same classExp and totalPower members as the hero labels, so
            // both pages show the same strings.
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblPetExp, viewModel, vm => vm.classExp);
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblPetTotalPower, viewModel, vm => vm.totalPower);
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblHp, viewModel, vm => vm.hp);
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblAttack, viewModel, vm => vm.attack);
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblDefence, viewModel, vm => vm.defence);
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblSpeed, viewModel, vm => vm.speed);
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblCritC, viewModel, vm => vm.critC);
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblEAttack1, viewModel, vm => vm.eAttack1);
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblEAttack2, viewModel, vm => vm.eAttack2);
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblEAttack3, viewModel, vm => vm.eAttack3);
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblEAttack4, viewModel, vm => vm.eAttack4);
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblEAttack5, viewModel, vm => vm.eAttack5);
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblEDefence1, viewModel, vm => vm.eDefence1);
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblEDefence2, viewModel, vm => vm.eDefence2);
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblEDefence3, viewModel, vm => vm.eDefence3);
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblEDefence4, viewModel, vm => vm.eDefence4);
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblEDefence5, viewModel, vm => vm.eDefence5);
            this.Bind<PanelEquipmentHeroInfoVM, string>(lblCostLeft, viewModel, vm => vm.costLeft);
            // The float binding feeds OnFillAmountChanged, which reads expFillAmount back from the
            // view model because the handler takes no value.
            this.Bind<PanelEquipmentHeroInfoVM, float>(viewModel, vm => vm.expFillAmount, OnFillAmountChanged);

            Bind(btnShowHide, OnShowHide, "07_sfx/sfx generic click");
            Bind(btnUpgrade, viewModel.UpgradeCommand, "07_sfx/sfx generic click");
            Bind(btnAddCost, viewModel.AddCostCommand, "07_sfx/sfx generic click");
            Bind(btnPetLock, viewModel.LockPetCommand, "07_sfx/sfx generic click");
            Bind(btnPetChange, viewModel.ChangePetCommand, "07_sfx/sfx generic click");
            // btnUpgrade and btnPetUpgrade both raise UpgradeCommand, so the hero and pet pages
            // share one upgrade action.
            Bind(btnPetUpgrade, viewModel.UpgradeCommand, "07_sfx/sfx generic click");

            // icon is assigned only when pIconVM is not null; iconArea is activated either way.
            if (viewModel.pIconVM != null)
            {
                icon = viewModel.pIconVM.view.transform;
            }
            Helpers.SetParent(icon, iconArea, true, true, true, false);
            iconArea.gameObject.SetActive(true);

            // Sets the starting fill so both bars match expFillAmount before any change arrives,
            // then applies page visibility.
            OnFillAmountChanged();
            PagesControl();
            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
        }

        void Update()
        {
        }

        private void OnFillAmountChanged()
        {
            sptExp.fillAmount = viewModel.expFillAmount;
            // Both bars take the same value, so hero and pet pages stay in step whichever set is
            // visible.
            sptPetExp.fillAmount = viewModel.expFillAmount;
        }

        private void OnShowHide()
        {
            if (isShowed)
            {
                isShowed = false;
                // Tweens over 0.2 seconds to x -590 while keeping the current local y and setting
                // z to 0; from (0, 120, 0) it moves to (-590, 120, 0).
                TweenPosition.Begin(gameObject, 0.2f, new Vector3(-590f, transform.localPosition.y, 0f));
            }
            else
            {
                isShowed = true;
                TweenPosition.Begin(gameObject, 0.2f, new Vector3(0f, transform.localPosition.y, 0f));
            }
        }

        private void PagesControl()
        {
            // isHeroInfo true activates every hero page and hides every pet page, false does the
            // reverse; this runs only from Start, so a later change to isHeroInfo does not switch
            // pages here.
            for (int i = 0; i < heroPages.Length; i++)
            {
                heroPages[i].SetActive(viewModel.isHeroInfo);
            }
            for (int i = 0; i < petPages.Length; i++)
            {
                petPages[i].SetActive(!viewModel.isHeroInfo);
            }
        }
    }
}
