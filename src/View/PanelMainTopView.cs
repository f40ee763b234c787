using UnityEngine;
using System.Collections;
using View;
using ViewModel;
using System.Collections.Generic;

namespace View
{
    /// <summary>
    /// Main top panel control all top ui
    /// </summary>
    [View("05_Prefabs/UI/Global/panel main top")]
    public class PanelMainTopView : UIView
    {
        #region Inspector variables
        ///<summary> Represent main panel properties</summary>
        public new ViewModel.PanelMainTopVM viewModel { get => (ViewModel.PanelMainTopVM)base.viewModel; set => base.viewModel = value; }
        ///<summary> Represent player icon</summary>
        [SerializeField] UISprite spriteIcon;

        ///<summary> Represent player experience</summary>
        [SerializeField] UISprite spriteExp;

        ///<summary> Represent money percentage</summary>
        [SerializeField] UISprite sptMoney;

        ///<summary> Represent resource 1 percentage</summary>
        [SerializeField] UISprite sptRes1;

        ///<summary> Represent resource 2 percentage</summary>
        [SerializeField] UISprite sptRes2;

        ///<summary> Represent resource 3 percentage</summary>
        [SerializeField] UISprite sptRes3;

        ///<summary> Represent action point percentage</summary>
        [SerializeField] UISprite sptAp;

        ///<summary> Represent action point</summary>
        [SerializeField] AnimatedNumber anAp;

        ///<summary> Represent Shield sprite</summary>
        [SerializeField] UISprite sptShield;

        ///<summary> Represent player level label</summary>
        [SerializeField] UILabel lblLv;

        ///<summary> Represent player vip level</summary>
        [SerializeField] UILabel lblVip;

        ///<summary> Represent player fleet power</summary>
        [SerializeField] AnimatedNumber anMight;

        ///<summary> Represent money amount</summary>
        [SerializeField] AnimatedNumber anMoney;

        ///<summary> Represent resource 1 amount</summary>
        [SerializeField] AnimatedNumber anResource1;

        ///<summary> Represent resource 2 amount</summary>
        [SerializeField] AnimatedNumber anResource2;

        ///<summary> Represent resource 3 amount</summary>
        [SerializeField] AnimatedNumber anResource3;

        ///<summary> Represent gem or SC amount</summary>
        [SerializeField] UILabel lblGemAmount;

        ///<summary> Represent Vip button</summary>
        [SerializeField] UIButton btnVip;

        ///<summary> Represent Profile button</summary>
        [SerializeField] UIButton btnProfile;

        ///<summary> Represent Shop button</summary>
        [SerializeField] UIButton btnShop;

        ///<summary> Represent Settings button</summary>
        [SerializeField] UIButton btnSetting;

        ///<summary> Represent Battle button</summary>
        [SerializeField] UIButton btnBattle;

        ///<summary> Represent news button</summary>
        [SerializeField] UIButton btnNews;

        ///<summary> Represent dark trader button</summary>
        [SerializeField] UIButton btnDarkTrader;

        ///<summary> Represent event button</summary>
        [SerializeField] UIButton btnEvent;

        ///<summary> Represent bonus offer button</summary>
        [SerializeField] UIButton btnBonusOffer;

        ///<summary> Represent Fleet button</summary>
        [SerializeField] UIButton btnFleet;

        ///<summary> Represent Crew button</summary>
        [SerializeField] UIButton btnCrew;

        ///<summary> Represent Inventory button</summary>
        [SerializeField] UIButton btnInventory;

        ///<summary> Represent Quest button</summary>
        [SerializeField] UIButton btnQuest;

        ///<summary> Represent alliance button</summary>
        [SerializeField] UIButton btnAlliance;

        ///<summary> Represent mail button</summary>
        [SerializeField] UIButton btnMail;

        ///<summary> Represent map button</summary>
        [SerializeField] UIButton btnMap;

        ///<summary> Represent mining button</summary>
        [SerializeField] UIButton btnMining;

        ///<summary> Represent login button</summary>
        [SerializeField] UIButton btnLogin;

        ///<summary> Represent Auto button</summary>
        [SerializeField] UIButton btnAuto;

        ///<summary> Represent auto progress alert</summary>
        [SerializeField] GameObject progressAlert;

        ///<summary> Represent progress label</summary>
        [SerializeField] UILabel lblprogressAlert;

        ///<summary> Represent progress theatres root</summary>
        [SerializeField] UIGrid progressRoot;

        ///<summary> Represent notice root</summary>
        [SerializeField] UIGrid noticeRoot;

        ///<summary> Represent long notice root</summary>
        [SerializeField] UIGrid longNoticeRoot;

        ///<summary> Represent misc object</summary>
        [SerializeField] GameObject objMisc;

        ///<summary> Represent Unread mail</summary>
        [SerializeField] CounterView unreadMail;

        ///<summary> Represent Quest to collect</summary>
        [SerializeField] CounterView questReward;

        ///<summary> Represent request to help</summary>
        [SerializeField] CounterView memberHelp;

        ///<summary> Represent request to join alliance</summary>
        [SerializeField] CounterView joinAllianceRequest;

        ///<summary> Represent main camera</summary>
        Camera mainCamera;

        ///<summary> Represent alliance lock</summary>
        [SerializeField] UIButton btnAllianceLock;

        ///<summary> Represent alliance lock label</summary>
        [SerializeField] UILabel lblAllianceLock;

        ///<summary> Represent alliance lock object</summary>
        [SerializeField] GameObject objAllianceLock;

        ///<summary> Represent stage test icon button</summary>
        [SerializeField] UIButton btnStageTest;

        ///<summary> Represent manual test icon button</summary>
        [SerializeField] UIButton btnManualTest;

        ///<summary> Represent battle button highlight object</summary>
        [SerializeField] GameObject objHightlightBattleBtn;

        ///<summary> Represent fleet button highlight object</summary>
        [SerializeField] GameObject objHighlightFleetBtn;

        ///<summary> Represent crew button highlight object</summary>
        [SerializeField] GameObject objHighlightCrewBtn;

        ///<summary> Represent Bs Ready To LevelUp object</summary>
        [SerializeField] GameObject objBsReadyToLevelUp;

        ///<summary> Represent crew Ready To LevelUp object</summary>
        [SerializeField] GameObject objCrewReadyToLevelUp;

        ///<summary> Represent time left for event</summary>
        [SerializeField] UILabel lblEventTimeLeft;

        ///<summary> Represent time left for shield</summary>
        [SerializeField] UILabel lblShieldTimeLeft;

        ///<summary> Represent shield button</summary>
        [SerializeField] UIButton btnShield;

        ///<summary> Represent DrawLot button</summary>
        [SerializeField] UIButton btnDrawLot;

        ///<summary> Represent time left for DrawLot</summary>
        [SerializeField] UILabel lblTimeLeftToDrawLot;

        ///<summary> Represent user have free DrawLot</summary>
        [SerializeField] GameObject objFreeDrawlot;

        ///<summary> Represent object that contain ap description</summary>
        [SerializeField] GameObject objApDesc;

        ///<summary> Represent ap description button</summary>
        [SerializeField] UIButton btnAPDesc;

        ///<summary> Represent ap description button to close</summary>
        [SerializeField] UIButton btnAPDescClose;

        ///<summary> Represent active fleet button</summary>
        [SerializeField] GameObject objActiveFleetBtn;

        ///<summary> Represent active crew button</summary>
        [SerializeField] GameObject objActiveCrewBtn;

        ///<summary> Represent active inventory button</summary>
        [SerializeField] GameObject objActiveInventoryBtn;

        ///<summary> Represent active quest button</summary>
        [SerializeField] GameObject objActiveQuestBtn;

        ///<summary> Represent active guild button</summary>
        [SerializeField] GameObject objActiveGuildBtn;

        ///<summary> Represent active mail button</summary>
        [SerializeField] GameObject objActiveMailBtn;

        ///<summary> Represent time limited offer icon button</summary>
        [SerializeField] UIButton btnTimeLimitedOffer;

        ///<summary> Represent time left for sale for time limited offer</summary>
        [SerializeField] UILabel lblTimeLeftForTimeLimitedOffer;

        ///<summary> Represent money button</summary>
        [SerializeField] UIButton btnMoney;

        ///<summary> Represent resource 1 button</summary>
        [SerializeField] UIButton btnRes1;

        ///<summary> Represent resource 2 button</summary>
        [SerializeField] UIButton btnRes2;

        ///<summary> Represent resource 3 button</summary>
        [SerializeField] UIButton btnRes3;

        ///<summary> Represent resource 1 View</summary>
        [SerializeField] ResourceTipView res1TipView;

        ///<summary> Represent resource 2 tip View</summary>
        [SerializeField] ResourceTipView res2TipView;

        ///<summary> Represent resource 3 tip View</summary>
        [SerializeField] ResourceTipView res3TipView;

        ///<summary> Represent money tip View</summary>
        [SerializeField] ResourceTipView moneyTipView;

        ///<summary> Represent event shard sprite</summary>
        [SerializeField] UISprite sptEventShard;

        ///<summary> Represent event symbol object</summary>
        [SerializeField] GameObject objEventSymbol;

        ///<summary> Represent skip tutorial button</summary>
        [SerializeField] UIButton btnSkipTutorial;

        ///<summary> Represent alliance leaderboard button</summary>
        [SerializeField] UIButton btnAllianceLeaderboard;

        ///<summary> Represent hint button</summary>
        [SerializeField] UIButton btnHint;

        ///<summary> Represent alliance help btn</summary>
        [SerializeField] UIButton btnAllianceHelp;

        ///<summary> Represent lbl dark Trader </summary>
        [SerializeField] UILabel lblDarkTrader;

        ///<summary> Represent button stop fire</summary>
        [SerializeField] UIButton btnStopFire;

        ///<summary> Represent time left during fire</summary>
        [SerializeField] UILabel lblFireStopAt;

        ///<summary> Represent fire warning object</summary>
        [SerializeField] GameObject objFireWarning;

        ///<summary> Represent fire warning label</summary>
        [SerializeField] UILabel lblFireWarning;
        #endregion

        #region Private variables
        ///<summary> Represent counter of notice</summary>
        int noticeCount = 0;

        ///<summary> Represent counter of long notice</summary>
        int longNoticeCount = 0;

        static EventDelegate.Callback dcc;
        static EventDelegate.Callback dcd;
        #endregion

        #region Protected methods
        /// <summary>
        /// Invoke on main panel start
        /// </summary>
        protected override void Start()
        {
            base.Start();

            // Camera.main is read once here. A camera tagged as main later is not picked up, and a
            // null result makes the camera toggle do nothing.
            mainCamera = Camera.main;

            // These buttons start hidden. Binding their clicks below does not show them, and
            // nothing in this class turns them on.
            btnAuto.gameObject.SetActive(false);
            btnStageTest.gameObject.SetActive(false);
            btnManualTest.gameObject.SetActive(false);

            Bind(btnAlliance, viewModel.Alliance);
            
            this.Bind(spriteIcon, viewModel, vm => vm.icon);
            this.Bind(lblLv, viewModel, vm => vm.lv, true);
            this.Bind(viewModel, vm => vm.ap, UpdateAp);
            this.Bind(viewModel, vm => vm.coinAmount, UpdateCoinAmount);
            this.Bind(viewModel, vm => vm.gemAmount, UpdateGemAmount);
            this.Bind(viewModel, vm => vm.resource1, UpdateResource1);
            this.Bind(viewModel, vm => vm.resource2, UpdateResource2);
            this.Bind(viewModel, vm => vm.resource3, UpdateResource3);
            this.Bind(viewModel, vm => vm.might, UpdateMight);
            this.Bind(viewModel, vm => vm.vip, UpdateVip);
            this.Bind(viewModel, vm => vm.notice, DisplayNotice);
            this.Bind(viewModel, vm => vm.longNotice, DisplayLongNotice);
            Bind(btnProfile, viewModel.Profile);
            Bind(btnShop, viewModel.Shop);
            Bind(btnSetting, viewModel.Setting);

            Bind(btnNews, viewModel.News);
            Bind(btnBonusOffer, viewModel.BonusOffer);
            Bind(btnFleet, viewModel.Fleet);
            Bind(btnCrew, viewModel.Crew);
            Bind(btnInventory, viewModel.Inventory);
            Bind(btnMining, viewModel.Mining);
            Bind(btnQuest, viewModel.Quest);
            Bind(btnMail, viewModel.Mail);
            Bind(btnLogin, viewModel.Login);
            Bind(btnVip, viewModel.Vip);
            Bind(btnBattle, viewModel.Battle);
            Bind(btnAuto, viewModel.ToggleAuto);
            Bind(btnDarkTrader, viewModel.DarkTrader);
            Bind(btnEvent, viewModel.Event);

            Bind(btnAllianceLock, viewModel.AllianceLock);
            this.Bind(lblAllianceLock, viewModel, vm => vm.lblAllianceLock, true);
            Bind(btnStageTest, () => {
                ViewModel.AppVM.LoadLevel("StageTest", true, true);
            });
            Bind(btnManualTest, () => {
                ViewModel.AppVM.LoadLevel("BattleBalance", true, true);
            });
            Bind(btnDrawLot, viewModel.DrawLot);
            this.Bind(viewModel, vm => vm.sptDrawLot, UpdateSptDrawLot);
            Bind(btnAPDesc, viewModel.APDesc);
            Bind(btnMoney, viewModel.Money);
            Bind(btnRes1, viewModel.Res1);
            Bind(btnRes2, viewModel.Res2);
            Bind(btnRes3, viewModel.Res3);
            Bind(btnHint, viewModel.Hint);
            Bind(btnStopFire,viewModel.StopFire);
            this.Bind(lblFireStopAt, viewModel, vm => vm.timeLeftForFIre, true);
            this.Bind(btnStopFire.gameObject, viewModel, vm => vm.showFireBtn);
            Bind(btnAPDescClose, viewModel.APDescClose);
            this.Bind(objApDesc, viewModel, vm => vm.apDesc);
            this.Bind(viewModel, vm => vm.expPercent, OnExpChanged);
            this.Bind(viewModel, vm => vm.panelProgressVms, OnUpdateProgressVM);
            this.Bind(viewModel, vm => vm.hideMainCamera, OnUpdateMainCamera);
            this.Bind(viewModel, vm => vm.moneyPercent, UpdateMoneyPercent);
            this.Bind(viewModel, vm => vm.res1Percent, UpdateRes1Percent);
            this.Bind(viewModel, vm => vm.res2Percent, UpdateRes2Percent);
            this.Bind(viewModel, vm => vm.res3Percent, UpdateRes3Percent);
            this.Bind(viewModel, vm => vm.apPercent, UpdateApPercent);
            this.Bind(objMisc, viewModel, vm => vm.showMisc);
            this.Bind(viewModel, vm => vm.skyBox, UpdateSkyBox);
            this.Bind(objAllianceLock, viewModel, vm => vm.showAllianceLocked);
            this.Bind(objHightlightBattleBtn, viewModel, vm => vm.highlightBattleBtn);
            this.Bind(objHighlightFleetBtn, viewModel, vm => vm.highlightFleetBtn);
            this.Bind(objHighlightCrewBtn, viewModel, vm => vm.highlightCrewBtn);
            this.Bind(objBsReadyToLevelUp, viewModel, vm => vm.bsReadyToLevelUp);
            this.Bind(objCrewReadyToLevelUp, viewModel, vm => vm.crewReadyToLevelUp);
            this.Bind(objFreeDrawlot, viewModel, vm => vm.freeDrawLot);
            this.Bind(objActiveFleetBtn, viewModel, vm => vm.activeFleet);
            this.Bind(objActiveCrewBtn, viewModel, vm => vm.activeCrew);
            this.Bind(objActiveInventoryBtn, viewModel, vm => vm.activeInventory);
            this.Bind(objActiveQuestBtn, viewModel, vm => vm.activeQuest);
            this.Bind(objActiveGuildBtn, viewModel, vm => vm.activeGuild);
            this.Bind(objActiveMailBtn, viewModel, vm => vm.activeMail);
            this.Bind(viewModel, vm => vm.hideBattleBtn, HideBattleButton);
            this.Bind(btnEvent.gameObject, viewModel, vm => vm.eventAvailable);
            this.Bind(lblEventTimeLeft, viewModel, vm => vm.timeLeftForUsrSchedule, true);
            this.Bind(viewModel, vm => vm.timeLeftForShield, UpdateShield);
            this.Bind(lblTimeLeftToDrawLot, viewModel, vm => vm.timeLeftToDrawLot, true);
            this.Bind(lblDarkTrader, viewModel, vm => vm.timeLeftForDarkTrader, true);
            Bind(btnShield, viewModel.Shield);
            this.Bind(lblTimeLeftForTimeLimitedOffer, viewModel, vm => vm.timeLeftForTimeLimitedOffer, true);
            Bind(btnTimeLimitedOffer, viewModel.TimeLimitedOffer);
            this.Bind(btnTimeLimitedOffer.gameObject, viewModel, vm => vm.activeTimeLimitefOffer);
            // The content and the show flag of each tip drive the same update method, so a change
            // to either one refreshes both the text and the visibility.
            this.Bind(viewModel, vm => vm.resourcesTipRes1, UpdateTipRes1);
            this.Bind(viewModel, vm => vm.resourcesTipRes2, UpdateTipRes2);
            this.Bind(viewModel, vm => vm.resourcesTipRes3, UpdateTipRes3);
            this.Bind(viewModel, vm => vm.resourcesTipMoney, UpdateTipMoney);
            this.Bind(viewModel, vm => vm.showTipRes1, UpdateTipRes1);
            this.Bind(viewModel, vm => vm.showTipRes2, UpdateTipRes2);
            this.Bind(viewModel, vm => vm.showTipRes3, UpdateTipRes3);
            this.Bind(viewModel, vm => vm.showTipMoney, UpdateTipMoney);
            this.Bind(sptEventShard, viewModel, vm => vm.eventShard);
            this.Bind(objEventSymbol, viewModel, vm => vm.eventActive);
            Bind(btnSkipTutorial, viewModel.SkipTutorial);
            this.Bind(btnSkipTutorial.gameObject, viewModel, vm => vm.canSkipTutorial);
            this.Bind(btnAllianceHelp.gameObject, viewModel, vm => vm.showMemberHelpBtn);
            Bind(btnAllianceHelp, viewModel.GetMembersNeedHelp);
            // canSkipTutorial drives two things: the skip button shows when it is true, and the
            // hint button shows when it is false. So exactly one of the two is visible.
            this.Bind(viewModel, vm => vm.canSkipTutorial, UpdateHintBtn);
            Bind(btnAllianceLeaderboard, viewModel.AllianceLeaderboard);
            // The fire warning and the stop fire button share showFireBtn, so they always appear
            // and hide together.
            this.Bind(objFireWarning, viewModel, vm => vm.showFireBtn);
            this.Bind(lblFireWarning, viewModel, vm => vm.fireWarningText, true);
            this.Bind(viewModel, vm => vm.joinAllianceReqCount, UpdateRequestCount);
            
            // The counter badges take child view models from the panel's view model and update
            // from those, not through bindings here.
            unreadMail.ChangeVM(viewModel.unreadMailVm);
            questReward.ChangeVM(viewModel.questRewardVm);
            memberHelp.ChangeVM(viewModel.helpCountVm);

            // Pushes every current value once so the panel is correct from the first frame. Each
            // binding above only reacts when its value changes.
            OnExpChanged();
            OnUpdateProgressVM();
            UpdateMoneyPercent();
            UpdateRes1Percent();
            UpdateRes2Percent();
            UpdateRes3Percent();
            UpdateMight();
            UpdateCoinAmount();
            UpdateGemAmount();
            UpdateResource1();
            UpdateResource2();
            UpdateResource3();
            UpdateVip();
            UpdateSptDrawLot();
            UpdateHintBtn();
            UpdateSkyBox();
            UpdateApPercent();
            UpdateAp();
            UpdateShield();
            HideBattleButton();
            // Tips are refreshed 0.05 s later so the tip views can get their view models first. If
            // a tip is shown and its view model is still null, the update schedules one more
            // content attempt 0.1 s later.
            Invoke(nameof(UpdateTipRes1), 0.05f);
            Invoke(nameof(UpdateTipRes2), 0.05f);
            Invoke(nameof(UpdateTipRes3), 0.05f);
            Invoke(nameof(UpdateTipMoney), 0.05f);
            // Polls every 0.5 s, starting 0.5 s after start, until the view model manages to
            // create the rewards panel. If it never succeeds, polling goes on for as long as this
            // object runs coroutines.
            StartCoroutine(TryCreateRewards());
            // Waits one fixed update before writing the count so joinAllianceRequest can receive
            // its view model first. If it is still null then, the count is skipped until
            // joinAllianceReqCount changes.
            StartCoroutine(UpdateRequestCountAsync());
        }
        #endregion

        #region Private methods
        ///<summary> Function to update Battle and Event button while in battle</summary>
        private void HideBattleButton()
        {
            // The battle and event buttons hide together while hideBattleBtn is true. Note that
            // btnEvent is also bound to eventAvailable, so whichever update ran last decides its
            // visibility.
            btnBattle.gameObject.SetActive(!viewModel.hideBattleBtn);
            btnEvent.gameObject.SetActive(!viewModel.hideBattleBtn);
        }

        ///<summary> Function to update hint button</summary>
        private void UpdateHintBtn()
        {
            btnHint.gameObject.SetActive(!viewModel.canSkipTutorial);
        }

        ///<summary> Function to update drawlot icon</summary>
        private void UpdateSptDrawLot()
        {
            // All three button states use the same sprite, so the draw lot icon does not change on
            // hover or press.
            btnDrawLot.normalSprite = viewModel.sptDrawLot;
            btnDrawLot.hoverSprite = viewModel.sptDrawLot;
            btnDrawLot.pressedSprite = viewModel.sptDrawLot;
        }

        ///<summary> Function to update request count badge</summary>
        IEnumerator UpdateRequestCountAsync()
        {
            yield return new WaitForFixedUpdate();
            UpdateRequestCount();
        }

        ///<summary> Function to update request count badge</summary>
        private void UpdateRequestCount()
        {
            // joinAllianceRequest is not given a view model in Start, unlike the other counters,
            // so the count is only written once one exists.
            if(joinAllianceRequest.viewModel == null)
                return;
            joinAllianceRequest.viewModel.countI = viewModel.joinAllianceReqCount;
        }

        ///<summary> Function to try to create reward box after 0.5 second</summary>
        IEnumerator TryCreateRewards()
        {
            yield return new WaitForSeconds(0.5f);
            // TryCreatePanelRewards returning false means "not yet", so the loop waits another 0.5
            // s and tries again; true ends the coroutine.
            while(!viewModel.TryCreatePanelRewards())
            {
                yield return new WaitForSeconds(0.5f);
            }
        }

        ///<summary> Function to update first resource tip view</summary>
        private void UpdateTipRes1()
        {
            if(res1TipView.viewModel != null)
            {
                res1TipView.viewModel.UpdateContent(viewModel.resourcesTipRes1);
            }
            else if(viewModel.showTipRes1)
            {
                // This is invoked by method name as a string, so renaming UpdateTipRes1Content
                // breaks it silently. There is only one retry; if the view model is still null
                // then, the content waits for the next change of resourcesTipRes1 or showTipRes1.
                Invoke("UpdateTipRes1Content", 0.1f);
            }
            res1TipView.gameObject.SetActive(viewModel.showTipRes1);
        }

        /// <summary>
        /// This is the target of the delayed string Invoke in UpdateTipRes1. It rechecks for null
        /// because the view model may still be missing after the delay.
        /// </summary>
        private void UpdateTipRes1Content()
        {
            if(res1TipView.viewModel != null)
                res1TipView.viewModel.UpdateContent(viewModel.resourcesTipRes1);
        }

        ///<summary> Function to update second resource tip view</summary>
        private void UpdateTipRes2()
        {
            if(res2TipView.viewModel != null)
            {
                res2TipView.viewModel.UpdateContent(viewModel.resourcesTipRes2);
            }
            else if(viewModel.showTipRes2)
            {
                // This is invoked by method name as a string, so renaming UpdateTipRes2Content
                // breaks it silently, and only one retry is made.
                Invoke("UpdateTipRes2Content", 0.1f);
            }
            res2TipView.gameObject.SetActive(viewModel.showTipRes2);
        }

        private void UpdateTipRes2Content()
        {
            if(res2TipView.viewModel != null)
                res2TipView.viewModel.UpdateContent(viewModel.resourcesTipRes2);
        }

        ///<summary> Function to update third resource tip view</summary>
        private void UpdateTipRes3()
        {
            if(res3TipView.viewModel != null)
            {
                res3TipView.viewModel.UpdateContent(viewModel.resourcesTipRes3);
            }
            else if(viewModel.showTipRes3)
            {
                // This is invoked by method name as a string, so renaming UpdateTipRes3Content
                // breaks it silently, and only one retry is made.
                Invoke("UpdateTipRes3Content", 0.1f);
            }
            res3TipView.gameObject.SetActive(viewModel.showTipRes3);
        }

        private void UpdateTipRes3Content()
        {
            if(res3TipView.viewModel != null)
                res3TipView.viewModel.UpdateContent(viewModel.resourcesTipRes3);
        }

        ///<summary> Function to update money tip view</summary>
        private void UpdateTipMoney()
        {
            moneyTipView.gameObject.SetActive(viewModel.showTipMoney);
            if(moneyTipView.viewModel != null)
            {
                moneyTipView.viewModel.UpdateContent(viewModel.resourcesTipMoney);
            }
            else if(viewModel.showTipMoney)
            {
                // This is invoked by method name as a string, so renaming UpdateTipMoneyContent
                // breaks it silently, and only one retry is made.
                Invoke("UpdateTipMoneyContent", 0.1f);
            }
        }

        private void UpdateTipMoneyContent()
        {
            if(moneyTipView.viewModel != null)
                moneyTipView.viewModel.UpdateContent(viewModel.resourcesTipMoney);
        }

        ///<summary> Function to update time remaining in shield</summary>
        private void UpdateShield()
        {
            lblShieldTimeLeft.text = viewModel.timeLeftForShield;
            // The shield state is read from the displayed text. The view model must set
            // timeLeftForShield to exactly Language.Get("Off") for the off sprite to appear; any
            // other text counts as shielded.
            if (viewModel.timeLeftForShield == Language.Get("Off"))
                sptShield.spriteName = "v8_map_btn_shield2";
            else
                sptShield.spriteName = "v8_map_btn_shield1";

            // Only the normal state sprite follows the shield. The hover and pressed sprites keep
            // whatever the prefab set.
            btnShield.normalSprite = sptShield.spriteName;
        }

        ///<summary> Function to update actions point amount</summary>
        private void UpdateAp()
        {
            anAp.SetValue(viewModel.ap);
        }

        ///<summary> Function to update actions point percentage</summary>
        private void UpdateApPercent()
        {
            // fillAmount is a 0 to 1 fraction, so apPercent must come as a fraction. For example,
            // 0.4 fills 40 percent of the gauge.
            sptAp.fillAmount = viewModel.apPercent;
        }

        ///<summary> Function to update skybox</summary>
        private void UpdateSkyBox()
        {
            // The skybox name is appended to this Resources path. For example, "space1" loads
            // "02_Materials/Skyboxes/space1". A name with no matching asset loads null and leaves
            // the scene without a skybox.
            RenderSettings.skybox = (Material)Resources.Load ("02_Materials/Skyboxes/" + viewModel.skyBox);
        }

        ///<summary> Function to update money percentage</summary>
        private void UpdateMoneyPercent()
        {
            // moneyPercent is a 0 to 1 fraction; a value of 1 shows a full gauge.
            sptMoney.fillAmount = viewModel.moneyPercent;
        }

        ///<summary> Function to update resource 1 percentage</summary>
        private void UpdateRes1Percent()
        {
            sptRes1.fillAmount = viewModel.res1Percent;
        }

        ///<summary> Function to update resource 2 percentage</summary>
        private void UpdateRes2Percent()
        {
            sptRes2.fillAmount = viewModel.res2Percent;
        }

        ///<summary> Function to update resource 3 percentage</summary>
        private void UpdateRes3Percent()
        {
            sptRes3.fillAmount = viewModel.res3Percent;
        }

        ///<summary> Function to update main camera enable</summary>
        private void OnUpdateMainCamera()
        {
            // Camera.main is null when no enabled camera carries the MainCamera tag, so the toggle
            // is skipped in that case.
            if(mainCamera != null)
                mainCamera.enabled = !viewModel.hideMainCamera;
        }

        ///<summary> Function to update money amount</summary>
        private void UpdateCoinAmount()
        {
            anMoney.SetValue(viewModel.coinAmount);
        }

        ///<summary> Function to update gem amount</summary>
        private void UpdateGemAmount()
        {
            // N0 adds group separators and drops decimals under the current culture. For example,
            // 1234567 shows as "1,234,567" in English.
            lblGemAmount.text = string.Format("{0:N0}", viewModel.gemAmount);
        }

        ///<summary> Function to update resource 1 amount</summary>
        private void UpdateResource1()
        {
            anResource1.SetValue(viewModel.resource1);
        }

        ///<summary> Function to update resource 2 amount</summary>
        private void UpdateResource2()
        {
            anResource2.SetValue(viewModel.resource2);
        }

        ///<summary> Function to update resource 3 amount</summary>
        private void UpdateResource3()
        {
            anResource3.SetValue(viewModel.resource3);
        }

        ///<summary> Function to update might amount</summary>
        private void UpdateMight()
        {
            anMight.SetValue(viewModel.might);
        }

        ///<summary> Function to update vip level</summary>
        private void UpdateVip()
        {
            // The localized text for "VIP {0}" is used as the format string, so every translation
            // must keep the {0} placeholder for the level.
            lblVip.text = string.Format(Language.Get ("VIP {0}"), viewModel.vip);
        }

        ///<summary> Function to update exp fill amount</summary>
        private void OnExpChanged()
        {
            spriteExp.fillAmount = viewModel.expPercent;
        }

        ///<summary> Function to update progress theatre object</summary>
        private void OnUpdateProgressVM()
        {
            // The alert badge shows the number of progress entries and hides when the list is
            // empty.
            progressAlert.SetActive(viewModel.panelProgressVms.Count > 0);
            lblprogressAlert.text = viewModel.panelProgressVms.Count.ToString();

            // The grid is disabled while the progress views are moved under it, then enabled
            // again. Each time, every view in the list is reparented, including views already
            // placed there.
            progressRoot.gameObject.SetActive(false);

            foreach(ViewModel.PanelProgressVM i in viewModel.panelProgressVms)
            {
                Helpers.SetParent(i.view.transform, progressRoot.transform);
                progressRoot.Reposition();
            }

            // Requests another layout on the grid's next update, after all the children are in
            // place.
            progressRoot.repositionNow = true;
            progressRoot.gameObject.SetActive(true);
        }

        ///<summary> Function to update main notice displaying to user</summary>
        private void DisplayNotice()
        {
            // An empty notice is ignored, so the view model can clear the text without spawning a
            // panel.
            if(viewModel.notice.Length > 0)
            {
                // The "effect pool" pool must hold prefabs named "panel notice" and "panel long
                // notice". Spawned panels are reused from the pool, not created fresh each time.
                Transform prefab = PathologicalGames.PoolManager.Pools["effect pool"].prefabs["panel notice"];
                Transform ob = PathologicalGames.PoolManager.Pools["effect pool"].Spawn(prefab);
                ob.parent = noticeRoot.transform;
                ob.localPosition = new Vector3(0, 0, 0);
                ++noticeCount;
                // The running count is padded to six digits so names sort as text in spawn order.
                // For example, 9 becomes "000009" and sorts before "000010". Past 999999 the name
                // grows a seventh digit and that order breaks.
                ob.name = string.Format("{0:D6}", noticeCount);
                // true: the top bar may be hidden (the fleet map hides it) when a notice comes.
                UILabel l = ob.GetComponentInChildren<UILabel>(true);
                l.text = viewModel.notice;
                Helpers.SetParent(ob, noticeRoot.transform);

                // Lays the grid out at once and flags it to lay out again on its next update.
                noticeRoot.Reposition();
                noticeRoot.repositionNow = true;

                // Every notice shown here is also added to chat as a system message.
                ViewModel.ChatVM.instance.AddSystemMessage(l.text);
            }
        }

        /// <summary>Call to update grid position on notice end</summary>
        private void NoticeEnd()
        {
            // Only flags the grid to lay out again on its next update.
            noticeRoot.repositionNow = true;
        }

        ///<summary> Function to update displaying long notice to user</summary>
        private void DisplayLongNotice()
        {
            // An empty long notice is ignored, the same as in DisplayNotice.
            if(viewModel.longNotice.Length > 0)
            {
                Transform prefab = PathologicalGames.PoolManager.Pools["effect pool"].prefabs["panel long notice"];
                Transform ob = PathologicalGames.PoolManager.Pools["effect pool"].Spawn(prefab);
                ob.parent = longNoticeRoot.transform;
                ob.localPosition = new Vector3(0, 0, 0);
                ++longNoticeCount;
                // Long notices have their own counter, padded to six digits, so they sort in spawn
                // order within their own grid.
                ob.name = string.Format("{0:D6}", longNoticeCount);
                UILabel l = ob.GetComponentInChildren<UILabel>();
                l.text = viewModel.longNotice;
                Helpers.SetParent(ob, longNoticeRoot.transform);

                longNoticeRoot.Reposition();
                longNoticeRoot.repositionNow = true;

                // Every long notice is also added to chat as a system message.
                ViewModel.ChatVM.instance.AddSystemMessage(l.text);
            }
        }

        ///<summary> Call to update grid position on long notice end</summary>
        private void LongNoticeEnd()
        {
            // Only flags the long notice grid to lay out again on its next update.
            longNoticeRoot.repositionNow = true;
        }
        #endregion
    }
}
