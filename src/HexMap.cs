/*
 * Draws and maintains a hex submap. Load fills a per-cell terrain grid from the config, picks each
 * tile's sprite from its own terrain and its land neighbours, places the capital's building, and
 * then shows only the cells near a focus point. When TKGridEventTrigger reports a new grid point,
 * ForceUpdateGrid gathers the cells within distanceToCheck of it and switches cell objects on or
 * off. It then returns unneeded buildings, ports and effects to the entity pool and spawns missing
 * ones from the user's area data. UpdateMap swaps in new area data and repeats that refresh around
 * the last focus point, while taps move a per-cell selection highlight.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Gamelogic.Extensions;
using PathologicalGames;
using Gamelogic.Grids2;
using Model.SubMap;
using System.Linq;
using UBootstrap;

/// <summary>
/// Each cell is expected to carry a SpriteRenderer and a child named highlight; UpdateSprite, the
/// per-cell Highlight and UpdateColor read them from the cell.
/// </summary>
public class HexMap : GridBehaviour<GridPoint2, TileCell>
{
    /// <summary>
    /// Tint UpdateColor uses for terrain values below 100, negatives included; seaColor covers
    /// 100–199 and mountainColor 200–299.
    /// </summary>
    [SerializeField] private Color groundColor = new Color(0, 0, 0, 1);
    [SerializeField] private Color seaColor = new Color(0, 0, 0, 1);
    [SerializeField] private Color mountainColor = new Color(0, 0, 0, 1);
    /// <summary>
    /// Tint given to a cell's highlight child while it is the tapped selection; it goes back to
    /// white when deselected.
    /// </summary>
    [SerializeField] private Color selectedColor = new Color(1, 1, 1, 1);
    /// <summary>
    /// Supplies TapPosition in OnTap; Start falls back to a component on the same GameObject when
    /// none is assigned.
    /// </summary>
    [SerializeField] private TKGridEventTrigger eventTrigger;

    /// <summary>
    /// Prefix of tile sprite names built in UpdateSprite; Load replaces it with the config's
    /// tilePrefix.
    /// </summary>
    [SerializeField] private string tilePrefix = "land";
    [SerializeField] private string tileFolder = "03_Textures/Submap";
    /// <summary>
    /// Single shared marker moved by the public Highlight(point), separate from each cell's own
    /// highlight child.
    /// </summary>
    [SerializeField] private GameObject objhighlight;
    [SerializeField] private string uiPool;
    /// <summary>
    /// Name of the pool that supplies building, port and effect objects; every spawn and despawn
    /// here goes through it.
    /// </summary>
    [SerializeField] private string entityPool;
    /// <summary>
    /// Local position of the level badge object in AddBuilding.
    /// </summary>
    [SerializeField] private Vector3 levelPosition = new Vector3(30, -30, 0);
    /// <summary>
    /// Range passed to GetPointsInRange, measured in the summed step costs from EuclideanDistance.
    /// </summary>
    [SerializeField] private int distanceToCheck = 1;
    /// <summary>
    /// Path of the terrain sprite collection loaded in Load, kept so OnDestroy can release it by
    /// name.
    /// </summary>
    string spriteCollectionName = string.Empty;
    SpriteCollection spriteCollection;
    /// <summary>
    /// Shared collection for building, port and city icons.
    /// </summary>
    SpriteCollection spriteCollectionCommon;
    /// <summary>
    /// Path and collection for the capital's icons, set by LoadCapitalSprite.
    /// </summary>
    string spriteCollectionCapitalName = string.Empty;
    SpriteCollection spriteCollectionCapital;
    SpriteCollectionManager spriteCollectionManager;

    /// <summary>
    /// Cell whose highlight child is on; OnTap clears it before choosing a new one.
    /// </summary>
    GridPoint2 selectedPoint;
    /// <summary>
    /// Holds only cells whose terrain value is 0 or more; UpdateTagAndBuildings shows no cell
    /// outside it, and ports are only spawned on its cells.
    /// </summary>
    Dictionary<GridPoint2, bool> gasDict = new Dictionary<GridPoint2, bool>();
    /// <summary>
    /// Terrain value per cell, built from the grid's shape by Load; the Service.SubMapService
    /// predicates classify these values.
    /// </summary>
    IGrid<GridPoint2, int> gas;
    /// <summary>
    /// Sprite name looked up in the capital collection for whichever area counts as capital.
    /// </summary>
    string capitalSpriteName = string.Empty;
    /// <summary>
    /// User area data keyed by PointToStr of a grid point. It stays null until Load or UpdateMap,
    /// which keeps OnGridPointChanged idle.
    /// </summary>
    Dictionary<string, Uai> areas;

    /// <summary>
    /// Focus point of the latest refresh; Load sets it to a capital cell and UpdateMap refreshes
    /// around it.
    /// </summary>
    GridPoint2 lastGridPoint = new GridPoint2();
    Dictionary<GridPoint2, Transform> tagsOnScreen = new Dictionary<GridPoint2, Transform>();
    /// <summary>
    /// Pooled building or port object spawned for each point.
    /// </summary>
    Dictionary<GridPoint2, Transform> entitiesOnScreen = new Dictionary<GridPoint2, Transform>();
    /// <summary>
    /// Effect prefab name per point. It outlives the spawned effect, so SpawnEntitiesHelper can
    /// spawn it again when the point's building comes back.
    /// </summary>
    Dictionary<GridPoint2, string> fxNameOnScreen = new Dictionary<GridPoint2, string>();
    /// <summary>
    /// Spawned effect instance per point, despawned in DespawnEntitiesHelper.
    /// </summary>
    Dictionary<GridPoint2, Transform> fxOnScreen = new Dictionary<GridPoint2, Transform>();

    /// <summary>
    /// Makes LoadCapitalSprite search only once per instance, even if Load runs again.
    /// </summary>
    bool loaded = false;

    private void Start()
    {
        if (eventTrigger == null)
        {
            eventTrigger = this.GetRequiredComponent<TKGridEventTrigger>();
        }

        // Passing (-1,-1) hides the shared marker at startup whenever that point is outside the
        // grid.
        Highlight(new GridPoint2(-1, -1));

        // The event is static, so OnDestroy must remove this handler or the event keeps holding
        // this component after it is destroyed.
        TKGridEventTrigger.onGridPointChanged += OnGridPointChanged;
        // Load also calls CreateInstance before using the manager.
        SpriteCollectionManager.CreateInstance();
        spriteCollectionManager = SpriteCollectionManager.Instance;
    }

    /// <summary>
    /// Loads the icon collection named after the i value of the first area whose a value counts as
    /// capital. areas must already be set, which is why Load calls this after assigning it. Later
    /// calls do nothing once loaded is true, even if no capital area was found.
    /// </summary>
    public void LoadCapitalSprite()
    {
        if (!loaded)
        {
            loaded = true;
            foreach (var i in areas)
            {
                if (Service.SubMapService.IsCapital(i.Value.a) && i.Value.i != string.Empty)
                {
                    spriteCollectionCapitalName = string.Format("05_Prefabs/UI/SubMap/SubMapCollection_{0}", i.Value.i);
                    spriteCollectionCapital = SpriteCollectionManager.Instance.GetCollection(spriteCollectionCapitalName);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Releases only the collections loaded by name; spriteCollectionCommon is not destroyed here.
    /// </summary>
    private void OnDestroy()
    {
        TKGridEventTrigger.onGridPointChanged -= OnGridPointChanged;
        if (spriteCollectionName != string.Empty && spriteCollection != null && spriteCollectionManager != null)
        {
            spriteCollectionManager.DestroyCollection(spriteCollectionName);
        }

        if (spriteCollectionCapitalName != string.Empty && spriteCollectionCapital != null && spriteCollectionManager != null)
        {
            spriteCollectionManager.DestroyCollection(spriteCollectionCapitalName);
        }
    }

    /// <summary>
    /// Straight-line distance truncated toward zero. (1,0) gives 1; (1,-1) gives about 1.41, which
    /// becomes 1; (2,1) gives about 2.24, which becomes 2. ForceUpdateGrid uses it as the cost of
    /// each step.
    /// </summary>
    int EuclideanDistance(GridPoint2 p, GridPoint2 q)
    {
        float dx = p.X - q.X;
        float dy = p.Y - q.Y;
        var d = Mathf.Sqrt((dx * dx) + (dy * dy));
        return (int)d;
    }

    /// <summary>
    /// Ignores moves until areas is set; a focus change of at least one unit triggers a full
    /// refresh around the new point.
    /// </summary>
    private void OnGridPointChanged(GridPoint2 pos)
    {
        if (areas != null)
        {
            if (lastGridPoint.Subtract(pos).ToVector2().magnitude >= 1)
            {
                ForceUpdateGrid(pos);
            }
        }
    }

    /// <summary>
    /// Records the new focus and gathers the cells reached through orthogonal hex neighbours within
    /// distanceToCheck, with no cell blocked. It then refreshes visibility and entities for that
    /// set.
    /// </summary>
    private void ForceUpdateGrid(GridPoint2 pos)
    {
        lastGridPoint = pos;
        var pointsToShow = Algorithms.GetPointsInRange(Grid, pos, PointyHexPoint.GetOrthogonalNeighbors, p => true, EuclideanDistance, distanceToCheck);
        UpdateTagAndBuildings(pointsToShow);
    }

    // 將沒有用到的 object 移除
    void DespawnEntitiesHelper(IEnumerable<GridPoint2> pointsToShow)
    {
        // Keys are copied to an array because entries are removed from entitiesOnScreen inside the
        // loop.
        var despawnList = entitiesOnScreen.Keys.ToArray();
        foreach (var i in despawnList)
        {
            var p = Service.SubMapService.PointToStr(i);
            // An entity goes when its point has left the visible set or has no area entry. Port
            // markers have no area entry, so they are despawned on every refresh and spawned again
            // by SpawnEntitiesHelper.
            if (!pointsToShow.Contains(i) || !areas.ContainsKey(p))
            {
                var target = entitiesOnScreen[i];
                if (target != null)
                {
                    PoolManager.Pools[entityPool].Despawn(target, PoolManager.Pools[entityPool].transform);
                }
                entitiesOnScreen.Remove(i);
            }
            else if (areas.ContainsKey(p))
            {
                var area = areas[p];
                // A point still in view whose area now has an empty i also loses its building.
                if (area.i == string.Empty && entitiesOnScreen.ContainsKey(i))
                {
                    var target = entitiesOnScreen[i];
                    PoolManager.Pools[entityPool].Despawn(target, PoolManager.Pools[entityPool].transform);
                    entitiesOnScreen.Remove(i);
                }
            }

            // 清理爆炸 sfx
            var fx = fxOnScreen.GetValueOrDefault(i);
            // This runs for every point that had an entity, kept or not. The name in
            // fxNameOnScreen stays, so the effect can return with its building.
            if (fx != null)
            {
                PoolManager.Pools[entityPool].Despawn(fx, PoolManager.Pools[entityPool].transform);
                fxOnScreen.Remove(i);
            }
        }
    }

    /// <summary>
    /// Spawns what is missing for each visible point. An area with a non-empty i gets a building if
    /// it has none yet; a public-port cell with no area entry gets a port marker. Port markers are
    /// not checked against entitiesOnScreen; this relies on DespawnEntitiesHelper having just
    /// removed every entry without an area.
    /// </summary>
    void SpawnEntitiesHelper(IEnumerable<GridPoint2> pointsToShow)
    {
        foreach (var i in pointsToShow)
        {
            var p = Service.SubMapService.PointToStr(i);
            if (areas.ContainsKey(p))
            {
                var area = areas[p];
                if (area.i != string.Empty && !entitiesOnScreen.ContainsKey(i))
                {
                    // Pooled objects are parented to the cell without keeping their world
                    // position, then recentred on it.
                    var prefab = PoolManager.Pools[entityPool].prefabs["submap building"];
                    var newObj = PoolManager.Pools[entityPool].Spawn(prefab).gameObject;
                    entitiesOnScreen[i] = newObj.transform;
                    newObj.transform.SetParent(Grid[i].transform, false);
                    newObj.transform.localPosition = Vector3.zero;

                    var spriteRenderer = newObj.GetComponent<SpriteRenderer>();

                    // tag 如果是首都就替換掉原本的圖示
                    string spriteName = string.Empty;
                    if (Service.SubMapService.IsCapital(area.a))
                    {
                        // Capital buildings take capitalSpriteName from the collection
                        // LoadCapitalSprite loaded, so that collection must exist whenever a
                        // capital area is visible.
                        spriteRenderer.sprite = spriteCollectionCapital.GetSprite(capitalSpriteName);
                    }
                    else
                    {
                        spriteName = area.i;
                        spriteRenderer.sprite = spriteCollectionCommon.GetSprite(spriteName);
                    }
                    // 顯示觸發特效
                    if (fxNameOnScreen.ContainsKey(i))
                    {
                        // Restores an effect recorded earlier for this point, since
                        // DespawnEntitiesHelper removed its instance.
                        SpawnSfx(i, fxNameOnScreen[i]);
                    }

                    newObj.transform.localEulerAngles = Vector3.zero;
                    // Sits 101 above its cell, one above AddBuilding's +100 icons. A cell at Y=10
                    // has order 40, so the building gets 141.
                    spriteRenderer.sortingOrder = Grid[i].GetComponent<SpriteRenderer>().sortingOrder + 101;
                    // An empty t disables the label panel. Otherwise the panel sorts one above the
                    // sprite, is set upright, is offset by (20,-20,0) and shows t.
                    if (area.t == string.Empty)
                    {
                        var uiPanel = newObj.GetComponentInChildren<UIPanel>();
                        uiPanel.enabled = false;
                    }
                    else
                    {
                        var uiPanel = newObj.GetComponentInChildren<UIPanel>();
                        uiPanel.sortingOrder = spriteRenderer.sortingOrder + 1;
                        uiPanel.enabled = true;
                        uiPanel.transform.rotation = Quaternion.identity;
                        uiPanel.transform.localPosition = new Vector3(20, -20, 0);
                        uiPanel.transform.SetParent(newObj.transform);
                        var label = newObj.GetComponentInChildren<UILabel>();
                        label.text = area.t;
                    }
                }
            }
            else if (gasDict.ContainsKey(i) && Service.SubMapService.IsPublicPort(gas[i]))
            {
                var prefab = PoolManager.Pools[entityPool].prefabs["submap port"];
                var newObj = PoolManager.Pools[entityPool].Spawn(prefab).gameObject;
                entitiesOnScreen[i] = newObj.transform;
                newObj.transform.SetParent(Grid[i].transform, false);
                newObj.transform.localPosition = Vector3.zero;
                var spriteRenderer = newObj.GetComponent<SpriteRenderer>();
                // Port markers use the common city icon map_city01a.
                spriteRenderer.sprite = spriteCollectionCommon.GetSprite("map_city01a");
            }
        }
    }

    /// <summary>
    /// A cell object is shown only when it is in range and has a terrain value of 0 or more.
    /// Despawning runs before spawning so that stale entries are gone before SpawnEntitiesHelper
    /// checks entitiesOnScreen.
    /// </summary>
    void UpdateTagAndBuildings(IEnumerable<GridPoint2> pointsToShow)
    {
        foreach (var i in Grid.Points)
        {
            if (pointsToShow.Contains(i) && gasDict.ContainsKey(i))
            {
                if (!Grid[i].gameObject.activeSelf)
                {
                    Grid[i].gameObject.SetActive(true);
                }
            }
            else
            {
                if (Grid[i].gameObject.activeSelf)
                {
                    Grid[i].gameObject.SetActive(false);
                }
            }
        }
        DespawnEntitiesHelper(pointsToShow);

        // 顯示有在 areas 裡的建築物
        SpawnEntitiesHelper(pointsToShow);
    }

    /// <summary>
    /// Chooses a tile sprite from the cell's terrain and its six neighbours, then sets sort orders;
    /// gas must already be filled.
    /// </summary>
    private void UpdateSprite(GridPoint2 point)
    {
        string spriteName = string.Empty;
        var p = Service.SubMapService.PointToStr(point);
        // 決定陸地方向
        Dictionary<int, int> d = new Dictionary<int, int>();
        // 決定顏色
        int c = 0;
        // c is the digit for this terrain: sea 1, mountain 2, forest 3, Ground2 4, and 0 for
        // ports, cities and anything else. The first predicate that matches wins.
        if (Service.SubMapService.IsSea(gas[point]))
        {
            c = 1;
        }
        else if (Service.SubMapService.IsMountain(gas[point]))
        {
            c = 2;
        }
        else if (Service.SubMapService.IsForrest(gas[point]))
        {
            c = 3;
        }
        else if (Service.SubMapService.IsGround2(gas[point]))
        {
            c = 4;
        }
        else if (Service.SubMapService.IsPublicPort(gas[point]))
        {
            c = 0;
        }
        else if (Service.SubMapService.IsCity(gas[point]))
        {
            c = 0;
        }
        // Each of the six edge digits starts as c.
        for (int i = 0; i < 6; ++i)
        {
            d[i] = c;
        }

        // Each in-grid neighbour that is Ground1 or a city clears the two edge digits it touches.
        // These are NorthEast 0 and 1, NorthWest 1 and 2, West 2 and 3, SouthWest 3 and 4,
        // SouthEast 4 and 5, and East 5 and 0.
        var p2 = point + PointyHexPoint.NorthEast;
        if (Grid.Contains(p2))
        {
            if (Service.SubMapService.IsGround1(gas[p2]) || Service.SubMapService.IsCity(gas[p2]))
            {
                d[0] = 0;
                d[1] = 0;
            }
        }
        p2 = point + PointyHexPoint.NorthWest;
        if (Grid.Contains(p2))
        {
            if (Service.SubMapService.IsGround1(gas[p2]) || Service.SubMapService.IsCity(gas[p2]))
            {
                d[1] = 0;
                d[2] = 0;
            }
        }
        p2 = point + PointyHexPoint.West;
        if (Grid.Contains(p2))
        {
            if (Service.SubMapService.IsGround1(gas[p2]) || Service.SubMapService.IsCity(gas[p2]))
            {
                d[2] = 0;
                d[3] = 0;
            }
        }
        p2 = point + PointyHexPoint.SouthWest;
        if (Grid.Contains(p2))
        {
            if (Service.SubMapService.IsGround1(gas[p2]) || Service.SubMapService.IsCity(gas[p2]))
            {
                d[3] = 0;
                d[4] = 0;
            }
        }
        p2 = point + PointyHexPoint.SouthEast;
        if (Grid.Contains(p2))
        {
            if (Service.SubMapService.IsGround1(gas[p2]) || Service.SubMapService.IsCity(gas[p2]))
            {
                d[4] = 0;
                d[5] = 0;
            }
        }
        p2 = point + PointyHexPoint.East;
        if (Grid.Contains(p2))
        {
            if (Service.SubMapService.IsGround1(gas[p2]) || Service.SubMapService.IsCity(gas[p2]))
            {
                d[5] = 0;
                d[0] = 0;
            }
        }
        int v = 0;
        foreach (var i in d)
        {
            v += i.Value * (int)Mathf.Pow(2, i.Key);
        }
        // Digits are written from d[5] down to d[0]. For example, with prefix land, a c=1 cell
        // whose only Ground1 neighbour is East has d[5] and d[0] cleared, giving land011110.
        spriteName = string.Format("{0}{1}{2}{3}{4}{5}{6}", tilePrefix, d[5], d[4], d[3], d[2], d[1], d[0]);
        if (!Service.SubMapService.IsCity(gas[point]))
        {
            // Non-city values add a variant suffix from value % 50 when it is not zero. A value of
            // 153 gives 3, turning land011110 into land011110_3.
            var sp = gas[point] % 50;
            if (sp > 0)
            {
                spriteName = string.Format("{0}_{1}", spriteName, sp);
            }
        }
        // Lower rows sort in front: Y=10 gives 40 and Y=20 gives 30. The highlight child sits 202
        // above its tile.
        int order = 50 - point.Y;
        var spriteRenderer = Grid[point].GetComponent<SpriteRenderer>();
        var highlight = Grid[point].FindChild("highlight");
        var hs = highlight.GetComponent<SpriteRenderer>();
        hs.sortingOrder = order + 202; // 跟海岸線差
        highlight.SetActive(false);
        spriteRenderer.sprite = spriteCollection.GetSprite(spriteName);
        spriteRenderer.sortingOrder = order;
    }

    /// <summary>
    /// Values from 300 up keep their current colour.
    /// </summary>
    private void UpdateColor(GridPoint2 point)
    {
        if (gas[point] < 100)
        {
            UpdateColor(point, groundColor);
        }
        else if (gas[point] < 200)
        {
            UpdateColor(point, seaColor);
        }
        else if (gas[point] < 300)
        {
            UpdateColor(point, mountainColor);
        }
    }

    /// <summary>
    /// True as soon as any in-grid neighbour is sea; neighbours off the grid count as not sea.
    /// </summary>
    bool HasSeaNearBy(GridPoint2 point)
    {
        GridPoint2 p = point + PointyHexPoint.NorthEast;
        if (Grid.Contains(p) && Service.SubMapService.IsSea(gas[p]))
        {
            return true;
        }
        p = point + PointyHexPoint.NorthWest;
        if (Grid.Contains(p) && Service.SubMapService.IsSea(gas[p]))
        {
            return true;
        }
        p = point + PointyHexPoint.West;
        if (Grid.Contains(p) && Service.SubMapService.IsSea(gas[p]))
        {
            return true;
        }
        p = point + PointyHexPoint.SouthWest;
        if (Grid.Contains(p) && Service.SubMapService.IsSea(gas[p]))
        {
            return true;
        }
        p = point + PointyHexPoint.SouthEast;
        if (Grid.Contains(p) && Service.SubMapService.IsSea(gas[p]))
        {
            return true;
        }
        p = point + PointyHexPoint.East;
        if (Grid.Contains(p) && Service.SubMapService.IsSea(gas[p]))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each in-grid neighbour whose value equals landValue covers the two edges it touches,
    /// numbered as in UpdateSprite. The result is true only when all six edges are covered, so
    /// three alternating neighbours such as NorthEast, West and SouthEast are enough. A landValue
    /// of 0 leaves every edge at 0 and always gives false.
    /// </summary>
    bool SurroundedBy(GridPoint2 point, int landValue)
    {
        Dictionary<int, int> d = new Dictionary<int, int>();
        for (int i = 0; i < 6; ++i)
        {
            d[i] = 0;
        }
        GridPoint2 p = point + PointyHexPoint.NorthEast;
        if (Grid.Contains(p) && gas[p] == landValue)
        {
            d[0] = landValue;
            d[1] = landValue;
        }
        p = point + PointyHexPoint.NorthWest;
        if (Grid.Contains(p) && gas[p] == landValue)
        {
            d[1] = landValue;
            d[2] = landValue;
        }
        p = point + PointyHexPoint.West;
        if (Grid.Contains(p) && gas[p] == landValue)
        {
            d[2] = landValue;
            d[3] = landValue;
        }
        p = point + PointyHexPoint.SouthWest;
        if (Grid.Contains(p) && gas[p] == landValue)
        {
            d[3] = landValue;
            d[4] = landValue;
        }
        p = point + PointyHexPoint.SouthEast;
        if (Grid.Contains(p) && gas[p] == landValue)
        {
            d[4] = landValue;
            d[5] = landValue;
        }
        p = point + PointyHexPoint.East;
        if (Grid.Contains(p) && gas[p] == landValue)
        {
            d[5] = landValue;
            d[0] = landValue;
        }
        foreach (var i in d)
        {
            if (i.Value == 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Names each cell object after its point's string form.
    /// </summary>
    public override void InitGrid()
    {
        foreach (var point in Grid.Points)
        {
            Grid[point].name = string.Format("{0}", point);
        }
    }

    /// <summary>
    /// Order matters. Collections and gas are filled first, and areas is set before
    /// LoadCapitalSprite iterates it. Every tile's sort order is set before AddBuilding reads it,
    /// and the final refresh runs around the capital cell.
    /// </summary>
    public void Load(CfgSubMap cfgSubMap, UsrSubMap usrSubMap)
    {
        var start = System.DateTime.Now;
        SpriteCollectionManager.CreateInstance();
        spriteCollectionName = string.Format("05_Prefabs/UI/SubMap/SubMapCollection_{0}", cfgSubMap.tilePrefix);
        spriteCollection = SpriteCollectionManager.Instance.GetCollection(spriteCollectionName);
        spriteCollectionCommon = SpriteCollectionManager.Instance.GetCollection("05_Prefabs/UI/SubMap/SubMapCollection_common");

        this.tilePrefix = cfgSubMap.tilePrefix;
        // gas copies only the grid's shape; its values come from the config, and negative values
        // keep a cell out of gasDict.
        gas = Grid.CloneStructure<int>();
        foreach (var point in gas.Points)
        {
            var val = cfgSubMap.GetAreaType(point);
            gas[point] = val;
            if (val >= 0)
            {
                gasDict[point] = true;
            }
        }

        capitalSpriteName = cfgSubMap.capitalSprite;
        areas = usrSubMap.areas;

        LoadCapitalSprite();
        foreach (var point in Grid.Points)
        {
            Grid[point].name = string.Format("{0}", point);
            // 初始化地板、海洋、小島貼圖
            UpdateSprite(point);
            // Each capital cell becomes the focus and gets a static building object; with several,
            // the last one in Grid.Points order stays the focus.
            if (Service.SubMapService.IsCapital(gas[point]))
            {
                lastGridPoint = point;
                AddBuilding(cfgSubMap, point, gas[point], string.Empty, Vector3.zero);
            }
        }
        ForceUpdateGrid(lastGridPoint);
    }

    /// <summary>
    /// Replaces the area data and refreshes around the current focus without reloading sprites or
    /// terrain.
    /// </summary>
    public void UpdateMap(UsrSubMap usrSubMap)
    {
        areas = usrSubMap.areas;
        ForceUpdateGrid(lastGridPoint);
    }

    /// <summary>
    /// Adds a non-pooled icon 100 above the cell's tile, ignoring points outside the grid. A public
    /// port gets the config's port sprite plus the landing-port effect. A city gets iconOverride or
    /// map_city01a, and any other value gets only iconOverride when one is given.
    /// </summary>
    void AddBuilding(CfgSubMap cfgSubMap, GridPoint2 point, int buildingVal, string iconOverride, Vector3 forward)
    {
        if (Grid.Contains(point))
        {
            var go = new GameObject();
            go.transform.SetParent(Grid[point].transform, true, true, true, false);
            var spriteRenderer = go.AddComponent<SpriteRenderer>();
            spriteRenderer.sortingOrder = Grid[point].GetComponent<SpriteRenderer>().sortingOrder + 100;
            string spriteName = string.Empty;
            int level = 0;
            if (Service.SubMapService.IsPublicPort(buildingVal))
            {
                spriteName = cfgSubMap.portSprite;
                spriteRenderer.sprite = spriteCollectionCommon.GetSprite(spriteName);
                SpawnSfx(point, "fx submap landing port");
            }
            else if (Service.SubMapService.IsCity(buildingVal))
            {
                if (iconOverride != string.Empty)
                {
                    spriteName = iconOverride;
                }
                else
                {
                    spriteName = "map_city01a";
                }
                spriteRenderer.sprite = spriteCollectionCommon.GetSprite(spriteName);
            }
            else
            {
                if (iconOverride != string.Empty)
                {
                    spriteName = iconOverride;
                    spriteRenderer.sprite = spriteCollectionCommon.GetSprite(spriteName);
                }
            }
            // A non-zero forward turns the icon so that +Y points along it: (0,1,0) gives 90 - 90
            // = 0 degrees and (1,0,0) gives -90.
            if (forward.magnitude > 0)
            {
                var angle = Mathf.Atan2(forward.y, forward.x) * 180f / Mathf.PI - 90;
                go.transform.localEulerAngles = new Vector3(0, 0, angle);
            }
            if (level > 0)
            {
                go = new GameObject();
                go.transform.SetParent(Grid[point].transform, true, true, true, false);
                go.transform.localPosition = levelPosition;
                spriteRenderer = go.AddComponent<SpriteRenderer>();
                spriteRenderer.sortingOrder = Grid[point].GetComponent<SpriteRenderer>().sortingOrder + 1;
                spriteName = string.Format("submap_res_lv{0}", level);
                spriteCollectionCommon.GetSprite(spriteName);
            }
        }
    }

    /// <summary>
    /// Spawns the named effect under the cell and records both the instance and its name for the
    /// point, replacing any earlier record.
    /// </summary>
    void SpawnSfx(GridPoint2 point, string prefabName)
    {
        var prefab = PoolManager.Pools[entityPool].prefabs[prefabName];
        var spawnedFx = PoolManager.Pools[entityPool].Spawn(prefab).gameObject;
        spawnedFx.transform.SetParent(Grid[point].transform, true, true, true, false);
        fxOnScreen[point] = spawnedFx.transform;
        fxNameOnScreen[point] = prefabName;
    }

    /// <summary>
    /// The previous selection is cleared even when the tap lands outside the grid; selectedPoint
    /// only changes for taps inside it.
    /// </summary>
    public void OnTap()
    {
        GridPoint2 point = eventTrigger.TapPosition;
        Highlight(selectedPoint, false);
        if (Grid.Contains(point))
        {
            selectedPoint = point;
            Highlight(selectedPoint, true);
        }
    }

    /// <summary>
    /// Uses the cell's child named highlight and skips a cell that has none.
    /// </summary>
    private void Highlight(GridPoint2 point, bool highlight)
    {
        var obj = Grid[point].FindChild("highlight");

        if (obj != null)
        {
            var spriteRenderer = obj.GetComponent<SpriteRenderer>();

            if (highlight)
            {
                obj.SetActive(true);
                spriteRenderer.color = selectedColor;
            }
            else
            {
                spriteRenderer.color = Color.white;
                obj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Tints through the cell's SpriteCell component.
    /// </summary>
    private void UpdateColor(GridPoint2 point, Color newColor)
    {
        Grid[point].GetComponent<SpriteCell>().Color = newColor;
    }

    /// <summary>
    /// Inspector button that recolours every cell from its terrain value; gas must be loaded first.
    /// </summary>
    [InspectorButton]
    private void UpdateColor()
    {
        foreach (GridPoint2 point in Grid.Points)
        {
            UpdateColor(point);
        }
    }

    /// <summary>
    /// Moves the shared marker onto the cell and shows it, or hides it for a point outside the
    /// grid.
    /// </summary>
    public void Highlight(GridPoint2 point)
    {
        if (Grid.Contains(point))
        {
            objhighlight.transform.position = Grid[point].transform.position;
            objhighlight.SetActive(true);
        }
        else
        {
            objhighlight.SetActive(false);
        }
    }
}
