/*
 * Draws one fleet on the submap from a SubmapPlayerVM: a ship sprite with shadow, a name label, a
 * movement arrow and pooled particle effects. Start reparents the view under the object tagged
 * submap_root, binds view-model properties to update methods, then applies the full appearance;
 * OnEnable reapplies it when an already started view is shown again. Effects come from the
 * entityPool pool and are tracked in fxDict by prefab name, so an effect is spawned only while
 * absent and despawned when switched off. Update eases the ship's rotation toward targetAngle and,
 * every updateInterval seconds, asks the view model to refresh position and shield.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Service;
using PathologicalGames;

namespace View
{
    [View("05_Prefabs/Submap/submap player")]
    public class SubmapPlayerView : BaseView
    {
        /// <summary>
        /// Countdown in seconds to the next view-model refresh in Update; UpdateAppearance seeds it
        /// with Random.value (0 to 1), which staggers the first refresh between views.
        /// </summary>
        private float timeRemainToUpdate = 0f;

        [SerializeField]
        private Transform arrow;
        [SerializeField]
        private SpriteRenderer shipSprite;
        [SerializeField]
        private SpriteRenderer shadowSprite;
        [SerializeField]
        private LineRenderer arrowRenderer;
        [SerializeField]
        private Text txtName;
        [SerializeField]
        private Sprite sptMyShip;
        [SerializeField]
        private Sprite sptMyMining;
        [SerializeField]
        private Sprite sptOppShip;
        [SerializeField]
        private Sprite sptAllyShip;
        [SerializeField]
        private Sprite sptOppMining;
        [SerializeField]
        private Sprite sptAllyMining;
        [SerializeField]
        private Sprite sptShipShadow;
        [SerializeField]
        private Sprite sptMiningShadow;
        [SerializeField]
        private Transform labelTrans;
        /// <summary>
        /// Set to the ship sprite's transform by UpdateAppearance; SubmapView.Focus reads it as the
        /// camera follow target, so it is null until the appearance has been applied once.
        /// </summary>
        public Transform shipTran;
        /// <summary>
        /// Name of the PoolManager pool used for every effect spawn and despawn; effect prefabs are
        /// looked up in it by name.
        /// </summary>
        [SerializeField]
        private string entityPool;
        [SerializeField]
        private GameObject objOnFire;
        [SerializeField]
        private GameObject objVisible;
        /// <summary>
        /// If left empty, this is filled from objOnFire's children the first time the fleet is
        /// shown on fire.
        /// </summary>
        [SerializeField]
        private ParticleSystem[] psOnFire;
        [SerializeField]
        private ParticleSystem[] psTrading;
        [SerializeField]
        private float updateInterval = 1f;
        [SerializeField]
        private float rotationLerp = 2.0f;
        /// <summary>
        /// Live effect instances keyed by prefab name; a key is present exactly while that effect
        /// is spawned.
        /// </summary>
        [SerializeField]
        private Dictionary<string, Transform> fxDict = new Dictionary<string, Transform>();
        /// <summary>
        /// Texture repeats per world unit of arrow length; a 10-unit arrow with multiplier 1 tiles
        /// the texture 10 times.
        /// </summary>
        [SerializeField]
        private float arrowLengthMult = 1f;
        /// <summary>
        /// Shadow displacement from the ship sprite; with the default, a ship at (0,0,0) puts its
        /// shadow at (5,-5,0).
        /// </summary>
        [SerializeField]
        private Vector3 offset = new Vector3(5f, -5f, 0f);

        public new ViewModel.SubmapPlayerVM viewModel
        {
            get { return (ViewModel.SubmapPlayerVM)base.viewModel; }
            set { base.viewModel = value; }
        }
        /// <summary>
        /// Z rotation in degrees that Update eases toward; updatingAngle stays true while that
        /// easing is in progress.
        /// </summary>
        float targetAngle;
        bool updatingAngle;
        GameObject submapRoot;

        /// <summary>
        /// Unity also calls OnEnable before the first Start, when no bindings exist yet; the
        /// started check limits the refresh to re-enabling an already started view.
        /// </summary>
        private void OnEnable()
        {
            if(started)
            {
                UpdateAppearance();
            }
        }

        protected override void Start()
        {

            base.Start();

            // When no object carries the tag, the view keeps its current parent.
            submapRoot = GameObject.FindGameObjectWithTag("submap_root");
            if(submapRoot != null)
            {
                Helpers.SetParent(transform, submapRoot.transform);
            }

            this.Bind(viewModel, vm => vm.currentPos, (UpdatePos));
            this.Bind(viewModel, vm => vm.currentForward, (UpdateForward));
            this.Bind(viewModel, vm => vm.arrowPos, (UpdateArrowPos));
			this.Bind(viewModel, vm=>vm.isAlly, UpdateSprite);
            // The shield and battle effects share UpdateFx under different prefab names; each
            // lambda reads the current flag from the view model when it runs.
            this.Bind(viewModel, vm => vm.inBattle, () => UpdateFx(viewModel.inBattle, "fx submap engaging battle"));
            this.Bind(viewModel, vm => vm.shieldOn, () => UpdateFx(viewModel.shieldOn, "fx submap shield"));
            // Ties the arrow's GameObject to the moving flag, matching the SetActive call at the
            // end of UpdateAppearance.
            this.Bind(arrowRenderer.gameObject, viewModel, vm => vm.moving);
            this.Bind(viewModel, vm => vm.moving, UpdateTrail);
            this.Bind(objVisible, viewModel, vm => vm.visible);
            this.Bind(viewModel, vm => vm.onFire, UpdateOnFire);
            this.Bind(txtName, viewModel, vm => vm.name, true);

            UpdateAppearance();
            UpdateOnFire();
        }
        /// <summary>
        /// On fire, this activates objOnFire and plays its particle systems, collecting them from
        /// its children when none were assigned. Otherwise it deactivates objOnFire and stops any
        /// systems already known, tolerating a null array.
        /// </summary>
        void UpdateOnFire()
        {
            if(viewModel.onFire)
            {
                objOnFire.SetActive(true);
                if(psOnFire == null || psOnFire.Length == 0)
                {
                    psOnFire = objOnFire.GetComponentsInChildren<ParticleSystem>();
                }
                foreach(var ps in psOnFire)
                {
                    ps.Play();
                }
            }
            else
            {
                objOnFire.SetActive(false);
                if(psOnFire != null)
                {
                    foreach(var ps in psOnFire)
                    {
                        ps.Stop();
                    }
                }
            }
        }
        /// <summary>
        /// Chooses the ship sprite by relation (main player first, then ally, then opponent) and by
        /// fleet type, Mothership versus any other type; the shadow depends only on fleet type.
        /// Because the main-player check comes first, a main player whose isAlly is also true still
        /// gets the main-player sprites.
        /// </summary>
        void UpdateSprite()
        {
            if(viewModel.isMainPlayer)
            {
                shipSprite.sprite = viewModel.usrFleetPos.fleetType == Model.FleetType.Mothership ? sptMyShip : sptMyMining;
                shadowSprite.sprite = viewModel.usrFleetPos.fleetType == Model.FleetType.Mothership ? sptShipShadow : sptMiningShadow;
            }
            else if(viewModel.isAlly)
            {
                shipSprite.sprite = viewModel.usrFleetPos.fleetType == Model.FleetType.Mothership ? sptAllyShip : sptAllyMining;
                shadowSprite.sprite = viewModel.usrFleetPos.fleetType == Model.FleetType.Mothership ? sptShipShadow : sptMiningShadow;
            }
            else
            {
                shipSprite.sprite = viewModel.usrFleetPos.fleetType == Model.FleetType.Mothership ? sptOppShip : sptOppMining;
                shadowSprite.sprite = viewModel.usrFleetPos.fleetType == Model.FleetType.Mothership ? sptShipShadow : sptMiningShadow;
            }
        }
        /// <summary>
        /// Full refresh used on start and re-enable. All particle systems are stopped first, so
        /// UpdateOnFire restarts the fire systems only if the fleet is still on fire. Every partial
        /// update then runs again, the rotation snaps straight to targetAngle, and the fire,
        /// visibility and arrow objects are forced to the view model's state.
        /// </summary>
        void UpdateAppearance()
        {
            if(psOnFire != null)
            {
                foreach(var ps in psOnFire)
                {
                    ps.Stop();
                }
            }

            if(psTrading != null)
            {
                foreach(var ps in psTrading)
                {
                    ps.Stop();
                }
            }

            UpdatePos();
            UpdateShowHide();
            UpdateForward();
            UpdateArrowPos();
            UpdateOnFire();
            // Keeps the arrow one sorting step behind the ship so it draws underneath.
            arrowRenderer.sortingOrder = shipSprite.sortingOrder - 1;
            UpdateFx(viewModel.shieldOn, "fx submap shield");
            UpdateFx(viewModel.inBattle, "fx submap engaging battle");
            UpdateTrail();
            timeRemainToUpdate = Random.value;

            UpdateSprite();

            // UpdateForward above set updatingAngle; after the angle is applied directly here, the
            // flag is cleared below so no easing follows.
            shipSprite.transform.localEulerAngles = new Vector3(0f,0f,targetAngle);
            shadowSprite.transform.localEulerAngles = new Vector3(0f,0f,targetAngle);
            labelTrans.rotation = Quaternion.identity;
            shipTran = shipSprite.transform;
            updatingAngle = false;
            objOnFire.SetActive(viewModel.onFire);
            objVisible.SetActive(viewModel.visible);
            arrowRenderer.gameObject.SetActive(viewModel.moving);
        }

        /// <summary>
        /// A Mothership uses the ship trail and any other fleet type uses the troop trail. The
        /// unused kind is always switched off, which also removes a leftover trail if the fleet
        /// type changed.
        /// </summary>
        void UpdateTrail()
        {
            if(viewModel.usrFleetPos.fleetType == Model.FleetType.Mothership)
            {
                UpdateFx(viewModel.moving, "fx submap ship trail");
                UpdateFx(false, "fx submap troop trail");
            }
            else
            {
                UpdateFx(viewModel.moving, "fx submap troop trail");
                UpdateFx(false, "fx submap ship trail");
            }
        }

        /// <summary>
        /// Spawns only when turning on an effect missing from fxDict and despawns only when turning
        /// off one present in it, so repeated calls with the same status change nothing.
        /// </summary>
        void UpdateFx(bool status, string fxPrefab)
        {
            if(status == true && !fxDict.ContainsKey(fxPrefab))
            {
                fxDict[fxPrefab] = SpawnSfx(fxPrefab, true);
            }
            else if(status == false && fxDict.ContainsKey(fxPrefab))
            {
                DeSpawnSfx(fxDict[fxPrefab]);
                fxDict.Remove(fxPrefab);
            }
        }

        /// <summary>
        /// Looks the prefab up by name in the entity pool and spawns it. With setParent the effect
        /// follows the ship sprite; otherwise it goes under the submap root when one was found.
        /// UpdateFx always passes true.
        /// </summary>
        Transform SpawnSfx(string prefabName, bool setParent)
        {
            var prefab = PoolManager.Pools[entityPool].prefabs[prefabName];
            var fx = PoolManager.Pools[entityPool].Spawn(prefab).gameObject;
            if (setParent)
            {
                Helpers.SetParent(fx.transform, shipSprite.transform);
            }
            else if (submapRoot != null)
            { 
                Helpers.SetParent(fx.transform, submapRoot.transform);
            }
            return fx.transform;
        }

        void DeSpawnSfx(Transform fx)
        {
            // Hands the effect back to the pool, passing the pool's own transform as its parent.
            PoolManager.Pools[entityPool].Despawn(fx, PoolManager.Pools[entityPool].transform);
        }

        /// <summary>
        /// Draws the line from arrowTo to arrowFrom and tiles its texture by their distance times
        /// arrowLengthMult; for example, points 8 units apart with multiplier 0.5 repeat the
        /// texture 4 times.
        /// </summary>
        void UpdateArrowPos()
        {
            arrowRenderer.SetPositions(new Vector3[]{viewModel.arrowTo, viewModel.arrowFrom});
            float dis = Vector3.Distance(viewModel.arrowTo, viewModel.arrowFrom);
            arrowRenderer.material.SetTextureScale("_MainTex", new Vector2(dis * arrowLengthMult, 1f));
        }

        void UpdateArrowLength()
        {
        }

        /// <summary>
        /// Moves the ship to currentPos, places the shadow at that point plus offset and puts the
        /// label on the ship; all three are local positions under this view.
        /// </summary>
        void UpdatePos()
        {
            shipSprite.transform.localPosition = viewModel.currentPos;
            shadowSprite.transform.localPosition = shipSprite.transform.localPosition + offset;

            labelTrans.localPosition = shipSprite.transform.localPosition;
        }


        /// <summary>
        /// Converts the forward vector to a Z angle with the sprite's up side as forward. Atan2
        /// measures from +X, so subtracting 90 maps (0,1) to 0 and (1,0) to -90. Easing starts
        /// instead of an immediate snap.
        /// </summary>
        void UpdateForward()
        {
            targetAngle = Mathf.Atan2(viewModel.currentForward.y, viewModel.currentForward.x) * 180f / Mathf.PI - 90f;
            updatingAngle = true;
        }

        public void Update()
        {
            if(updatingAngle)
            {
                // LerpAngle takes the shorter way round, so 350 to 10 turns through 0; each frame
                // covers deltaTime*rotationLerp of the remaining gap, about 0.032 at 60 fps with
                // the default of 2.
                float angle = Mathf.LerpAngle(shipSprite.transform.localEulerAngles.z, targetAngle, Time.deltaTime * rotationLerp);
                shipSprite.transform.localEulerAngles = new Vector3(0f, 0f, angle);
                shadowSprite.transform.localEulerAngles = new Vector3(0f, 0f, angle);
                // Resets the label's world rotation so its text stays upright while the ship
                // turns.
                labelTrans.rotation = Quaternion.identity;

                if(Mathf.Abs(angle - targetAngle) < 0.01f)
                {
                    updatingAngle = false;
                }
            }

            timeRemainToUpdate -= Time.deltaTime;

            // At most one refresh happens per frame. A long frame that overshoots several
            // intervals still triggers only one, and the countdown restarts at updateInterval
            // without carrying over the overshoot.
            if(timeRemainToUpdate <= 0)
            {
                timeRemainToUpdate = updateInterval;
                // Repositing
                viewModel.UpdatePos();

                if(viewModel.shieldOn)
                {
                    // The shield refresh is requested only while the shield is on.
                    viewModel.UpdateShield();
                }
            }
        }
    }
}
