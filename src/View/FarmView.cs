/*
 * Drives the ship screen of the farm: it switches between a 2D interior view and a 3D exterior
 * view, places area views inside the ship, and keeps crew, fire and fire-fighting effects spawned
 * from the "farm pool" on built areas. Start binds each FarmVM property to a handler, so zoom,
 * spring, rotation, movement, landing and fire changes in the view model drive this component
 * directly. Three coroutines top up pooled effects on a timer and drop ones that were destroyed or
 * deactivated. Camera pose and the ship's pan offset are saved when the view is destroyed and
 * restored when it starts again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Model;
using ViewModel;
using PathologicalGames;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Farm/farm")]
    public class FarmView : BaseView
    {
        public FarmVM viewModel { get { return (FarmVM)base.viewModel; } set { base.viewModel = value; } }

        /// <summary>
        /// Pivot of the ship; the 3D camera orbits around its position, and its local position is
        /// saved to PlayerPrefs when the view is destroyed.
        /// </summary>
        [SerializeField] Transform shipRoot;
        /// <summary>
        /// Start replaces this with the object tagged "3DCamera", so whatever the inspector assigns
        /// is overwritten; its parent is the rig that is rotated and moved.
        /// </summary>
        [SerializeField] Transform localCamera;
        [SerializeField] Vector3 cameraRotation2D = Vector3.zero;
        [SerializeField] Vector3 cameraRotation3D = Vector3.zero;
        [SerializeField] GameObject shipFront;
        [SerializeField] Transform shipInterior;

        /// <summary>
        /// Scales the view model's spring target before it goes to Pan; with the default 0.9, a
        /// springTo of (100, 0, 0) becomes (90, 0, 0).
        /// </summary>
        [SerializeField] float springMultiplier = 0.9f;
        /// <summary>
        /// Speed factor for the per-frame camera rotation lerp in Update.
        /// </summary>
        [SerializeField] float lerp = 2f;

        UIDragObjectMF dragObject;

        [SerializeField] UIButton btnCancel;

        /// <summary>
        /// Pan targets and pinch-root scales used by UpdateZoom for each of the two zoom modes.
        /// </summary>
        [SerializeField] Vector3 zoom3DPosition = new Vector3(-1300, -100, 500);
        [SerializeField] Vector3 zoomInPosition = new Vector3(700, -130f, 0);
        [SerializeField] Transform pinchRoot;
        [SerializeField] float zoom3DInitialScale = 0.3f;
        [SerializeField] float zoom2DInitialScale = 0.8f;
        [SerializeField] AutoPinch autoPinch;

        /// <summary>
        /// Pool prefab names for crew animations, chosen by the area's building prefab; the
        /// inspector values replace these defaults.
        /// </summary>
        [SerializeField] string[] crewsForArea1 = new string[] { "crew1_chat_1a", "crew1_chat_1b", "crew1_walk_left_1", "crew1_walk_right_1", "crew1_work_1a", "crew1_work_1b" };
        [SerializeField] string[] crewsForArea2 = new string[] { "crew1_chat_2a", "crew1_chat_2b", "crew1_chat_2c", "crew1_walk_left_2", "crew1_walk_right_2", "crew1_work_2a", "crew1_work_2b", "crew1_work_2c" };
        [SerializeField] string[] crewsForArea3 = new string[] { "crew1_chat_3a", "crew1_chat_3b", "crew1_chat_3c", "crew1_chat_3d", "crew1_walk_left_3", "crew1_walk_right_3", "crew1_work_3a", "crew1_work_3b", "crew1_work_3c", "crew1_work_3d" };

        [SerializeField] GameObject objMeteor;
        [SerializeField] GameObject objCloud;
        [SerializeField] GameObject objEngineFire;
        [SerializeField] MovingCloud movingCloud;
        /// <summary>
        /// Cloud speeds used by SetCloudSpeed while the ship is moving and while it is not.
        /// </summary>
        [SerializeField] float movingCloudSpeed = 1000f;
        [SerializeField] float normalCloudSpeed = 100f;

        /// <summary>
        /// Pool prefab names for the three fire tiers and the matching fire-fighting tiers; the
        /// same index means the same building tier, and UpdateFire relies on that to swap one
        /// effect for the other.
        /// </summary>
        [SerializeField] string[] onFire = new string[] { "fx on fire 1", "fx on fire 2", "fx on fire 3" };
        [SerializeField] string[] fireFight = new string[] { "fx on fire fight 1", "fx on fire fight 2", "fx on fire fight 3" };

        TKOneFingerRotationRecognizer recognizer;

        /// <summary>
        /// Multiplier applied to the gesture's rotation delta before the camera rig is turned.
        /// </summary>
        [SerializeField] float rotationMultiple = 5f;

        Pan pan;

        /// <summary>
        /// Target for the camera's local rotation; Update eases toward it, and UpdateZoom sets it
        /// per mode.
        /// </summary>
        Quaternion desiredCameraRotation = Quaternion.identity;
        /// <summary>
        /// Tracks whether the recognizer is currently registered with TouchKit, so it is added and
        /// removed at most once each.
        /// </summary>
        bool rotationEnabled = false;

        /// <summary>
        /// Live crew objects and the target count; a target of 0 means it has not been picked yet.
        /// </summary>
        List<GameObject> crews = new List<GameObject>();
        int maxCrew;

        /// <summary>
        /// Live fire and fire-fighting effects, each with its own target count.
        /// </summary>
        List<GameObject> fires = new List<GameObject>();
        int maxFireFight;

        List<GameObject> fireFightings = new List<GameObject>();
        int maxFire;

        void Awake()
        {
            // The recognizer is built once here but only listens after SetRotationEnable(true)
            // registers it.
            recognizer = new TKOneFingerRotationRecognizer();
            recognizer.gestureRecognizedEvent += (r) =>
            {
                // Orbits the camera rig around the ship about world up; with the default
                // multiplier of 5, a gesture delta of 2 degrees turns the rig 10 degrees.
                localCamera.parent.RotateAround(shipRoot.position, Vector3.up, recognizer.deltaRotation * rotationMultiple);
            };
        }

        protected override void Start()
        {
            // The Pan component has to be fetched before the bindings and before
            // SetDesiredPosition below use it.
            base.Start();
            pan = GetComponent<Pan>();
            localCamera = GameObject.FindWithTag("3DCamera").transform;

            this.Bind<FarmVM, FarmVM.ZoomMode>(viewModel, vm => vm.zoom, UpdateZoom);
            this.Bind<FarmVM, bool>(viewModel, vm => vm.areaUpdated, UpdateAreaVM);
            this.Bind<FarmVM, bool>(viewModel, vm => vm.springNow, UpdateSpring);
            this.Bind<FarmVM, bool>(viewModel, vm => vm.springEnabled, EnableSpring);
            // rotateEnabled goes to EnableSpring as well, because that handler sets both pan and
            // rotation for the current zoom mode.
            this.Bind<FarmVM, bool>(viewModel, vm => vm.rotateEnabled, EnableSpring);
            this.Bind<FarmVM, bool>(viewModel, vm => vm.isMoving, SetCloudSpeed);
            // A landing change re-runs UpdateZoom so the meteor and cloud objects in the 3D mode
            // follow the landed state.
            this.Bind<FarmVM, bool>(viewModel, vm => vm.isLanded, UpdateZoom);
            this.Bind<FarmVM, string>(viewModel, vm => vm.fireStatus, UpdateFire);

            Bind(btnCancel, viewModel.Cancel, "07_sfx/sfx generic click");

            // The first zoom setup is delayed by 0.02 seconds rather than called directly.
            Invoke("UpdateZoom", 0.02f);

            // The handlers are run once by hand so the initial view-model state is shown without
            // waiting for a change.
            UpdateFire();

            SetCloudSpeed();

            // Restores the ship offset that OnDestroy saved; on first run every axis defaults to
            // 0.
            pan.SetDesiredPosition(new Vector3(PlayerPrefs.GetFloat("Farm Spring X", 0f),
                                               PlayerPrefs.GetFloat("Farm Spring Y", 0f),
                                               PlayerPrefs.GetFloat("Farm Spring Z", 0f)));

            UpdateAreaVM();

            // Crew spawning runs for the lifetime of this component.
            StartCoroutine(UpdateCrews());
        }

        /// <summary>
        /// Adds or removes the rotation recognizer only when the requested state differs from the
        /// current one, so repeated calls never register it twice or remove it when absent.
        /// </summary>
        public void SetRotationEnable(bool status)
        {
            if (status)
            {
                if (!rotationEnabled)
                {
                    TouchKit.addGestureRecognizer(recognizer);
                }
            }
            else
            {
                if (rotationEnabled)
                {
                    TouchKit.removeGestureRecognizer(recognizer);
                }
            }

            rotationEnabled = status;
        }

        /// <summary>
        /// While moving, clouds use the fast speed and the engine fire shows. Otherwise clouds slow
        /// down, and the engine fire hides only when the ship has landed, so a ship that is stopped
        /// but airborne keeps it lit.
        /// </summary>
        void SetCloudSpeed()
        {
            if (viewModel.isMoving)
            {
                movingCloud.speed = movingCloudSpeed;
                objEngineFire.SetActive(true);
            }
            else
            {
                movingCloud.speed = normalCloudSpeed;

                if (viewModel.isLanded)
                {
                    objEngineFire.SetActive(false);
                }
                else
                {
                    objEngineFire.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Every 5 seconds it drops crew that are null or inactive, then spawns crew one per fixed
        /// update until the target count is reached. A new target is picked only when the count has
        /// fallen below the old one or none exists yet: Random.Range with ints excludes the upper
        /// bound, so with 4 built areas the target is 2 or 3. Areas without a view are skipped, but
        /// the loop still yields and tries another random area.
        /// </summary>
        IEnumerator UpdateCrews()
        {
            yield return new WaitForFixedUpdate();
            while (true)
            {
                if (gameObject.activeSelf && viewModel.builtAreas.Count > 0)
                {
                    crews = crews.Where(e => e != null && e.activeSelf).ToList();
                    if (crews.Count < maxCrew || maxCrew == 0)
                    {
                        maxCrew = UnityEngine.Random.Range(Mathf.Max(1, viewModel.builtAreas.Count / 2), viewModel.builtAreas.Count);
                    }

                    while (crews.Count < maxCrew)
                    {
                        int aIndex = UnityEngine.Random.Range(0, viewModel.builtAreas.Count);
                        AreaVM vm = viewModel.builtAreas[aIndex];
                        BaseView v = vm.view;

                        if (v != null)
                        {
                            // The crew set depends on the building prefab:
                            // "bldg_bldg2"/"bldg_bldg2b" use set 2, "bldg_bldg3"/"bldg_bldg3b" use
                            // set 3, and any other prefab uses set 1.
                            string[] crewsForArea = crewsForArea1;
                            if (vm.prefab == "bldg_bldg2" || vm.prefab == "bldg_bldg2b")
                            {
                                crewsForArea = crewsForArea2;
                            }
                            else if (vm.prefab == "bldg_bldg3" || vm.prefab == "bldg_bldg3b")
                            {
                                crewsForArea = crewsForArea3;
                            }

                            int index = UnityEngine.Random.Range(0, crewsForArea.Length);

                            Transform prefab = PoolManager.Pools["farm pool"].prefabs[crewsForArea[index]];
                            GameObject obj = PoolManager.Pools["farm pool"].Spawn(prefab).gameObject;
                            Helpers.SetParent(obj.transform, v.transform, true, true, true, false);
                            crews.Add(obj);
                        }
                        yield return new WaitForFixedUpdate();
                    }
                }
                yield return new WaitForSeconds(5f);
            }
        }

        /// <summary>
        /// Reacts to fireStatus. For Normal or an empty status it forgets both effect lists. For
        /// OnFire it replaces each active fire-fighting effect with the fire effect of the same
        /// tier under the same parent. For FightingFire it does the reverse. It then starts the
        /// coroutine for the new state. Each coroutine loops only while its status holds, so a
        /// later change ends it.
        /// </summary>
        void UpdateFire()
        {
            if (viewModel.fireStatus == string.Empty || viewModel.fireStatus == ShipStatus.Normal.ToString())
            {
                StopCoroutine("UpdateFireFightAsync");
                StopCoroutine("UpdateFireAsync");

                fires.Clear();
                fireFightings.Clear();
            }
            else if (viewModel.fireStatus == ShipStatus.OnFire.ToString())
            {
                for (int i = 0; i < fireFightings.Count; ++i)
                {
                    GameObject obj = fireFightings[i];

                    if (obj.activeSelf)
                    {
                        // The tier is read back from the object's name, which the pool gives from
                        // its prefab name; a name that matches neither tier 2 nor tier 3 falls
                        // back to tier 1.
                        string onFireStatus = onFire[0];
                        if (obj.name.Contains(fireFight[1]))
                        {
                            onFireStatus = onFire[1];
                        }
                        else if (obj.name.Contains(fireFight[2]))
                        {
                            onFireStatus = onFire[2];
                        }

                        Transform prefab = PoolManager.Pools["farm pool"].prefabs[onFireStatus];
                        GameObject newObj = PoolManager.Pools["farm pool"].Spawn(prefab).gameObject;
                        Helpers.SetParent(newObj.transform, obj.transform.parent, true, true, true, false);
                        fires.Add(newObj);

                        // The replaced effect is despawned right away through SelfDespawn if it
                        // has one; otherwise it is left running.
                        SelfDespawn despawn = obj.GetComponent<SelfDespawn>();
                        if (despawn != null)
                        {
                            despawn.DespawnNow();
                        }
                    }
                }

                // The fire-fighting list is cleared after the loop, because the loop reads it
                // while working.
                fireFightings.Clear();
                StartCoroutine(UpdateFireAsync());
            }
            else if (viewModel.fireStatus == ShipStatus.FightingFire.ToString())
            {
                for (int i = 0; i < fires.Count; ++i)
                {
                    GameObject obj = fires[i];

                    if (obj.activeSelf)
                    {
                        string fireFightStatus = fireFight[0];
                        if (obj.name.Contains(onFire[1]))
                        {
                            fireFightStatus = fireFight[1];
                        }
                        else if (obj.name.Contains(onFire[2]))
                        {
                            fireFightStatus = fireFight[2];
                        }

                        Transform prefab = PoolManager.Pools["farm pool"].prefabs[fireFightStatus];
                        GameObject newObj = PoolManager.Pools["farm pool"].Spawn(prefab).gameObject;
                        Helpers.SetParent(newObj.transform, obj.transform.parent, true, true, true, false);
                        fireFightings.Add(newObj);

                        SelfDespawn despawn = obj.GetComponent<SelfDespawn>();
                        if (despawn != null)
                        {
                            despawn.DespawnNow();
                        }
                    }
                }

                fires.Clear();
                StartCoroutine(UpdateFireFightAsync());
            }
        }

        /// <summary>
        /// Tops up fire-fighting effects while the status stays FightingFire, spawning one per
        /// second up to a random target. The target is picked from max(1, areas/4) up to areas/2,
        /// with the upper bound excluded, so 8 built areas give 2 or 3. The status is checked again
        /// inside the inner loop so spawning stops as soon as it changes.
        /// </summary>
        IEnumerator UpdateFireFightAsync()
        {
            yield return new WaitForFixedUpdate();
            while (viewModel.fireStatus == ShipStatus.FightingFire.ToString())
            {
                if (gameObject.activeSelf && viewModel.builtAreas.Count > 0)
                {
                    fireFightings = fireFightings.Where(e => e != null && e.activeSelf).ToList();
                    if (fireFightings.Count < maxFireFight || maxFireFight == 0)
                    {
                        maxFireFight = UnityEngine.Random.Range(Mathf.Max(1, viewModel.builtAreas.Count / 4), viewModel.builtAreas.Count / 2);
                    }

                    while (viewModel.fireStatus == ShipStatus.FightingFire.ToString() && fireFightings.Count < maxFireFight)
                    {
                        int aIndex = UnityEngine.Random.Range(0, viewModel.builtAreas.Count);
                        AreaVM vm = viewModel.builtAreas[aIndex];
                        BaseView v = vm.view;

                        if (v != null)
                        {
                            string fireFightStatus = fireFight[0];
                            if (vm.prefab == "bldg_bldg2" || vm.prefab == "bldg_bldg2b")
                            {
                                fireFightStatus = fireFight[1];
                            }
                            else if (vm.prefab == "bldg_bldg3" || vm.prefab == "bldg_bldg3b")
                            {
                                fireFightStatus = fireFight[2];
                            }

                            Transform prefab = PoolManager.Pools["farm pool"].prefabs[fireFightStatus];
                            GameObject newObj = PoolManager.Pools["farm pool"].Spawn(prefab).gameObject;
                            // Particles are stopped before the object is reparented and played
                            // after, so emission restarts under the building view rather than
                            // carrying on from the pooled object's previous place.
                            ParticleSystem[] particles = newObj.GetComponentsInChildren<ParticleSystem>();
                            foreach (ParticleSystem particle in particles)
                            {
                                particle.Stop();
                            }
                            Helpers.SetParent(newObj.transform, v.transform, true, true, true, false);
                            fireFightings.Add(newObj);

                            foreach (ParticleSystem particle in particles)
                            {
                                particle.Play();
                            }
                        }
                        yield return new WaitForSeconds(1f);
                    }
                }
                yield return new WaitForSeconds(1f);
            }
        }

        /// <summary>
        /// Mirrors UpdateFireFightAsync for the OnFire status, using the fire prefabs and its own
        /// list and target count.
        /// </summary>
        IEnumerator UpdateFireAsync()
        {
            yield return new WaitForFixedUpdate();
            while (viewModel.fireStatus == ShipStatus.OnFire.ToString())
            {
                if (gameObject.activeSelf && viewModel.builtAreas.Count > 0)
                {
                    fires = fires.Where(e => e != null && e.activeSelf).ToList();
                    if (fires.Count < maxFire || maxFire == 0)
                    {
                        maxFire = UnityEngine.Random.Range(Mathf.Max(1, viewModel.builtAreas.Count / 4), viewModel.builtAreas.Count / 2);
                    }

                    while (viewModel.fireStatus == ShipStatus.OnFire.ToString() && fires.Count < maxFire)
                    {
                        int aIndex = UnityEngine.Random.Range(0, viewModel.builtAreas.Count);
                        AreaVM vm = viewModel.builtAreas[aIndex];
                        BaseView v = vm.view;

                        if (v != null)
                        {
                            string onFireStatus = onFire[0];
                            if (vm.prefab == "bldg_bldg2" || vm.prefab == "bldg_bldg2b")
                            {
                                onFireStatus = onFire[1];
                            }
                            else if (vm.prefab == "bldg_bldg3" || vm.prefab == "bldg_bldg3b")
                            {
                                onFireStatus = onFire[2];
                            }

                            Transform prefab = PoolManager.Pools["farm pool"].prefabs[onFireStatus];
                            GameObject newObj = PoolManager.Pools["farm pool"].Spawn(prefab).gameObject;
                            ParticleSystem[] particles = newObj.GetComponentsInChildren<ParticleSystem>();
                            foreach (ParticleSystem particle in particles)
                            {
                                particle.Stop();
                            }
                            Helpers.SetParent(newObj.transform, v.transform, true, true, true, false);
                            fires.Add(newObj);

                            foreach (ParticleSystem particle in particles)
                            {
                                particle.Play();
                            }
                        }
                        yield return new WaitForSeconds(1f);
                    }
                }
                yield return new WaitForSeconds(1f);
            }
        }

        void UpdateSpring()
        {
            pan.SetDesiredPosition(viewModel.springTo * springMultiplier);
        }

        /// <summary>
        /// Moves every area view, not only built ones, under the ship interior at the area's stored
        /// local position; each areaVM must already have a view.
        /// </summary>
        void UpdateAreaVM()
        {
            foreach (AreaVM areaVM in viewModel.areaVMs)
            {
                Helpers.SetParent(areaVM.view.transform, shipInterior, true, true, true, false);
                areaVM.view.transform.localPosition = areaVM.position;
            }
        }

        void Update()
        {
            // Eases a fraction of the way toward the target each frame; with lerp at 2 and about
            // 16 ms per frame, that is roughly 3% of the remaining angle per frame.
            localCamera.localRotation = Quaternion.Lerp(localCamera.localRotation, desiredCameraRotation, Time.deltaTime * lerp);
        }

        protected override void OnDestroy()
        {
            // The camera rig is a scene object found by tag, so it has to be reset here or it
            // would keep this view's orbit after the view is gone.
            localCamera.parent.localRotation = Quaternion.identity;
            localCamera.parent.localPosition = Vector3.zero;

            // Saves the ship's current pan offset so Start can restore it next time.
            PlayerPrefs.SetFloat("Farm Spring X", shipRoot.localPosition.x);
            PlayerPrefs.SetFloat("Farm Spring Y", shipRoot.localPosition.y);
            PlayerPrefs.SetFloat("Farm Spring Z", shipRoot.localPosition.z);

            // Unregisters the recognizer so TouchKit does not keep calling into a destroyed view.
            SetRotationEnable(false);
            base.OnDestroy();
        }

        /// <summary>
        /// The 3D camera-rig pose, saved when entering ZoomIn and put back when returning to
        /// Zoom3D; until the first ZoomIn it is identity and zero.
        /// </summary>
        Quaternion cameraRotation = Quaternion.identity;
        Vector3 cameraPosition = Vector3.zero;

        /// <summary>
        /// Applies the current zoom mode. ZoomIn shows the interior, resets the rig and ship
        /// rotation, disables orbiting and enables auto-pinch. Zoom3D shows the ship front,
        /// restores the saved rig pose, disables panning and auto-pinch, and shows meteors when
        /// airborne or clouds when landed.
        /// </summary>
        void UpdateZoom()
        {
            switch (viewModel.zoom)
            {
                case FarmVM.ZoomMode.ZoomIn:
                    pan.SetDesiredPosition(zoomInPosition);
                    desiredCameraRotation = Quaternion.Euler(cameraRotation2D);
                    shipFront.SetActive(false);
                    shipInterior.gameObject.SetActive(true);
                    pan.SetActive(viewModel.springEnabled);
                    // The rig pose has to be stored before it is reset on the next two lines, or
                    // the 3D pose would be lost.
                    cameraRotation = localCamera.parent.localRotation;
                    cameraPosition = localCamera.parent.localPosition;
                    localCamera.parent.localRotation = Quaternion.identity;
                    localCamera.parent.localPosition = Vector3.zero;
                    shipRoot.localRotation = Quaternion.identity;
                    pinchRoot.localScale = Vector3.one * zoom2DInitialScale;
                    SetRotationEnable(false);
                    autoPinch.SetEnable(true);
                    objMeteor.SetActive(false);
                    objCloud.SetActive(false);
                    break;
                case FarmVM.ZoomMode.Zoom3D:
                    pan.SetDesiredPosition(zoom3DPosition);
                    desiredCameraRotation = Quaternion.Euler(cameraRotation3D);
                    shipFront.SetActive(true);
                    shipInterior.gameObject.SetActive(false);
                    localCamera.parent.localRotation = cameraRotation;
                    localCamera.parent.localPosition = cameraPosition;
                    pan.SetActive(false);
                    pinchRoot.localScale = Vector3.one * zoom3DInitialScale;
                    autoPinch.SetEnable(false);
                    SetRotationEnable(viewModel.rotateEnabled);
                    if (viewModel.isLanded)
                    {
                        objMeteor.SetActive(false);
                        objCloud.SetActive(true);
                    }
                    else
                    {
                        objMeteor.SetActive(true);
                        objCloud.SetActive(false);
                        objEngineFire.SetActive(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Applies spring and rotation permission for the current mode: in ZoomIn only panning
        /// follows springEnabled and rotation is always off; in Zoom3D panning is always off and
        /// rotation follows rotateEnabled.
        /// </summary>
        void EnableSpring()
        {
            switch (viewModel.zoom)
            {
                case FarmVM.ZoomMode.ZoomIn:
                    pan.SetActive(viewModel.springEnabled);
                    SetRotationEnable(false);
                    break;
                case FarmVM.ZoomMode.Zoom3D:
                    pan.SetActive(false);
                    SetRotationEnable(viewModel.rotateEnabled);
                    break;
            }
        }
    }
}
