/*
 * Runs the main submap overlay. Start binds the navigation buttons to UiSubmapVM commands,
 * subscribes update methods to view model properties, and then calls those methods once. Sprites
 * come from two collections: a common one loaded in Start, and a land one loaded by
 * LoadLandSprites once tilePrefix is set. The quest aid icon is looked up in the common collection
 * first, then in the land one. The planet status detail is a recycled list: wrapContentStatus
 * calls UpdateStatus for each item, which pushes the matching planetStatus entry into a
 * PlanetValView from planetVals. Every frame, Update turns the arrow sprite using the direction
 * from followObject to the mothership button.
 */
using System.Collections.Generic;
using UBootstrap;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/SubMap/ui submap")]
    public class UiSubmapView : UIView
    {
        #region Widget

        #region Properties
        [SerializeField] private UIButton btnLogin;
        [SerializeField] private UIButton btnCapital;
        [SerializeField] private UIButton btnMothership;
        [SerializeField] private UIButton btnHome;
        [SerializeField] private UIButton btnGalaxy;
        [SerializeField] private UIButton btnManageFleet;
        [SerializeField] private UIButton btnTakeOff;
        [SerializeField] private UISprite sptArrow;
        [SerializeField] private UIFollowObject followObject;
        [SerializeField] private GameObject objQuestAid;
        [SerializeField] private UIButton btnQuestAid;
        [SerializeField] private UILabel lblQuestAid;
        [SerializeField] private SpriteRenderer sptQuestAidIcon;
        [SerializeField] private GameObject objHighlightInternal;

        [SerializeField] private UIButton btnPlanetStatus;
        [SerializeField] private UISprite sptPlanetStatus;
        [SerializeField] private UILabel lblPlanetStatus;
        [SerializeField] private UIGrid gridStatus;
        [SerializeField] private UIWrapContentMF wrapContentStatus;
        [SerializeField] private List<PlanetValView> planetVals;
        [SerializeField] private GameObject objPlanetStatusDetail;

        [SerializeField] private UIButton btnToggleHome;
        [SerializeField] private UIToggle toggleHome;

        [SerializeField] private UIButton btnMiniMap;
        [SerializeField] private UIButton btnReputation;
        [SerializeField] private UIButton btnReputationClose;
        [SerializeField] private GameObject objReputation;

        [SerializeField] private UILabel lblReputationShort;
        [SerializeField] private UILabel lblReputationLevel;
        [SerializeField] private UILabel lblReputationPoint;
        #endregion

        #endregion

        #region View

        public new UiSubmapVM viewModel
        {
            get { return (UiSubmapVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            SpriteCollectionManager.CreateInstance();
            // This must be loaded before UpdateQuestAidIcon runs, because that method reads it
            // without checking.
            this.spriteCollection = SpriteCollectionManager.Instance.GetCollection("05_Prefabs/UI/SubMap/SubMapCollection_common");

            Bind(btnLogin, viewModel.Login);
            Bind(btnCapital, viewModel.Capital);
            Bind(btnMothership, viewModel.Mothership);
            Bind(btnHome, viewModel.Home);
            Bind(btnGalaxy, viewModel.Galaxy);
            Bind(btnManageFleet, viewModel.ManageFleet);
            Bind(btnTakeOff, viewModel.TakeOff);

            this.Bind(viewModel, vm => vm.loginDone, UpdateLogin);
            this.Bind(viewModel, vm => vm.mothership, UpdateMothership);

            this.Bind(objQuestAid, viewModel, vm => vm.questAid);
            this.Bind(lblQuestAid, viewModel, vm => vm.questAidInstruction);
            this.Bind(viewModel, vm => vm.questAidIcon, UpdateQuestAidIcon);

            this.Bind(objHighlightInternal, viewModel, vm => vm.highlightInternalBtn);
            this.Bind(viewModel, vm => vm.highlightInternalBtn, UpdateHighlightBtn);
            this.Bind(viewModel, vm => vm.showPlanetStatusDetail, UpdateStatusDetail);
            Bind(btnPlanetStatus, viewModel.TogglePlanetStatusDetail);
            this.Bind(lblPlanetStatus, viewModel, vm => vm.planetStatusName);

            Bind(btnReputation, viewModel.ToggleReputation);
            Bind(btnReputationClose, viewModel.CloseReputation);
            this.Bind(lblReputationShort, viewModel, vm => vm.reputationShort);
            this.Bind(lblReputationLevel, viewModel, vm => vm.reputationLevel);
            this.Bind(lblReputationPoint, viewModel, vm => vm.reputationPoint);
            this.Bind(viewModel, vm => vm.showReputation, UpdateReputation);

            this.Bind(viewModel, vm => vm.planetStatusIcon, UpdatePlanetStatus);

            // A change to tilePrefix triggers loading of the land collection.
            this.Bind(viewModel, vm => vm.tilePrefix, LoadLandSprites);
            Bind(btnMiniMap, viewModel.MiniMap);
            // The mothership button's object is bound to landed, so that button follows the landed
            // state.
            this.Bind(btnMothership.gameObject, viewModel, vm => vm.landed);

            Bind(btnQuestAid, viewModel.QuestAid);

            // The update methods run once directly so the overlay matches the view model before
            // any change notification. The land collection loads first, so the quest aid icon
            // can be found in it.
            LoadLandSprites();
            UpdateQuestAidIcon();
            UpdateLogin();
            UpdateMothership();
            UpdateStatusDetail();
            UpdatePlanetStatus();
            UpdateReputation();
            // Set after the first UpdateStatusDetail call, so that reset does not go through
            // UpdateStatus.
            this.wrapContentStatus.onInitializeItem = UpdateStatus;

            this.wrapContentStatus.minIndex = 0;
            // With 4 status entries maxIndex is 3. With none it is -1, which is below minIndex 0,
            // so UpdateStatus treats every index as out of range.
            this.wrapContentStatus.maxIndex = viewModel.planetStatus.Count - 1;

        }

        /// <summary>
        /// Loads the land collection at most once. It is skipped while tilePrefix is empty or a
        /// collection is already held, so a later prefix change keeps the first one. A prefix p
        /// loads "05_Prefabs/UI/SubMap/SubMapCollection_p".
        /// </summary>
        public void LoadLandSprites()
        {
            if (viewModel.tilePrefix != string.Empty && this.spriteCollectionLand == null)
            {
                SpriteCollectionManager.CreateInstance();
                var ret = string.Format("05_Prefabs/UI/SubMap/SubMapCollection_{0}", viewModel.tilePrefix);
                this.spriteCollectionLand = SpriteCollectionManager.Instance.GetCollection(ret);
            }
        }

        /// <summary>
        /// The full reputation panel and the short label are mutually exclusive: showing one hides
        /// the other.
        /// </summary>
        private void UpdateReputation()
        {
            objReputation.SetActive(viewModel.showReputation);
            lblReputationShort.gameObject.SetActive(!viewModel.showReputation);
        }

        /// <summary>
        /// Only turns the home toggle on. Set(!value) here always means Set(true), and a false
        /// highlight never switches the toggle off.
        /// </summary>
        private void UpdateHighlightBtn()
        {
            if (viewModel.highlightInternalBtn && !this.toggleHome.value)
            {
                this.toggleHome.Set(!this.toggleHome.value);
            }
        }

        /// <summary>
        /// An empty icon hides the status sprite but leaves the button's last normalSprite in
        /// place. A non-empty name goes to both the button and the sprite.
        /// </summary>
        private void UpdatePlanetStatus()
        {
            if (viewModel.planetStatusIcon == string.Empty)
            {
                sptPlanetStatus.gameObject.SetActive(false);
            }
            else
            {
                sptPlanetStatus.gameObject.SetActive(true);
                btnPlanetStatus.normalSprite = viewModel.planetStatusIcon;
                this.sptPlanetStatus.spriteName = viewModel.planetStatusIcon;
            }
        }

        /// <summary>
        /// Refreshes maxIndex whenever the detail opens, since planetStatus may have changed size,
        /// then resets the wrap content so its items are filled again.
        /// </summary>
        private void UpdateStatusDetail()
        {
            this.objPlanetStatusDetail.SetActive(viewModel.showPlanetStatusDetail);
            if (viewModel.showPlanetStatusDetail)
            {
                wrapContentStatus.maxIndex = viewModel.planetStatus.Count - 1;
                wrapContentStatus.ForceResetContent();
            }
        }

        /// <summary>
        /// wrapIndex picks the recycled PlanetValView and realIndex picks the data entry. With 3
        /// entries, maxIndex is 2, so realIndex 3 is ignored. planetVals must hold an entry for
        /// every wrapIndex the wrap content reports.
        /// </summary>
        private void UpdateStatus(GameObject go, int wrapIndex, int realIndex)
        {
            var isInRange = realIndex >= wrapContentStatus.minIndex && realIndex <= wrapContentStatus.maxIndex;
            if (isInRange)
            {
                planetVals[wrapIndex].viewModel.UpdateContent(viewModel.planetStatus[realIndex]);
            }
        }

        /// <summary>
        /// Looks the icon up in the common collection, then in the land one if it is loaded. When
        /// neither has it, the sprite is whatever the last lookup returned. The scale is always
        /// reapplied from questAidIconScale.
        /// </summary>
        private void UpdateQuestAidIcon()
        {
            this.sptQuestAidIcon.sprite = this.spriteCollection.GetSprite(viewModel.questAidIcon);
            if (this.sptQuestAidIcon.sprite == null && this.spriteCollectionLand != null)
            {
                this.sptQuestAidIcon.sprite = this.spriteCollectionLand.GetSprite(viewModel.questAidIcon);
            }
            sptQuestAidIcon.transform.localScale = Vector3.one * viewModel.questAidIconScale;
        }

        /// <summary>
        /// The mothership's view must be a SubmapPlayerView; any other type makes the cast throw. A
        /// null mothership clears the follow target.
        /// </summary>
        private void UpdateMothership()
        {
            if (viewModel.mothership != null)
            {
                var view = (SubmapPlayerView)viewModel.mothership.view;
                this.followObject.target = view.shipTran;
            }
            else
            {
                this.followObject.target = null;
            }
        }

        /// <summary>
        /// The login button stays visible only until loginDone becomes true.
        /// </summary>
        private void UpdateLogin()
        {
            this.btnLogin.gameObject.SetActive(!viewModel.loginDone);
        }

        #endregion

        #region Method

        /// <summary>
        /// Vector3.Angle gives an unsigned 0 to 180 degrees, and the sign of the cross product's z
        /// picks the side. If the button lies straight up from followObject, the angle is 0 and the
        /// arrow gets 180. To the right, dir (1,0,0) gives cross z = 1, an angle of 90 and a
        /// rotation of 90. To the left, z = -1, the angle becomes -90 and the rotation 270.
        /// </summary>
        private void Update()
        {
            var dir = (btnMothership.transform.localPosition - followObject.transform.localPosition).normalized;
            var angle = Vector3.Angle(dir, Vector3.up);
            var cross = Vector3.Cross(dir, Vector3.up);
            if (cross.z < 0)
            {
                angle = -angle;
            }
            sptArrow.transform.localRotation = Quaternion.Euler(0, 0, 180 - angle);
        }
        #endregion

        #region Properties
        private SpriteCollection spriteCollection;
        private SpriteCollection spriteCollectionLand;
        #endregion
    }

}
