/*
 * Shows one farm area on the UI from its view model. Start loads the area's artwork prefab under
 * objAll, then binds view-model properties (prefab, icon, upgrade state, level, idle, full,
 * highlight, unlocked) to refresh methods and binds the open and command buttons to view-model
 * actions. The bg object created by UpdatePrefab is shared state: the icon, the idle sprite and
 * the level label all come from it, so each prefab change rebuilds these references.
 * UpdateHarvesting spawns pooled reward effects and a number label at the area's on-screen
 * position, converting from the 3D camera's viewport into the UI camera's space.
 */
using UnityEngine;
using ViewModel;
using Model;

namespace View
{
    [View("05_Prefabs/UI/Farm/area")]
    public class AreaView : BaseView
    {
        [SerializeField] private UIButton btnOpen;
        [SerializeField] private GameObject fxBuildingInProgress;
        [SerializeField] private GameObject fxBuildingFinished;
        [SerializeField] private UIButton btnCommand;
        [SerializeField] private UILabel lblLevel;
        [SerializeField] private UISprite sptCommand;
        [SerializeField] private GameObject highlight;
        [SerializeField] private GameObject full;
        
        [SerializeField] private GameObject objIdle;
        [SerializeField] private UISprite sptIdle;

        [SerializeField] private GameObject objAll;
        /// <summary>
        /// Artwork instance created from viewModel.prefab; it stays null when the prefab name is
        /// empty, and then UpdateIcon does nothing.
        /// </summary>
        private GameObject bg;
        private Camera uiCam;
        private UIRoot uiRoot;
        /// <summary>
        /// Optional: the 3D camera is looked up in Start only if a tagged object exists, and looked
        /// up again on demand in UpdateHarvesting.
        /// </summary>
        private Camera cam3d;

        public new AreaVM viewModel
        {
            get { return (AreaVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        UISprite bgSprite;

        protected override void Start()
        {
            base.Start();
            // UpdatePrefab must run before Upgrading, because Upgrading calls UpdateIcon, which
            // needs bg to exist already.
            UpdatePrefab();
            Upgrading();
            Bind(btnOpen, viewModel.Open, "07_sfx/sfx generic click");
            Bind<AreaVM, string>(viewModel, vm => vm.prefab, UpdatePrefab);
            Bind<AreaVM, string>(viewModel, vm => vm.icon, UpdateIcon);
            Bind<AreaVM, bool>(viewModel, vm => vm.upgrading, Upgrading);
            Bind<AreaVM, bool>(viewModel, vm => vm.upgradeFinished, UpgradeFinished);
            Bind<AreaVM, int>(viewModel, vm => vm.level, UpdateLevel);

            Bind<AreaVM, bool>(highlight, viewModel, vm => vm.highlight);

            Bind<AreaVM, bool>(viewModel, vm => vm.full, UpdateFull);

            Bind(btnCommand, viewModel.Command, "07_sfx/sfx generic collect");

            Bind<AreaVM, string>(sptCommand, viewModel, vm => vm.commandIcon);

            Bind<AreaVM, bool>(viewModel, vm => vm.idle, UpdateIdle);
            
            // The area's own GameObject is bound to unlocked, so the whole area's visibility
            // follows that flag.
            Bind<AreaVM, bool>(gameObject, viewModel, vm => vm.unlocked);
            
            // These calls come after UpdatePrefab because it may replace sptIdle and lblLevel with
            // children of the new artwork.
            UpdateIdle();
            UpdateLevel();

            // The command button starts hidden, after its binding has been set up.
            btnCommand.gameObject.SetActive(false);

            UpdateFull();

            // uiCam and uiRoot are needed by UpdateHarvesting to place spawned effects, and they
            // are resolved only here.
            uiCam = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
            uiRoot = GameObject.FindWithTag("UIRoot").GetComponent<UIRoot>();

            var go = GameObject.FindWithTag("3DCamera");
            if (go != null)
            {
                cam3d = go.GetComponent<Camera>();
            }
        }

        void UpdateIdle()
        {
            // Either reference may be null when neither the inspector nor the current prefab
            // provides an idle sprite, so each one is checked separately.
            if (sptIdle != null)
            {
                sptIdle.spriteName = viewModel.idleIcon;
            }
            
            if (objIdle != null)
            {
                objIdle.SetActive(viewModel.idle);
            }
        }
        void UpdateFull()
        {
            full.SetActive(viewModel.full);
        }
        
        void UpdateHarvesting()
        {
            if (viewModel.harvesting)
            {
                // Picks the pooled effect name from the building's thing type; the seven yard
                // types share the effect used by PowerMultiplier.
                var exp = string.Empty;
                
                switch (viewModel.usrBuilding.thingType)
                {
                    case ThingType.DarkMatterMultiplier:
                    {
                        exp = "fx reward resource3";
                        break;
                    }

                    case ThingType.OreMultiplier:
                    {
                        exp = "fx reward resource2";
                        break;
                    }

                    case ThingType.PowerMultiplier:
                    {
                        exp = "fx reward resource1";
                        break;
                    }

                    case ThingType.TradingFloor:
                    {
                        exp = "fx reward money";
                        break;
                    }
                    
                    case ThingType.CvYard:
                    case ThingType.DsYard:
                    case ThingType.FgYard:
                    case ThingType.BsYard:
                    case ThingType.CvLandYard:
                    case ThingType.DsLandYard:
                    case ThingType.FgLandYard:
                    {
                        exp = "fx reward resource1";
                        break;
                    }
                }

                var prefab     = PathologicalGames.PoolManager.Pools["effect pool"].prefabs[exp];
                var instance   = PathologicalGames.PoolManager.Pools["effect pool"].Spawn(prefab);

                if (cam3d == null)
                {
                    cam3d = GameObject.FindWithTag("3DCamera").GetComponent<Camera>();
                }

                // Converts the area's world position to 3D-camera viewport coordinates (x and y
                // from 0 to 1, z is depth), then to UI-camera screen pixels.
                var posW =  cam3d.WorldToViewportPoint(transform.position);
                var posS = uiCam.ViewportToScreenPoint(posW);
                
                // Scales screen pixels into UIRoot units and moves the origin to the screen
                // centre. Example: activeHeight 720 on a 1920x1080 screen gives scale 0.667, w
                // 1280 and h 720; a point at screen x 960 gives x = 640 - 640 = 0, the centre.
                var scale = (float)uiRoot.activeHeight / (float)Screen.height;
                var w     = Mathf.Ceil(Screen.width  * scale);
                var h     = Mathf.Ceil(Screen.height * scale);
                var x     = (posS.x * scale) - (w / 2f);
                var y     = (posS.y * scale) - (h / 2f);
                    
                // A negative z means the area is behind the 3D camera. The effect is then pinned
                // to the horizontal edge opposite its computed side, and its y is mirrored.
                if (posW.z < 0)
                {
                    x = x > 0 ? -w / 2f : w / 2f;
                    y = -y;
                }

                // Parenting under the UI camera makes the computed localPosition relative to the
                // camera centre.
                instance.transform.parent        = uiCam.transform;
                instance.transform.localPosition = new Vector3(x, y, 0);
                var moveObject = instance.GetComponent<MoveObject>();

                if (moveObject != null)
                {
                    moveObject.Animate();
                }
                    
                // A second pooled object shows the accumulated production with thousands
                // separators ({0:N0}) and is spawned at the same spot as the effect.
                prefab   = PathologicalGames.PoolManager.Pools["effect pool"].prefabs["panel label"];
                instance = PathologicalGames.PoolManager.Pools["effect pool"].Spawn(prefab);
                
                instance.transform.parent        = uiCam.transform;
                instance.transform.localPosition = new Vector3(x, y, 0);
                
                var lbl  = instance.GetComponentInChildren<UILabel>();
                lbl.text = string.Format("{0:N0}", viewModel.prodAccumulated);

                moveObject = instance.GetComponent<MoveObject>();

                if (moveObject != null)
                {
                    moveObject.Animate();
                }   
            }
        }

        void UpdateLevel()
        {
            if (lblLevel != null)
            {
                lblLevel.text = viewModel.level.ToString();
            }
        }

        void Upgrading()
        {
            UpdateIcon();
            fxBuildingInProgress.SetActive(viewModel.upgrading);
        }

        void UpgradeFinished()
        {
            fxBuildingFinished.SetActive(true);
        }

        void UpdateIcon()
        {
            if(bg == null)
                return;
            bgSprite = bg.GetComponent<UISprite>();
            bgSprite.spriteName = viewModel.icon;
        }

        void UpdatePrefab()
        {
            // Destroys the previous artwork so repeated prefab changes don't stack instances under
            // objAll.
            if (bg != null)
            {
                Destroy(bg);
            }

            if (viewModel.prefab == string.Empty)
            {
                return;
            }

            bg = (GameObject)Instantiate(Resources.Load("05_Prefabs/UI/Farm/"+ viewModel.prefab));
            
            Helpers.SetParent(bg.transform, objAll.transform);
                
            var sprite = bg.GetComponent<UISprite>();
            sprite.spriteName = viewModel.icon;

            // Resizes the open button's collider and its sprite to the artwork sprite's size, so
            // the clickable area matches what is drawn.
            var box  = btnOpen.GetComponent<BoxCollider>();
            box.size = new Vector3(sprite.width, sprite.height, 1);

            var spt = btnOpen.GetComponentInChildren<UISprite>();

            spt.width  = sprite.width;
            spt.height = sprite.height;


            // Re-points sptIdle, objIdle and lblLevel at children of the new artwork when those
            // children exist; otherwise the fields keep their earlier values.
            var trans = bg.transform.Find("spt idle");

            if (trans != null)
            {
                sptIdle = trans.GetComponentInChildren<UISprite>();
                
                if (sptIdle != null)
                {
                    objIdle = sptIdle.gameObject;
                }
            }

            trans = bg.transform.Find("title bg/lbl number");

            if (trans != null)
            {
                lblLevel = trans.GetComponent<UILabel>();
            }
        }
    }
}
