/*
 * Draws a hex submap as a moving window of pooled tile sprites, with port and building entities
 * and effects layered on top. Start sets the pan boundary; Load then fills the cell-type grid and
 * valid-point set from config and user data. When the grid center moves far enough, the DynamicMap
 * base supplies the points leaving and entering the screen, tile transforms are recycled, entities
 * are despawned and spawned, and every on-screen renderer is recolored by deploy range around the
 * mothership point. The point-keyed dictionaries must stay in step with what is actually spawned.
 */
using Gamelogic.Grids2;
using UnityEngine;
using PathologicalGames;
using Model.SubMap;
using System.Collections.Generic;
using UBootstrap;
using USingleton;
using System;
using Service;
using Model;

public class PlanetMap : DynamicMap
{
    [SerializeField]
    int dimension = 87;
    [SerializeField]
    float panWidthPerCell = 102f;
    [SerializeField]
    float panHeightPerCell = 94f;

    [SerializeField]
    string tilePrefix = "land";
    [SerializeField]
    string portSprite = "port01";
    [SerializeField]
    string tileFolder = "03_Textures/Submap";
    [SerializeField]
    string entityPool;

    [SerializeField]
    GameObject objhighlight;

    [SerializeField]
    GameObject objhighlightLandingPort;

    /// <summary>
    /// Tints: dark gray for cells failing IsValid(point, 6), lighter gray for valid cells outside
    /// deploy range, white inside range, green for public ports.
    /// </summary>
    [SerializeField]
    Color colorNotValid = new Color(0.3f, 0.3f, 0.3f, 1);

    [SerializeField]
    Color colorOutRange = new Color(0.58f, 0.58f, 0.58f, 1);

    [SerializeField]
    Color colorInRange = new Color(1, 1, 1, 1);

    [SerializeField]
    Color colorPort = new Color(0, 1, 0, 1);

    UBootstrap.SpriteCollection spriteCollection;
    UBootstrap.SpriteCollection spriteCollectionCommon;
    UBootstrap.SpriteCollection spriteCollectionCapital;
    SpriteCollectionManager spriteCollectionManager;
    string spriteCollectionName = string.Empty;
    string spriteCollectionCapitalName = string.Empty;
    string capitalSpriteName = string.Empty;

    /// <summary>
    /// Area type per grid point, copied from the config in Load and null until then; UpdateSprite
    /// subtracts 900 from public-port values to get their base type.
    /// </summary>
    Gamelogic.Grids2.IGrid<GridPoint2, int> gas;
    Dictionary<string, Uai> areas = new Dictionary<string, Uai>();
    GridPoint2 selectedPoint;
    /// <summary>
    /// Stays (-1, -1) until MotherposUpdated gets a position; OnGridCenterChanged reapplies
    /// whatever is stored here.
    /// </summary>
    GridPoint2 myMothershipPoint = new GridPoint2(-1, -1);
    int submapDeployRange = 20;
    CfgSubMap cfgSubMap;
    /// <summary>
    /// These point-keyed maps track what is spawned for the current window: tile transforms and
    /// renderers, entity transforms and renderers, effect prefab names and transforms, and effects
    /// kept when their point leaves the screen.
    /// </summary>
    Dictionary<GridPoint2, Transform> spritesOnScreen = new Dictionary<GridPoint2, Transform>();
    Dictionary<GridPoint2, Transform> entitiesOnScreen = new Dictionary<GridPoint2, Transform>();
    Dictionary<GridPoint2, SpriteRenderer> spriteRendererOnScreen = new Dictionary<GridPoint2, SpriteRenderer>();
    Dictionary<GridPoint2, SpriteRenderer> entityRendererOnScreen = new Dictionary<GridPoint2, SpriteRenderer>();
    Dictionary<GridPoint2, string> fxNameOnScreen = new Dictionary<GridPoint2, string>();
    Dictionary<GridPoint2, Transform> fxOnScreen = new Dictionary<GridPoint2, Transform>();
    Dictionary<GridPoint2, Transform> fxWillNotBeDestroyed = new Dictionary<GridPoint2, Transform>();
    /// <summary>
    /// Points that passed cfgSubMap.IsValid(point, 6) during Load; only these can take the in-range
    /// tint.
    /// </summary>
    Dictionary<GridPoint2, bool> validPoints = new Dictionary<GridPoint2, bool>();
    /// <summary>
    /// Sprite cache keyed by name alone, shared by all three collections.
    /// </summary>
    Dictionary<string, Sprite> spritePool = new Dictionary<string, Sprite>();
    bool loaded = false;
    /// <summary>
    /// Tile transforms freed in the current pass, waiting to be reused for entering points; emptied
    /// at the end of RepositionOrSpawnSprites.
    /// </summary>
    List<Transform> spritesOutOfScreen = new List<Transform>();

    public Transform cellPrefab;

    protected override void Start()
    {
        base.Start();

        SpriteCollectionManager.CreateInstance();
        spriteCollectionManager = SpriteCollectionManager.Instance;

        // With the defaults (dimension 87, cells 102 by 94, validArea 6): pw = 102*81 = 8262 and
        // ph = 94*81 = 7614, giving a rect at (-8262, -7614) sized 7650 by 7050, so x reaches up
        // to -612 and y up to -564.
        int validArea = 6;

        float pw = panWidthPerCell*(dimension - validArea);
        float ph = panHeightPerCell*(dimension - validArea);
        Pan pan = GetComponentInParent<Pan>();
        if(pan != null) {
            pan.SetBoundary(new Rect(-pw, -ph, pw - validArea*panWidthPerCell, ph - validArea*panHeightPerCell));
        }
        objhighlightLandingPort.SetActive(false);
    }

    /// <summary>
    /// Sets the state the drawing and update methods read: cfgSubMap, areas, gas and validPoints;
    /// mapSize is the row count of areaTypes.
    /// </summary>
    public void Load(CfgSubMap kCfgSubMap, UsrSubMap usrSubMap, int kSubmapDeployRange)
    {
        cfgSubMap = kCfgSubMap;
        submapDeployRange = kSubmapDeployRange;
        mapSize = cfgSubMap.areaTypes.Length;
        DateTime nowTime = System.DateTime.Now;

        SpriteCollectionManager.CreateInstance();
        spriteCollectionName = string.Format("05_Prefabs/UI/SubMap/SubMapCollection_{0}", cfgSubMap.tilePrefix);
        spriteCollection = SpriteCollectionManager.Instance.GetCollection(spriteCollectionName);
        spriteCollectionCommon = SpriteCollectionManager.Instance.GetCollection("05_Prefabs/UI/SubMap/SubMapCollection_common");
        tilePrefix = cfgSubMap.tilePrefix;
        portSprite = cfgSubMap.portSprite;
        areas = usrSubMap.areas;
        // The grid is built from the base shape, so every shape point gets a type from the config,
        // and validPoints is filled in the same pass.
        gas = shape.ToGrid<int>();
        foreach (GridPoint2 point in gas.Points)
        {
            int type = cfgSubMap.GetAreaType(point);
            gas[point] = type;
            if(cfgSubMap.IsValid(point, 6)) {
                validPoints[point] = true;
            }
        }
        capitalSpriteName = cfgSubMap.capitalSprite;

        LoadCapitalSprite();
        // UpdateSprite only changes points that already have a tile in spritesOnScreen; for other
        // points the name is built and dropped.
        foreach (GridPoint2 point in shape.Points)
        {
            UpdateSprite(point);
        }

        //update to current center
        OnGridCenterChanged(new GridPoint2(0, 0));
       }

    /// <summary>
    /// Chooses a tile sprite from the point's terrain class and its ground-1 neighbours, then
    /// applies the sprite, sorting order and possibly a tint to the on-screen tile.
    /// </summary>
    private void UpdateSprite(GridPoint2 point)
    {
        string spriteName = string.Empty;
        string pointStr = SubMapService.PointToStr(point);
        Dictionary<int, int> neighbor = new Dictionary<int, int>();
        int type = 0;
        if (!gas.Contains(point))
        {
            return;
        }

        int value = gas[point];
        // Public ports are classified by their base type, 900 lower.
        if (SubMapService.IsPublicPort(value))
        {
            value -= 900;
        }
        // Terrain class: 1 sea, 2 mountain, 3 forest, 4 ground-2, 0 otherwise.
        if(SubMapService.IsSea(value)) {
            type = 1;
        } else if(SubMapService.IsMountain(value)) {
            type = 2;
        } else if(SubMapService.IsForrest(value)) {
            type = 3;
        } else if(SubMapService.IsGround2(value)) {
            type = 4;
        } else {
            type = 0;
        }

        // All six edge slots start at the point's own class; each ground-1 neighbour below clears
        // the two slots paired with it to 0.
        for (int i = 0; i < 6; i++)
        {
            neighbor[i] = type;
        }

        GridPoint2 pointNeighbor;
        //check round
        //order is
        //          5 0
        //         4   1
        //          3 2
        pointNeighbor = point + PointyHexPoint.NorthEast;
        if (shape.Contains(pointNeighbor))
        {
            // A neighbour counts as ground-1 either directly or once the 900 port offset is
            // removed.
            if (SubMapService.IsGround1(gas[pointNeighbor]) || SubMapService.IsGround1(gas[pointNeighbor] - 900))
            {
                neighbor[0] = 0;
                neighbor[1] = 0;
            }
        }

        pointNeighbor = point + PointyHexPoint.NorthWest;
        if (shape.Contains(pointNeighbor))
        {
            if (SubMapService.IsGround1(gas[pointNeighbor]) || SubMapService.IsGround1(gas[pointNeighbor] - 900))
            {
                neighbor[1] = 0;
                neighbor[2] = 0;
            }
        }

        pointNeighbor = point + PointyHexPoint.West;
        if (shape.Contains(pointNeighbor))
        {
            if (SubMapService.IsGround1(gas[pointNeighbor]) || SubMapService.IsGround1(gas[pointNeighbor] - 900))
            {
                neighbor[2] = 0;
                neighbor[3] = 0;
            }
        }

        pointNeighbor = point + PointyHexPoint.SouthWest;
        if (shape.Contains(pointNeighbor))
        {
            if (SubMapService.IsGround1(gas[pointNeighbor]) || SubMapService.IsGround1(gas[pointNeighbor] - 900))
            {
                neighbor[3] = 0;
                neighbor[4] = 0;
            }
        }

        pointNeighbor = point + PointyHexPoint.SouthEast;
        if (shape.Contains(pointNeighbor))
        {
            if (SubMapService.IsGround1(gas[pointNeighbor]) || SubMapService.IsGround1(gas[pointNeighbor] - 900))
            {
                neighbor[4] = 0;
                neighbor[5] = 0;
            }
        }

        pointNeighbor = point + PointyHexPoint.East;
        if (shape.Contains(pointNeighbor))
        {
            if (SubMapService.IsGround1(gas[pointNeighbor]) || SubMapService.IsGround1(gas[pointNeighbor] - 900))
            {
                neighbor[5] = 0;
                neighbor[0] = 0;
            }
        }

        int code = 0;
        foreach(var pair in neighbor) {
            code += (int)(pair.Value * Mathf.Pow(2, pair.Key));
        }
        // Digits run from slot 5 down to slot 0. A sea point whose only ground-1 neighbour lies
        // NorthEast has slots 0 and 1 cleared, so with prefix "land" the name is "land111100".
        spriteName = string.Format("{0}{1}{2}{3}{4}{5}{6}", tilePrefix, neighbor[5], neighbor[4], neighbor[3], neighbor[2], neighbor[1], neighbor[0]);

        //if not city, use the tile variant
        if (!SubMapService.IsCity(gas[point]))
        {
            // Non-city cells take a variant from the type's remainder by 50: type 53 gives 3 and a
            // name ending "_3"; a remainder of 0 keeps the base name.
            int theOne = gas[point] % 50;
            if (theOne > 0)
            {
                spriteName = string.Format("{0}_{1}", spriteName, theOne);
            }
        }

        if (spritesOnScreen.ContainsKey(point))
        {
            // Sorting order falls as Y rises: Y = 10 gives 40 for the tile and 242 for its
            // highlight, so cells with smaller Y draw over cells with larger Y.
            int sortingOrder = 50 - point.Y;
            SpriteRenderer ren = spritesOnScreen[point].GetComponent<SpriteRenderer>();
            Transform highlight = spritesOnScreen[point].Find("highlight");
            SpriteRenderer renHighlight = highlight.GetComponent<SpriteRenderer>();
            renHighlight.sortingOrder = sortingOrder + 202;
            // A refreshed tile loses its highlight until Highlight is called for it again.
            highlight.gameObject.SetActive(false);


            ren.sprite = this.GetSprite(spriteCollection, spriteName);

            ren.sortingOrder = sortingOrder;
            // Points in validPoints keep their current tint here; MotherposUpdated sets their
            // in-range or out-of-range color.
            if(!validPoints.ContainsKey(point)) {
                if(cfgSubMap.IsValid(point, 6)) {
                    ren.color = colorOutRange;
                } else {
                    ren.color = colorNotValid;
                }
            } 
        }
    }

    /// <summary>
    /// Runs once per instance because of loaded: the capital collection comes from the first
    /// capital area with a non-empty i, and later calls change nothing even if areas changed.
    /// </summary>
    public void LoadCapitalSprite()
    {
        if(!loaded) {
            loaded = true;
            foreach (Uai area in areas.Values)
            {
                if (SubMapService.IsCapital(area.a) && area.i != string.Empty)
                {
                    spriteCollectionCapitalName = string.Format("05_Prefabs/UI/SubMap/SubMapCollection_{0}", area.i);
                    spriteCollectionCapital = SpriteCollectionManager.Instance.GetCollection(spriteCollectionCapitalName);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Freed tile transforms must be collected before entering points can reuse them, so removal
    /// runs before repositioning.
    /// </summary>
    private void UpdateSprites()
    {
        RemoveSpritesOutOfScreen();
        RepositionOrSpawnSprites();
        DespawnEntitiesHelper();
        SpawnEntitiesHelper();
    }

    private void RemoveSpritesOutOfScreen()
    {
        List<GridPoint2> toOutOfScreen = new List<GridPoint2>(pointsOutOfScreen.Keys);
        foreach (var point in toOutOfScreen)
        {
            Transform sprite = spritesOnScreen.GetValueOrDefault(point, null);
            if (sprite != null)
            {
                // Not despawned yet: kept in spritesOutOfScreen so an entering point can reuse it.
                spritesOutOfScreen.Add(sprite);         
            }
            spritesOnScreen.Remove(point);
            spriteRendererOnScreen.Remove(point);
        }
    }

    private void RepositionOrSpawnSprites()
    {
        foreach (var point in pointsJustEnterScreen.Keys)
        {
            // The pool spawns a new Cell only when no freed tile is left; otherwise the first
            // freed tile moves to the new point.
            Transform prefab = PoolManager.Pools[entityPool].prefabs["Cell"];
            GameObject tObj = null;
            if (spritesOutOfScreen.Count == 0)
            {
                tObj = PoolManager.Pools[entityPool].Spawn(prefab).gameObject;
                
            }
            else
            {
                tObj = spritesOutOfScreen[0].gameObject;
                spritesOutOfScreen.RemoveAt(0);
            }
            // Registered before UpdateSprite runs, since UpdateSprite only styles points already
            // in spritesOnScreen.
            spritesOnScreen[point] = tObj.transform;
            spriteRendererOnScreen[point] = tObj.GetComponent<SpriteRenderer>();
            tObj.transform.SetParent(transform, false);
            tObj.transform.localPosition = gridMap.GridToWorld(point);
            tObj.transform.localScale = Vector3.one;
            UpdateSprite(point);
        }

        // Freed tiles not reused go back to the pool: if 5 points left and 3 entered, 2 are
        // despawned here.
        foreach (var sprite in spritesOutOfScreen)        
        {
            PoolManager.Pools[entityPool].Despawn(sprite, PoolManager.Pools[entityPool].transform);
        }

        spritesOutOfScreen.Clear();
    }

    /// <summary>
    /// For each leaving point with an entity, despawns the entity and any effect not listed in
    /// fxWillNotBeDestroyed, and drops the point from the entity and effect-name maps; an exempt
    /// effect stays spawned and stays in fxOnScreen.
    /// </summary>
    private void DespawnEntitiesHelper()
    {
        List<GridPoint2> toOutOfScreen = new List<GridPoint2>(pointsOutOfScreen.Keys);
        foreach (var point in toOutOfScreen)
        {
            if (entitiesOnScreen.ContainsKey(point))
            {
                Transform entity = entitiesOnScreen[point];
                if (entity != null)
                {
                    if (fxOnScreen.ContainsKey(point) && !fxWillNotBeDestroyed.ContainsKey(point))
                    {
                        Transform fxtf = fxOnScreen[point];
                        PoolManager.Pools[entityPool].Despawn(fxtf, PoolManager.Pools[entityPool].transform);
                        fxOnScreen.Remove(point);
                    }
                    if (fxNameOnScreen.ContainsKey((point)))
                    {
                        fxNameOnScreen.Remove(point);
                    }
                    PoolManager.Pools[entityPool].Despawn(entity, PoolManager.Pools[entityPool].transform);
                }
                entitiesOnScreen.Remove(point);
                entityRendererOnScreen.Remove(point);
            }
        }
    }

    /// <summary>
    /// Public ports on entering points get a port entity with portSprite from the common
    /// collection; other points get a building only when their area has a non-empty i and no entity
    /// is there yet.
    /// </summary>
    private void SpawnEntitiesHelper()
    {
        foreach (var point in pointsJustEnterScreen.Keys)
        {
            if (SubMapService.IsPublicPort(gas[point]))
            {
                Transform prefab = PoolManager.Pools[entityPool].prefabs["submap port"];
                GameObject tObj = PoolManager.Pools[entityPool].Spawn(prefab).gameObject;
                entitiesOnScreen[point] = tObj.transform;
                tObj.transform.SetParent(transform, false);
                tObj.transform.localPosition = gridMap.GridToWorld(point);
                SpriteRenderer renderer = tObj.GetComponent<SpriteRenderer>();
                renderer.sprite = GetSprite(spriteCollectionCommon, portSprite);
                entityRendererOnScreen[point] = renderer;  
            }
            else
            {
                string pointStr = SubMapService.PointToStr(point);
                if (areas.ContainsKey(pointStr))
                {
                    Uai uai = areas[pointStr];
                    if(uai.i != string.Empty && !entitiesOnScreen.ContainsKey(point)) {
                        SpawnEntity(uai, point);
                    }
                }
            }

        }
    }

    /// <summary>
    /// Once a name is cached, later requests return that sprite whatever collection is passed.
    /// </summary>
    private Sprite GetSprite(SpriteCollection collection, string spriteName)
    {
        if (spritePool.ContainsKey(spriteName))
        {
            return spritePool[spriteName];
        }
        Sprite sprite = collection.GetSprite(spriteName);
        spritePool[spriteName] = sprite;
        return sprite;
    }
    /// <summary>
    /// At most one effect per point: a point already in fxOnScreen is left as it is.
    /// willNotBeDestroyed keeps the effect when DespawnEntitiesHelper clears the point.
    /// </summary>
    private void SpawnSfx(GridPoint2 point, string prefabName, bool willNotBeDestroyed = false)
    {
        if (!fxOnScreen.ContainsKey(point))
        {
            Transform prefab = PoolManager.Pools[entityPool].prefabs[prefabName];
            GameObject tObj = PoolManager.Pools[entityPool].Spawn(prefab).gameObject;
            tObj.transform.SetParent(transform, false);
            tObj.transform.localPosition = gridMap.GridToWorld(point);
            fxOnScreen[point] = tObj.transform;
            fxNameOnScreen[point] = prefabName;
            if (willNotBeDestroyed)
            {
                fxWillNotBeDestroyed[point] = tObj.transform;
            }
        }
    }

    private void DespawnSfx(GridPoint2 point)
    {
        if (fxOnScreen.ContainsKey(point))
        {
            Transform sfx = fxOnScreen[point];
            PoolManager.Pools[entityPool].Despawn(sfx, PoolManager.Pools[entityPool].transform);
            fxOnScreen.Remove(point);
        }
    }

    /// <summary>
    /// Not recorded in fxOnScreen, so none of this class's despawn paths reach it.
    /// </summary>
    public void SpawnSelfDestroySfx(GridPoint2 point, string prefabName)
    {
        Transform prefab = PoolManager.Pools[entityPool].prefabs[prefabName];
        GameObject tObj = PoolManager.Pools[entityPool].Spawn(prefab).gameObject;
        tObj.transform.SetParent(transform, false);
        tObj.transform.localPosition = gridMap.GridToWorld(point);
    }

    /// <summary>
    /// Moves no farther than distanceToIgnore do nothing, and center stays at the last accepted
    /// position.
    /// </summary>
    public override void OnGridCenterChanged(GridPoint2 pos)
    {

        if (DynamicMap.EuclideanDistance(center, pos) > distanceToIgnore)
        {
            // The leaving and entering sets are computed from the old center, so center is
            // replaced only afterwards; the entered set is cleared at the end so the next move
            // starts empty.
            UpdatedPointsOnScreen(center, pos, distanceToCheck);
            center = pos;
            UpdateSprites();
            // New tiles carry only UpdateSprite's tint, so the deploy-range colors are reapplied
            // to every on-screen renderer.
            MotherposUpdated(myMothershipPoint);
            ClearPointsJustEnteredScreen();
        }
    }

    /// <summary>
    /// The old selection is unhighlighted first; a tap outside the shape, before Load, or on a cell
    /// failing IsValid(pos, 6) leaves selectedPoint unchanged but no longer highlighted.
    /// </summary>
    public override void OnTap(GridPoint2 pos)
    {
        Highlight(selectedPoint, false);
        if(shape != null && shape.Contains(pos) && cfgSubMap != null && cfgSubMap.IsValid(pos, 6)) {
            selectedPoint = pos;
            Highlight(selectedPoint, true);
        }
     }

    /// <summary>
    /// Only points with an on-screen tile have a highlight child to toggle; other points are
    /// ignored.
    /// </summary>
    private void Highlight(GridPoint2 point, bool highlight)
    {
        if (spritesOnScreen.ContainsKey(point))
        {
            Transform tf = spritesOnScreen[point].Find("highlight");
            if (tf != null)
            {
                if (highlight)
                {
                    tf.gameObject.SetActive(true);
                }
                else
                {
                    tf.gameObject.SetActive(false);
                }

            }
        }
    }

    /// <summary>
    /// Chooses the sprite by area kind: capitals use the capital collection and capitalSpriteName,
    /// cities with a non-empty u also get the trading effect, and the rest use i from the common
    /// collection. A remembered effect name for the point is respawned, which does nothing if an
    /// effect is already there.
    /// </summary>
    private void SpawnEntity(Uai uai, GridPoint2 p)
    {
        Transform prefab = PoolManager.Pools[entityPool].prefabs["submap building"];
        GameObject tObj = PoolManager.Pools[entityPool].Spawn(prefab).gameObject;
        entitiesOnScreen[p] = tObj.transform;
        tObj.transform.SetParent(transform, false);
        tObj.transform.localPosition = gridMap.GridToWorld(p);
        SpriteRenderer renderer = tObj.GetComponent<SpriteRenderer>();
        entityRendererOnScreen[p] = renderer;
        string imageName = string.Empty;
        if (SubMapService.IsCapital(uai.a))
        {
            renderer.sprite = GetSprite(spriteCollectionCapital, capitalSpriteName);
            GetPointsInRange(p, 1);
        }
        else if (SubMapService.IsCity(uai.a) && uai.u != string.Empty)
        {
            SpawnSfx(p, "fx trading in progress");
            imageName = uai.i;
            renderer.sprite = GetSprite(spriteCollectionCommon, imageName);
        }
        else
        {
            imageName = uai.i;
            renderer.sprite = GetSprite(spriteCollectionCommon, imageName);
        }
        if (fxNameOnScreen.ContainsKey(p))
        {
            SpawnSfx(p, fxNameOnScreen[p], false);
        }
        tObj.transform.localEulerAngles = Vector3.zero;
        if (spritesOnScreen.ContainsKey(p))
        {
            // Entities sort 101 above their tile and the label panel one above that: Y = 10 gives
            // tile 40, entity 141, panel 142.
            renderer.sortingOrder = spritesOnScreen[p].GetComponent<SpriteRenderer>().sortingOrder + 101;
        }
        // An empty t hides the label panel; otherwise the panel shows t as its text.
        if (uai.t == string.Empty)
        {
            UIPanel panel = tObj.GetComponentInChildren<UIPanel>();
            panel.enabled = false;
        }
        else
        {
            UIPanel panel = tObj.GetComponentInChildren<UIPanel>();
            panel.sortingOrder = renderer.sortingOrder + 1;
            panel.enabled = true;
            UILabel label = tObj.GetComponentInChildren<UILabel>();
            label.text = uai.t;
        }
    }

    /// <summary>
    /// Refreshes entities and effects on on-screen points from the areas dictionary taken in Load;
    /// tile sprites are not changed.
    /// </summary>
    public void UpdateMap(UsrSubMap usrSubMap)
    {
        foreach (var point in pointsOnScreen.Keys)
        {
            string pointStr = SubMapService.PointToStr(point);
            MapPoint2MF mapPoint = SubMapService.GridPointXy(point.X, point.Y);
            if (areas.ContainsKey(pointStr))
            {
                Uai newUai = areas[pointStr];
                int type = this.cfgSubMap.areaTypes[mapPoint.x][mapPoint.y];
                // Cities keep their entity; only the trading effect follows whether u is set.
                if (SubMapService.IsCity(newUai.a))
                {
                    if (newUai.u != string.Empty)
                    {
                        SpawnSfx(point, "fx trading in progress");
                    }
                    else
                    {
                        DespawnSfx(point);
                    }
                }
                else
                {
                    // Other areas spawn an entity when i becomes set and lose it when i is
                    // cleared; public ports are left to the port entity from SpawnEntitiesHelper.
                    if (newUai.i != string.Empty && !entitiesOnScreen.ContainsKey(point)
                        && !SubMapService.IsPublicPort(type))
                    {
                        SpawnEntity(newUai, point);
                    }
                    else if (newUai.i == string.Empty && entitiesOnScreen.ContainsKey(point)
                        && !SubMapService.IsPublicPort(type))
                    {
                        Transform entity = entitiesOnScreen[point];
                        PoolManager.Pools[entityPool].Despawn(entity, PoolManager.Pools[entityPool].transform);
                        entitiesOnScreen.Remove(point);
                        entityRendererOnScreen.Remove(point);
                    }
                }
            } else {
                // Both coordinates are checked against the row count of areaTypes. With no area
                // record, any entity here is removed unless the cell type is capital or public
                // port.
                if(mapPoint.x >= 0 && mapPoint.x < cfgSubMap.areaTypes.Length && mapPoint.y >= 0 && 
                    mapPoint.y < cfgSubMap.areaTypes.Length) {
                    int type = cfgSubMap.areaTypes[mapPoint.x][mapPoint.y];
                    if(entitiesOnScreen.ContainsKey(point) && !SubMapService.IsCapital(type) && !SubMapService.IsPublicPort(type)) {
                        Transform entity = entitiesOnScreen[point];
                        PoolManager.Pools[entityPool].Despawn(entity, PoolManager.Pools[entityPool].transform);
                        entitiesOnScreen.Remove(point);
                        entityRendererOnScreen.Remove(point);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides the marker when the point has no on-screen tile.
    /// </summary>
    public void HighlightLandingPort(GridPoint2 point)
    {
        if (spritesOnScreen.ContainsKey(point))
        {
            objhighlightLandingPort.transform.position = spritesOnScreen[point].transform.position;
            objhighlightLandingPort.SetActive(true);
        }
        else
        {
            objhighlightLandingPort.SetActive(false);
        }
    }

    public bool IsVisible(GridPoint2 point)
    {
        return spritesOnScreen.ContainsKey(point);
    }

    /// <summary>
    /// Collects every cell within range hex steps of point, using NorthEast (i) and East (j) as
    /// axes with i, j and i + j each within range. Range 1 gives 7 points; range 20 gives 3*20*21 +
    /// 1 = 1261.
    /// </summary>
    private Dictionary<GridPoint2, bool> GetPointsInRange(GridPoint2 point, int range)
    {
        Dictionary<GridPoint2, bool> points = new Dictionary<GridPoint2, bool>();

        for (int i = range; i >= 0; i--)
        {
            for (int j = range - i; j >= -range; j--)
            {
                points[point + PointyHexPoint.East * j + PointyHexPoint.NorthEast * i] = true;
            }
        }

        for (int i = -range; i < 0; i++)
        {
            for (int j = -range - i; j <= range; j++)
            {
                points[point + PointyHexPoint.East * j + PointyHexPoint.NorthEast * i] = true;
            }
        }
        return points;
    }

    /// <summary>
    /// Stores the point for later recoloring, then tints every on-screen tile and entity. With a
    /// valid point, ports are green, valid points within submapDeployRange are white, other IsValid
    /// cells are light gray and the rest dark gray; entities follow the same rules without the port
    /// case. Without a valid point nothing gets the in-range tint.
    /// </summary>
    public void MotherposUpdated(GridPoint2 mothershipPoint)
    {
        myMothershipPoint = mothershipPoint;

        // gas is null before Load, which sends the call to the branch without range tints.
        if (gas != null && SubMapService.IsGridPointValid(myMothershipPoint, cfgSubMap.areaTypes.Length, true))
        {
            Dictionary<GridPoint2, bool> pointsInRange = GetPointsInRange(mothershipPoint, submapDeployRange);
            foreach (var pair in spriteRendererOnScreen)
            {
                SpriteRenderer renderer = pair.Value;
                if (SubMapService.IsPublicPort(gas[pair.Key]))
                {
                    pair.Value.color = colorPort;

                }
                else if (pointsInRange.ContainsKey(pair.Key) && validPoints.ContainsKey(pair.Key))
                {
                    pair.Value.color = colorInRange;
                }
                else if (cfgSubMap.IsValid(pair.Key, 6))
                {
                    pair.Value.color = colorOutRange;
                }
                else
                {
                    pair.Value.color = colorNotValid;
                }
            }

            foreach (var pair in entityRendererOnScreen)
            {
                if (pointsInRange.ContainsKey(pair.Key) && validPoints.ContainsKey(pair.Key))
                {
                    pair.Value.color = colorInRange;
                }
                else if (cfgSubMap.IsValid(pair.Key, 6))
                {
                    pair.Value.color = colorOutRange;
                }
                else
                {
                    pair.Value.color = colorNotValid;
                }
            }
        }
        else
        {
            foreach (var pair in spriteRendererOnScreen)
            {
                if (SubMapService.IsPublicPort(gas[pair.Key]))
                {
                    pair.Value.color = colorPort;
                }
                else if (cfgSubMap.IsValid(pair.Key, 6))
                {
                    pair.Value.color = colorOutRange;
                }
                else
                {
                    pair.Value.color = colorNotValid;
                }
            }

            foreach (var pair in entityRendererOnScreen)
            {
                if (cfgSubMap.IsValid(pair.Key, 6))
                {
                    pair.Value.color = colorOutRange;
                }
                else
                {
                    pair.Value.color = colorNotValid;
                }
            }

        }

    }
}
