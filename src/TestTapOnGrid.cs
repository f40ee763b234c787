/*
 * Hex map test view. When the grid is built it reads terrain codes from sub-map config "1" and
 * stores them in a parallel int grid. It then gives each tile cell an edge sprite and a terrain
 * colour, and taps mark a cell with the selection colour. Codes 0–99 count as ground, 100–199 as
 * sea and 200–299 as mountain. InitGrid runs AssignTile before any UpdateSprite because the sprite
 * lookup table is filled there. The neighbour helpers walk the six pointy-hex directions and
 * ignore points outside the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Gamelogic.Extensions;
using Gamelogic.Grids2;
using ZeroFormatter;
using Model.SubMap;
using Model;

	//! [Core]
	public class TestTapOnGrid : GridBehaviour<GridPoint2, TileCell>
	{
        /// <summary>
        /// Supplies TapPosition to OnTap.
        /// </summary>
        [SerializeField] private TKGridEventTrigger eventTrigger;//监听grid触摸
        [SerializeField] private Color groundColor = new Color(0, 0, 0, 1);
        [SerializeField] private Color seaColor = new Color(0, 0, 0, 1);
        [SerializeField] private Color mountainColor = new Color(0, 0, 0, 1);
        [SerializeField] private Color selectedColor = new Color(1,1, 1,1);
        [SerializeField] private string tilePrefix = "land";
        [SerializeField] private string tileFolder = "__TempTexture/land";
        [SerializeField] private Sprite[] sprites;
        private GridPoint2 selectedPoint;
        /// <summary>
        /// Terrain code per grid point, with the same points as Grid. It is built in InitGrid and
        /// read by every colour, sprite and neighbour check.
        /// </summary>
        private IGrid<GridPoint2, int> gas;
        /// <summary>
        /// Maps sprite names to sprites. AssignTile rebuilds it, and UpdateSprite looks edge tiles
        /// up in it.
        /// </summary>
        private Dictionary<string, Sprite> spriteDict = new Dictionary<string, Sprite>(); 
	    [SerializeField] private float landRatio = 0.8f;
	    [SerializeField] private float mountainRatio = 0.2f;

        // Use this for initialization
	    void Start()
	    {
	        // Falls back to a TKGridEventTrigger on this GameObject when none is assigned in the
	        // inspector.
	        if (eventTrigger == null)
	        {
	            eventTrigger = this.GetRequiredComponent<TKGridEventTrigger>();
	        }
	    }

	    /// <summary>
	    /// Picks the tile sprite from six corner digits. Each corner starts at the tile's own kind
	    /// (0 ground, 1 sea, 2 mountain), and any in-grid ground neighbour forces the two corners
	    /// it touches to 0.
	    /// </summary>
	    void UpdateSprite(GridPoint2 point)
	    {
            Dictionary<int, int> dict = new Dictionary<int, int>();

	        int value = 0;
            if (this.IsSea(gas[point]))
            {
                value = 1;
            }
            else if (this.IsMountain(gas[point]))
	        {
	            value = 2;
	        }

            for (int direction = 0; direction < 6; direction ++)
            {
                dict[direction] = value;
            }
	        GridPoint2 otherPoint;
	        // Neighbour-to-corner map: NorthEast 0,1; NorthWest 1,2; West 2,3; SouthWest 3,4;
	        // SouthEast 4,5; East 5,0.
	        otherPoint = point + PointyHexPoint.NorthEast;
            if (Grid.Contains(otherPoint) && this.IsGround(gas[otherPoint]))
            {
                dict[0] = 0;
                dict[1] = 0;
            }

            otherPoint = point + PointyHexPoint.NorthWest;
            if (Grid.Contains(otherPoint) && this.IsGround(gas[otherPoint]))
            {
                dict[1] = 0;
                dict[2] = 0;
            }

            otherPoint = point + PointyHexPoint.West;
            if (Grid.Contains(otherPoint) && this.IsGround(gas[otherPoint]))
            {
                dict[2] = 0;
                dict[3] = 0;
            }

            otherPoint = point + PointyHexPoint.SouthWest;
            if (Grid.Contains(otherPoint) && this.IsGround(gas[otherPoint]))
            {
                dict[3] = 0;
                dict[4] = 0;
            }

            otherPoint = point + PointyHexPoint.SouthEast;
            if (Grid.Contains(otherPoint) && this.IsGround(gas[otherPoint]))
            {
                dict[4] = 0;
                dict[5] = 0;
            }

            otherPoint = point + PointyHexPoint.East;
            if (Grid.Contains(otherPoint) && this.IsGround(gas[otherPoint]))
            {
                dict[5] = 0;
                dict[0] = 0;
            }

            int spriteCode = 0;
            foreach (var pair in dict)
            {
                spriteCode += pair.Value * (int)Mathf.Pow(2, pair.Key);
            }
            // The name lists corners 5 down to 0 after the prefix. A sea tile whose only ground
            // neighbour is NorthEast gives "land111100".
            string spritePoint = string.Format("{0}{1}{2}{3}{4}{5}{6}", tilePrefix, dict[5], dict[4], dict[3], dict[2], dict[1], dict[0]);
	        // When no sprite has the built name, the cell's sprite is cleared instead of keeping
	        // the old one.
	        if (this.spriteDict.ContainsKey(spritePoint))
	        {
	            this.Grid[point].GetComponent<SpriteRenderer>().sprite = this.spriteDict[spritePoint];
	        }
	        else
	        {
                this.Grid[point].GetComponent<SpriteRenderer>().sprite = null;
	        }
	    }

	    /// <summary>
	    /// Colours by code range. Negative codes fall into the ground branch, and codes of 300 or
	    /// more leave the cell's colour unchanged.
	    /// </summary>
	    void UpdateColor(GridPoint2 point)
	    {
            if (this.gas[point] < 100)
            {
                this.UpdateColor(point, this.groundColor);
            }
            else if (this.gas[point] < 200)
            {
                this.UpdateColor(point, this.seaColor);
            }
            else if (this.gas[point] < 300)
            {
                this.UpdateColor(point, this.mountainColor);
            }
        }

        bool IsSea(int v)
	    {
	        return v >= 100 && v < 200;
        }

        bool IsMountain(int v)
        {
            return v >= 200 && v < 300;
        }

        bool IsGround(int v)
        {
            return v >= 0 && v < 100;
        }
        //是否靠近海
        bool HasSeaNearBy(GridPoint2 point)
        {
            // Returns true as soon as one in-grid neighbour has a sea code. Points on the grid
            // border are judged only by the neighbours that exist.
            GridPoint2 otherPoint;
            otherPoint = point + PointyHexPoint.NorthEast;
            if (Grid.Contains(otherPoint) && this.IsSea(gas[otherPoint]))
            {
                return true;
            }

            otherPoint = point + PointyHexPoint.NorthWest;
            if (Grid.Contains(otherPoint) && this.IsSea(gas[otherPoint]))
            {
                return true;
            }

            otherPoint = point + PointyHexPoint.West;
            if (Grid.Contains(otherPoint) && this.IsSea(gas[otherPoint]))
            {
                return true;
            }

            otherPoint = point + PointyHexPoint.SouthWest;
            if (Grid.Contains(otherPoint) && this.IsSea(gas[otherPoint]))
            {
                return true;
            }

            otherPoint = point + PointyHexPoint.SouthEast;
            if (Grid.Contains(otherPoint) && this.IsSea(gas[otherPoint]))
            {
                return true;
            }

            otherPoint = point + PointyHexPoint.East;
            if (Grid.Contains(otherPoint) && this.IsSea(gas[otherPoint]))
            {
                return true;
            }

            return false;
        }

	    /// <summary>
	    /// Tests whether the neighbours equal to landValue cover all six corners, using the same
	    /// neighbour-to-corner map as UpdateSprite. Three alternating matches (NorthEast, West and
	    /// SouthEast) already cover every corner and return true. Because an unmarked corner is 0,
	    /// a landValue of 0 always gives false.
	    /// </summary>
	    bool SurroundedBy(GridPoint2 point, int landValue)
	    {
	        Dictionary<int, int> dict = new Dictionary<int, int>();
	        for (int index = 0; index < 6; index ++)
	        {
	            dict.Add(index, 0);
	        }

            GridPoint2 otherPoint;
	        otherPoint = point + PointyHexPoint.NorthEast;
	        if (Grid.Contains(otherPoint) && this.gas[otherPoint] == landValue)
	        {
	            dict[0] = landValue;
	            dict[1] = landValue;
	        }

	        otherPoint = point + PointyHexPoint.NorthWest;
	        if (Grid.Contains(otherPoint) && this.gas[otherPoint] == landValue)
	        {
	            dict[1] = landValue;
	            dict[2] = landValue;
	        }

	        otherPoint = point + PointyHexPoint.West;
	        if (Grid.Contains(otherPoint) && this.gas[otherPoint] == landValue)
	        {
	            dict[2] = landValue;
	            dict[3] = landValue;
	        }

	        otherPoint = point + PointyHexPoint.SouthWest;
	        if (Grid.Contains(otherPoint) && this.gas[otherPoint] == landValue)
	        {
	            dict[3] = landValue;
	            dict[4] = landValue;
	        }


	        otherPoint = point + PointyHexPoint.SouthEast;
	        if (Grid.Contains(otherPoint) && this.gas[otherPoint] == landValue)
	        {
	            dict[4] = landValue;
	            dict[5] = landValue;
	        }

	        otherPoint = point + PointyHexPoint.East;
	        if (Grid.Contains(otherPoint) && this.gas[otherPoint] == landValue)
	        {
	            dict[5] = landValue;
	            dict[0] = landValue;
	        }

	        foreach (var pair in dict)
	        {
	            if (pair.Value == 0)
	            {
	                return false;
	            }
	        }

	        return true;
	    }

	    /// <summary>
	    /// Overwrites the point's code with landValue when at least three of its in-grid neighbours
	    /// hold exactly that code. Only gas changes. The cell's colour stays the same until
	    /// UpdateColor runs for it, and its sprite until UpdateSprite runs for it and its
	    /// neighbours.
	    /// </summary>
	    void ReassignValueForAdjacent(GridPoint2 point, int landValue)
	    {
	        int count = 0;
            GridPoint2 otherPoint;
	        otherPoint = point + PointyHexPoint.NorthEast;
	        if (Grid.Contains(otherPoint) && this.gas[otherPoint] == landValue)
	        {
	            count ++;
	        }

	        otherPoint = point + PointyHexPoint.NorthWest;
	        if (Grid.Contains(otherPoint) && this.gas[otherPoint] == landValue)
	        {
	            count++;
	        }

	        otherPoint = point + PointyHexPoint.West;
	        if (Grid.Contains(otherPoint) && this.gas[otherPoint] == landValue)
	        {
	            count++;
	        }

	        otherPoint = point + PointyHexPoint.SouthWest;
	        if (Grid.Contains(otherPoint) && this.gas[otherPoint] == landValue)
	        {
	            count++;
	        }

	        otherPoint = point + PointyHexPoint.SouthEast;
	        if (Grid.Contains(otherPoint) && this.gas[otherPoint] == landValue)
	        {
	            count++;
	        }

	        otherPoint = point + PointyHexPoint.East;
	        if (Grid.Contains(otherPoint) && this.gas[otherPoint] == landValue)
	        {
	            count ++;
	        }

	        if (count >= 3)
	        {
	            this.gas[point] = landValue;
	        }
	    }

        public override void InitGrid()
        {
            // Registration and loading happen first so that sub-map entry "1" can be read from the
            // repository.
            ZeroFormatterInitializer.Register();
            RepositoryDao<CfgSubMap>.Load();
            CfgSubMap cfgSubMap = RepositoryDao<CfgSubMap>.Get("1");

            AssignTile();

            // The cloned int grid is then filled point by point with the area type the sub-map
            // config gives.
            gas = Grid.CloneStructure<int>();
            foreach (var point in gas.Points)
            {
                gas[point] = cfgSubMap.GetAreaType(point);
            }

            // Every point's code is set before this loop, because UpdateSprite reads the codes of
            // neighbours.
            foreach (var point in Grid.Points)
            {
                Grid[point].name = string.Format("{0}", point);
                this.UpdateSprite(point);
                this.UpdateColor(point);
            }
        }

        //! [TapGrid]
        public void OnTap()
		{
		    // Taps outside the grid are ignored. Otherwise the cell first gets its terrain colour
		    // and is then painted selectedColor.
		    var point = this.eventTrigger.TapPosition;
            if (Grid.Contains(point))
            {
                UpdateColor(point);
                selectedPoint = point;
                UpdateColor(selectedPoint, selectedColor);
            }
		}
        //! [TapGrid]

        //! [UpdateColor]
        void UpdateColor(GridPoint2 point, Color newColor)
	    {
	        // Colours go through the cell's SpriteCell component, while sprites are set on its
	        // SpriteRenderer.
	        this.Grid[point].GetComponent<SpriteCell>().Color = newColor;
		}
		//! [UpdateColor]
        [InspectorButton]
	    private void AssignTile()
	    {
	        // Loads every asset under tileFolder in a Resources folder and keeps only Sprites,
	        // keyed by name; with duplicate names the later one wins. The serialized sprites array
	        // is then replaced with the dictionary's values.
	        var sprites = Resources.LoadAll(this.tileFolder);

	        this.spriteDict = new Dictionary<string, Sprite>();
            for (int i = 0; i < sprites.Length; i++)
            {
                Sprite spriteObject = sprites[i] as Sprite;
                if (spriteObject != null)
                {
                    this.spriteDict[spriteObject.name] = spriteObject;
                }
            }

            this.sprites = spriteDict.Values.ToArray();
        }
    }
    //! [Core]
