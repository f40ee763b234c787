/*
 * Builds and manages the 3D avatar of one ship for a CharVM. BindVM reads the displayHQ preference
 * and rebuilds the avatar right away, and again whenever the view model's character changes.
 * CreateAvatar reuses a preloaded object or instantiates the prefab, parents it here, and collects
 * its trail renderers, particle systems, mesh renderers and collider. OnEnable, OnDisable,
 * SetPause and the trail-time setters later act on those collections. Helper methods flatten the
 * texture arrays into atlases, share one loaded material among the part renderers, and merge child
 * meshes into the hull.
 */
namespace View
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using ViewModel;
    using Model;
    using UnitySteer.Behaviors;

    [ViewAttribute("05_Prefabs/Battle/Char")]
    public class CharView : BaseView
    {
        protected const string _charPrefabRoot = "05_Prefabs/Ships/";        
        protected const string _effectPrefabRoot = "05_Prefabs/Effects/";
        protected const string _charMaterialRoot = "02_Materials/Ships/";

        protected string[] shipPrefabs = new string[] { "ship_fg1", "ship_fg1", "ship_fg1", "ship_fg1" };
        protected string[] hullPrefabs = new string[] { "hull_001", "hull_002" };
        protected string[] bodyPrefabs = new string[] { "body_001", "body_002" };
        protected string[] bridgePrefabs = new string[] { "bridge_001", "bridge_002" };
        protected string[] enginePrefabs = new string[] { "engine_001", "engine_002" };
        protected const string enginFirePrefab = "05_Prefabs/Effects/Ship/engineFire_001";
        protected const string meteorPrefab = "05_Prefabs/Effects/Ship/meteor_effect";

        protected const string charTextureRoot = "03_Textures/Ships/";
        /// <summary>
        /// These are the source textures for CombineTextures, which skips null slots;
        /// UnloadTextures releases each slot.
        /// </summary>
        private Texture2D[] textures = new Texture2D[4];
        private Texture2D[] winTextures = new Texture2D[4];
        private Texture2D texAtlas;
        private Texture2D winTexAtlas;
        /// <summary>
        /// Trail length in seconds for normal play. trailTimeInCutscene is applied when the avatar
        /// is created and by SetTrailTimeInCutScene.
        /// </summary>
        [SerializeField]
        private float trailTime = 2.0f;
        [SerializeField]
        private float trailTimeInCutscene = 0.5f;
        private TrailRenderer[] trailRenderer;
        [SerializeField]
        private ParticleSystem[] engineGlow;
        public Collider currentCollider;
        
        public GameObject lookat;

        protected GameObject hull;
        protected GameObject body;
        protected GameObject bridge;
        protected GameObject engine;
        protected GameObject effect;

        public new CharVM viewModel
        {
            get { return (CharVM)base.viewModel; }
            set { base.viewModel = value; }
        }
        
        private List<Renderer> renList;

        /// <summary>
        /// Read from PlayerPrefs in BindVM. It decides trail and engine glow visibility and whether
        /// SetPause touches the particle systems.
        /// </summary>
        private bool displayHQ = true;
        private bool paused;

        public override void BindVM(BaseVM _vm)
        {
            base.BindVM(_vm);
            this.Bind<CharVM>(viewModel, "character", UpdateAvatar);
            // The default of 1 turns high quality on unless another value was stored. This is read
            // before UpdateAvatar because CreateAvatar uses it.
            displayHQ = PlayerPrefs.GetInt("displayHQ", 1) == 1;
            // clean + create avatar
            UpdateAvatar();
        }

        protected override void Start()
        {
            base.Start();
        }

        void UpdateAvatar()
        {
            // clean + create avatar
            if (body != null)
            {
                DestroyAvatar();
            }
            CreateAvatar();
        }

        void UnloadTextures()
        {
            foreach (Texture2D tex in textures)
            {
                Resources.UnloadAsset(tex);
            }
            foreach (Texture2D tex in winTextures)
            {
                Resources.UnloadAsset(tex);
            }
        }

        /// <summary>
        /// Hides the avatar without destroying it. Trails are cleared so no old streak is drawn
        /// when the view is enabled again, and engine particles are stopped.
        /// </summary>
        private void OnDisable()
        {
            if (renList != null)
            {
                foreach (var renderer in renList)
                {
                    renderer.enabled = false;
                }
            }

            if (trailRenderer != null)
            {
                foreach (var item in trailRenderer)
                {
                    item.Clear();
                    item.enabled = false;
                }
            }
            if (engineGlow != null)
            {
                foreach (var item in engineGlow)
                {
                    item.Stop();
                    item.gameObject.SetActive(false);
                }
            }

            if (currentCollider != null)
                currentCollider.enabled = false;
        }

        /// <summary>
        /// Reverses OnDisable. Renderers, trails and the collider are turned on without condition,
        /// and every engine glow object is reactivated even if CreateAvatar deactivated it for the
        /// current quality setting.
        /// </summary>
        private void OnEnable()
        {
            if (renList != null)
            {
                foreach (var renderer in renList)
                {
                    renderer.enabled = true;
                }
            }
            
            if (trailRenderer != null)
            {
                foreach (var item in trailRenderer)
                {
                    item.enabled = true;
                }
            }
            if (engineGlow != null)
            {
                foreach (var item in engineGlow)
                {
                    item.gameObject.SetActive(true);
                    item.Play();
                }
            }
            if (currentCollider != null)
                currentCollider.enabled = true;
        }

        void CreateAvatar()
        {
            // A new list is made for each avatar, so renderers of a destroyed avatar are not
            // toggled later.
            renList = new List<Renderer>();

            if (viewModel.preLoadedObject != null)
            {
                // A preloaded object is activated and moved to this view's layer; an instantiated
                // prefab keeps its own layer.
                body = viewModel.preLoadedObject;
                body.SetActive(true);
                body.layer = gameObject.layer;
            }
            else
            {
                body = GameObject.Instantiate(viewModel.prefab) as GameObject;
            }
            
            body.name = "body";
			trailRenderer = body.GetComponentsInChildren<TrailRenderer>();
			foreach (var item in trailRenderer)
			{
				 // Trails start with the cutscene length. They are shown when high quality is on
				 // or the ship is a battleship.
				 item.time = trailTimeInCutscene;
                item.enabled = displayHQ || viewModel.isBattleShip;
                item.gameObject.SetActive(displayHQ || viewModel.isBattleShip);
			}
			engineGlow = body.GetComponentsInChildren<ParticleSystem>();
			// Glow visibility depends on the ship type: a battleship shows it only with displayHQ
			// on, and any other ship only with displayHQ off.
			foreach (var item in engineGlow)
			{
                if(!viewModel.isBattleShip)
				{
                    item.gameObject.SetActive(!displayHQ);
				}
				else
				{
					item.gameObject.SetActive(displayHQ);
				}
			}

            var meshRenderers = body.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < meshRenderers.Length; i++)
            {
                renList.Add(meshRenderers[i]);
            }

            Helpers.SetParent(body.transform, transform, true, true, true, true);

            lookat = body;
            // Takes the first collider anywhere under this view, which after parenting can be on
            // the new body. At least one collider must exist.
            currentCollider = GetComponentInChildren<Collider>();
            currentCollider.enabled = true;
        }

        /// <summary>
        /// Destroys the parts and nulls the references so UpdateAvatar sees no avatar.
        /// </summary>
        void DestroyAvatar()
        {
            Destroy(body);
            body = null;
            Destroy(hull);
            hull = null;
            Destroy(engine);
            engine = null;
            Destroy(bridge);
            bridge = null;
        }

        public void SetColor(Color color)
        {
            // Only the first MeshRenderer under body is tinted. Reading material gives that
            // renderer its own material instance, so other renderers are not changed.
            var mr = body != null ? body.GetComponentInChildren<MeshRenderer>() : null;

            if (mr != null && mr.material.HasProperty("_Color"))
            {
                mr.material.SetColor("_Color", color);
            }
        }

        public void SetHurt()
        {
        }

        /// <summary>
        /// Each non-null source is first copied into a new uncompressed ARGB32 texture, so Flatten
        /// works on readable copies. Both resulting atlases are then compressed.
        /// </summary>
        void CombineTextures()
        {
            Rect[] channelMapping = new Rect[4];
            // R:Team A/B
            channelMapping[0] = TextureCombineTool.CreateRect(6, 512, 512);
            // G:MainColor
            channelMapping[1] = TextureCombineTool.CreateRect(3, 512, 512);
            // B:SecColor
            channelMapping[2] = TextureCombineTool.CreateRect(4, 512, 512);
            // A:SpecularColor (unused)
            channelMapping[3] = TextureCombineTool.CreateRect(5, 512, 512);

            List<Texture2D> texList = new List<Texture2D>();
            foreach (Texture2D tex in textures)
            {
                if (tex != null)
                {
                    Texture2D newTex = new Texture2D(tex.width, tex.height, TextureFormat.ARGB32, false);
                    newTex.SetPixels32(tex.GetPixels32());
                    newTex.Apply();
                    texList.Add(newTex);
                }
            }
            texAtlas = TextureCombineTool.Flatten(512, 512, texList, channelMapping);
            texAtlas.Compress(true);


            List<Texture2D> texWinList = new List<Texture2D>();
            foreach (Texture2D tex in winTextures)
            {
                if (tex != null)
                {
                    Texture2D newTex = new Texture2D(tex.width, tex.height, TextureFormat.ARGB32, false);
                    newTex.SetPixels32(tex.GetPixels32());
                    newTex.Apply();
                    texWinList.Add(newTex);
                }
            }
            winTexAtlas = TextureCombineTool.Flatten(512, 512, texWinList, channelMapping);
            winTexAtlas.Compress(true);
        }

        void SetTexture()
        {
            var _hull = hull != null ? hull.GetComponentInChildren<MeshRenderer>() : null;
            var _bridge = bridge != null ? bridge.GetComponentInChildren<MeshRenderer>() : null;
            var _engine = engine != null ? engine.GetComponentInChildren<MeshRenderer>() : null;
            var _body = body != null ? body.GetComponentInChildren<MeshRenderer>() : null;
            // The material path comes from team and position; for example, team A at position 2
            // gives 02_Materials/Ships/ship_flattened_a_2.
            var material = Resources.Load<Material>(_charMaterialRoot + string.Format("ship_flattened{0}_{1}", viewModel.character.team == Team.A ? "_a" : "_b", viewModel.character.position));
            
            // The loaded asset is assigned as sharedMaterial, so its atlas textures apply to every
            // renderer that uses that material.
            if (material != null)
            {
                material.SetTexture("_MainTex", texAtlas);
                material.SetTexture("_WindowTex", winTexAtlas);
                if (_hull != null) _hull.sharedMaterial = material;
                if (_bridge != null) _bridge.sharedMaterial = material;
                if (_engine != null) _engine.sharedMaterial = material;
                if (_body != null) _body.sharedMaterial = material;
            }
        }

        /// <summary>
        /// Bakes the mesh of every child MeshFilter, with its world matrix, into one mesh on hull,
        /// then deactivates the source objects. hull must have a MeshFilter, and if it sits under
        /// this view the loop deactivates it too, which is why it is reactivated at the end.
        /// </summary>
        void CombineMesh()
        {
            MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
            CombineInstance[] combines = new CombineInstance[meshFilters.Length];
            for (int i = 0; i < meshFilters.Length; i++)
            {
                combines[i].mesh = meshFilters[i].sharedMesh;
                combines[i].transform = meshFilters[i].transform.localToWorldMatrix;
                meshFilters[i].gameObject.SetActive(false);
            }
            hull.GetComponent<MeshFilter>().mesh = new Mesh();
            hull.GetComponent<MeshFilter>().mesh.CombineMeshes(combines);
            hull.gameObject.SetActive(true);
        }

        /// <summary>
        /// Derives all steering ranges from one radius: radius 50 gives a detection radius of 100,
        /// a separation max distance of 100 and comfort distance of 50, and a neighbor group max
        /// radius of 100. Behaviours that are missing are skipped.
        /// </summary>
        public void SetRadius(float radius)
        {
            Radar radarBehavior = GetComponent<Radar>();
            if (radarBehavior != null) radarBehavior.DetectionRadius = radius * 2;

            SteerForSeparation separationBehavior = GetComponent<SteerForSeparation>();
            if (separationBehavior != null)
            {
                separationBehavior.MaxDistance = radius * 2;
                separationBehavior.ComfortDistance = radius;
            }

            SteerForNeighborGroup neighborGroupbehavior = GetComponent<SteerForNeighborGroup>();
            if (neighborGroupbehavior != null) neighborGroupbehavior.MaxRadius = radius * 2;
        }

        public void SetPause( bool _paused) {
            paused = _paused;
            // With high quality off, only the paused flag is stored and the particle systems are
            // left as they are.
            if (!displayHQ)
                return;
            if(paused) {
                foreach (var ps in engineGlow)
                {
                    ps.Pause();
                }
            } else {
                foreach (var ps in engineGlow)
                {
                    ps.Play();
                }
            }
        }

        /// <summary>
        /// Both trail setters act on the renderers found in CreateAvatar, so an avatar must have
        /// been created first.
        /// </summary>
        public void SetTrailTimeInCutScene()
        {
            foreach (var item in trailRenderer)
            {
                item.time = trailTimeInCutscene;
            }
        }

        public void SetTrailTime()
        {
            foreach (var item in trailRenderer)
            {
                item.time = trailTime;
            }
        }
    }
}
