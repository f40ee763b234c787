/*
 * Draws a mini map of the sub map. On Start it spawns pooled marker sprites for the first capital
 * tile found, the own mothership, other motherships and the cities. Each marker is tinted by a
 * one-letter relation code and placed under mapBg by scaling world positions into mini-map units
 * centred on the background. Update moves the tracked mothership and fleet markers each frame and
 * hides them once their source is no longer valid. OnTap turns a tapped point back into world
 * units for the view model, and Dispose returns the spawned markers to their pool.
 */
using System.Collections.Generic;
using Gamelogic.Grids2;
using UnityEngine;
using PathologicalGames;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/SubMap/panel mini map")]
    /// <summary>
    /// The Panel of MiniMap, of SubMapUI
    /// </summary>
    public class PanelMiniMapView : UIView
    {
        [SerializeField] UIButton btnHide;
        [SerializeField] Transform mapBg;
        [SerializeField] string entityPool;

        [SerializeField] UILabel lblTitle;

        /// <summary>
        /// mapUnitLength is the mini-map size of one tile and mapSize the tile count per side;
        /// InitMap rescales both from the config.
        /// </summary>
        [SerializeField] float mapUnitLength = 5;
        [SerializeField] int mapSize = 50;

        /// <summary>
        /// World-space size of one tile; physical positions are divided by these to get tile units.
        /// </summary>
        [SerializeField] float map3DUnitWidth = 110;
        [SerializeField] float map3DUnitHeight = 128;

        Transform mothershipTrans;

        UISprite capitalSprite;

        List<Transform> fleetTrans = new List<Transform>();
        List<Transform> oppTrans = new List<Transform>();

        /// <summary>
        /// Every marker spawned by addToMiniMap is kept here so Dispose can despawn it.
        /// </summary>
        List<Transform> points = new List<Transform>();

        /// <summary>
        /// Marker tints chosen in addToMiniMap by relation code.
        /// </summary>
        public static Color COLOR_NIL = new Color(255/255f,255/255f,255/255);
        public static Color COLOR_SELF = new Color(108/255f,245/255f,255/255);
        public static Color COLOR_ENEMY = new Color(255/255f,107/255f,107/255f);
        public static Color COLOR_ALLY = new Color(36/255f,170/255f,130/255f);

        public PanelMiniMapVM viewModel
        {
            get { return (PanelMiniMapVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            Bind(btnHide, this.viewModel.Close, "07_sfx/sfx generic click");
            this.Bind<PanelMiniMapVM, string>(lblTitle, viewModel, vm => vm.title, true);

            InitMap();
        }

        void InitMap()
        {
            // Keeps the total extent mapSize * mapUnitLength unchanged. With the defaults 5 and 50
            // and a 25-row config, the unit becomes 5*50/25 = 10 and the size 25, still 250
            // across.
            mapUnitLength = mapUnitLength * mapSize / viewModel.cfgSubMap.areaTypes.Length;
            mapSize = viewModel.cfgSubMap.areaTypes.Length;


            // The background stays hidden while markers are spawned and parented, and is shown
            // again once all are placed.
            mapBg.gameObject.SetActive(false);
            //Add capital
            bool hasCapital = false;
            // Scans rows then columns and stops at the first capital tile, so at most one capital
            // marker is added.
            for(int i=0;i<viewModel.cfgSubMap.areaTypes.Length;i++)
            {
                for (int j = 0; j < viewModel.cfgSubMap.areaTypes[i].Length; j++)
                {
                    if (Service.SubMapService.IsCapital(viewModel.cfgSubMap.areaTypes[i][j]))
                    {
                        addToMiniMap(Service.SubMapService.XyToGridPoint(i, j),"mini map capital",string.Empty);
                        hasCapital = true;
                        break;
                    }
                }
                if (hasCapital)
                    break;
            }



            //Add mothership
            if (viewModel.mothershipPos != null)
            {
                // The player's own mothership is placed from its current world position and tinted
                // with the self code "s".
                addToMiniMap(
                            Service.SubMapService.PhyPosToGridPoint(viewModel.mothershipPos.currentPos),
                            "mini map mothership",
                            "s"
                        );
            }
            // mothershipsInfo is read in step with mothershipGrids, so it needs an entry for every
            // grid.
            for (int i = 0; i < viewModel.mothershipGrids.Count; i++)
            {
                addToMiniMap(
                            viewModel.mothershipGrids[i],
                            "mini map mothership",
                            viewModel.mothershipsInfo[i]
                        );
            }

            for (int i = 0; i < viewModel.cityGrids.Count; i++)
            {
                // The level is the icon name's last character counted from "a". An icon ending in
                // "c" gives 2 and the prefab "mini map city lv2". cityIcons and cityInfo need an
                // entry for every city grid.
                byte a = System.Text.Encoding.ASCII.GetBytes("a")[0];
                byte b = System.Text.Encoding.ASCII.GetBytes(viewModel.cityIcons[i])[viewModel.cityIcons[i].Length-1];

                int num = (int)b-(int)a;

                addToMiniMap(
                            viewModel.cityGrids[i],
                            "mini map city lv" + num,
                            viewModel.cityInfo[i]
                        );
            }
            mapBg.gameObject.SetActive(true);
        }

        void addToMiniMap(GridPoint2 point, string prefabName, string gridInfo)
        {
            // The pool named by entityPool must exist and hold a prefab with this name.
            SpawnPool prefabPool = PoolManager.Pools[entityPool];
            Transform entityPrefab = prefabPool.prefabs[prefabName];
            GameObject entityGO = prefabPool.Spawn(entityPrefab).gameObject;

            //Set color

            Color c = COLOR_NIL;
            // Codes "s", "a" and "e" select self, ally and enemy; any other code keeps COLOR_NIL.
            switch(gridInfo)
            {
                case "s":
                    c = COLOR_SELF;
                    break;
               
                case "a":
                    c = COLOR_ALLY;
                    break;

                case "e":
                    c = COLOR_ENEMY;
                    break;
            }

            entityGO.GetComponent<UISprite>().color = c;


            Helpers.SetParent(entityGO.transform, mapBg, true, true, true, false);

            Vector3 phyPos = Service.SubMapService.GridPointToPhyPos(point);
            // World units become mini-map units around the background's centre. With unit 5 and
            // size 50, phyPos.x = 1100 gives 1100/110*5 - 125 = -75. The y value is shifted up by
            // one tile before centring.
            entityGO.transform.localPosition = new Vector3(
                (phyPos.x) / map3DUnitWidth * mapUnitLength - mapSize * mapUnitLength / 2.0f,
                (phyPos.y / map3DUnitHeight + 1) * mapUnitLength - mapSize * mapUnitLength / 2.0f,
                0
            );

            // Recorded so Dispose can return the marker to the pool.
            points.Add(entityGO.transform);
            oppTrans.Add(entityGO.transform);
        }

        void Update()
        {
            //Update mothership position
            if (mothershipTrans != null)
            {
                // The position object is advanced before currentPos is read. When its from point
                // is invalid, the marker is hidden rather than moved.
                viewModel.mothershipPos.Update();
                if (viewModel.mothershipPos.from.IsValid())
                {
                    mothershipTrans.transform.localPosition = new Vector3(
                        (viewModel.mothershipPos.currentPos.x) / map3DUnitWidth * mapUnitLength - mapSize * mapUnitLength / 2.0f,
                        (viewModel.mothershipPos.currentPos.y / map3DUnitHeight + 1) * mapUnitLength - mapSize * mapUnitLength / 2.0f,
                        0
                        );
                }
                else
                {

                    if (mothershipTrans.gameObject.activeSelf)
                        mothershipTrans.gameObject.SetActive(false);
                }
            }

            //Update fleet position
            for (int i = 0; i < fleetTrans.Count; i++)
            {
                // fleetPoses is indexed alongside fleetTrans, so it needs at least as many
                // entries.
                viewModel.fleetPoses[i].Update();
                if (viewModel.fleetPoses[i].from.IsValid())
                {
                    fleetTrans[i].transform.localPosition = new Vector3(
                             (viewModel.fleetPoses[i].currentPos.x) / map3DUnitWidth * mapUnitLength - mapSize * mapUnitLength / 2.0f,
                                (viewModel.fleetPoses[i].currentPos.y / map3DUnitHeight + 1) * mapUnitLength - mapSize * mapUnitLength / 2.0f,
                            0);
                }
                else
                {
                    if (fleetTrans[i].gameObject.activeSelf)
                        fleetTrans[i].gameObject.SetActive(false);
                }
            }
        }

        public override void Dispose()
        {
            // Despawns only while the pool still exists. points is cleared either way, so a second
            // Dispose despawns nothing.
            if (PoolManager.Pools.ContainsKey(entityPool))
            {
                foreach(var t in points){
                    PoolManager.Pools[entityPool].Despawn(t,PoolManager.Pools[entityPool].transform);
                }
            }

            points.Clear();

            base.Dispose();
        }


        public void OnTap(Vector3 position)
        {
            // Undoes the centring and scaling used when placing markers, turning mini map units
            // back into world units; the result is passed on.
            viewModel.OnTap(new Vector3((position.x +mapSize*mapUnitLength/2.0f)*map3DUnitWidth/mapUnitLength,(position.y+mapSize*mapUnitLength/2.0f)*map3DUnitHeight/mapUnitLength,0));
        }
    }
}
