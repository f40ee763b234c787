/*
 * Configures a sub map: a jagged grid of area type codes, city, port and transform-ship entity
 * ids, NPC entity counts, sprite and tile names, and per-city counts, serialized at ZeroFormatter
 * indexes 6 to 14. GetAreaType and IsValid convert a GridPoint2 to array indexes in the same way,
 * column j = X + ceil(Y / 2) and row i = Y. GetAreaType then reads areaTypes[j][i], while IsValid
 * tests the point against a border. UpdateRepository registers the map config in its own
 * repository.
 */
using System.Collections.Generic;
using Gamelogic.Grids2;
using UnityEngine;
using ZeroFormatter;

namespace Model.SubMap
{
    [ZeroFormattable]
    public class CfgSubMap : CfgBaseDoc          // mapCfgId            
    {
        private int[][] _areaTypes;
        private string[] _cityEntityIds;
        private string[] _portEntityIds;
        private Dictionary<string, int> _npcEntityIds;
        private string[] _transformShipIds;
        private string _portSprite;
        private string _tilePrefix;
        private string _capitalSprite;
        private int[] _cityEntityCounts;

        /// <summary>
        /// [Population Map<int> .x][Grid .y]
        /// </summary>
        [Index(6)]
        public virtual int[][] areaTypes
        {
            get { return _areaTypes; }
            set { SetDelayedProperty(ref _areaTypes, value, "areaTypes"); }
        }

        [Index(7)]
        public virtual string[] cityEntityIds
        {
            get { return _cityEntityIds; }
            set { SetDelayedProperty(ref _cityEntityIds, value, "cityEntityIds"); }
        }
        [Index(8)]
        public virtual string[] portEntityIds
        {
            get { return _portEntityIds; }
            set { SetDelayedProperty(ref _portEntityIds, value, "portEntityIds"); }
        }
        [Index(9)]
        public virtual Dictionary<string, int> npcEntityIds                              // cfgEntityId, count
        {
            get { return _npcEntityIds; }
            set { SetDelayedProperty(ref _npcEntityIds, value, "npcEntityIds"); }
        }
        [Index(10)]
        public virtual string[] transformShipIds
        {
            get { return _transformShipIds; }
            set { SetDelayedProperty(ref _transformShipIds, value, "transformShipIds"); }
        }
        [Index(11)]
        public virtual string portSprite
        {
            get { return _portSprite; }
            set { SetDelayedProperty(ref _portSprite, value, "portSprite"); }
        }
        [Index(12)]
        public virtual string tilePrefix
        {
            get { return _tilePrefix; }
            set { SetDelayedProperty(ref _tilePrefix, value, "tilePrefix"); }
        }
        [Index(13)]
        public virtual string capitalSprite
        {
            get { return _capitalSprite; }
            set { SetDelayedProperty(ref _capitalSprite, value, "capitalSprite"); }
        }
        [Index(14)]
        public virtual int[] cityEntityCounts
        {
            get { return _cityEntityCounts; }
            set { SetDelayedProperty(ref _cityEntityCounts, value, "cityEntityCounts"); }
        }


        /// <summary>
        /// Returns the stored area type, or -1 when the converted indexes fall outside the array.
        /// Example: point (2, 3) gives ceil(1.5) = 2, so j = 4, i = 3 and the result is
        /// areaTypes[4][3]; point (0, -1) gives ceil(-0.5) = 0, so j = 0, i = -1 and the result is
        /// -1.
        /// </summary>
        public int GetAreaType(GridPoint2 point)
        {
            var j = point.X + Mathf.CeilToInt(point.Y/2f);
            var i = point.Y;

            // Rows can differ in length, so i is checked against areaTypes[j].Length only after j
            // is known to be in range; the && order stops a missing row from being indexed.
            if (j >= 0 && j < areaTypes.Length && i >= 0 && i < areaTypes[j].Length) return areaTypes[j][i];

            return -1;
        }

        /// <summary>
        /// Returns true only when the point lies at least borderSize entries inside the edges, and
        /// never reads the area type at that point. Both j and i are compared with
        /// areaTypes.Length, the outer array's length. Example: with 100 entries and the default
        /// border of 6, j and i must each fall in 6..93.
        /// </summary>
        public bool IsValid(GridPoint2 point, int borderSize = 6)
        {
            // This is the same conversion GetAreaType uses, so the two methods agree on which
            // array entry a point refers to.
            var j = point.X + Mathf.CeilToInt(point.Y / 2f);
            var i = point.Y;

            if (j < borderSize ||
                j > (areaTypes.Length - 1 - borderSize) ||
                i < borderSize ||
                i > (areaTypes.Length - 1 - borderSize)) return false;

            return true;
        }

        public override void UpdateRepository()
        {

            RepositoryDao<CfgSubMap>.AddIfNotExist(this);
        }

        /// <summary>
        /// Builds the generic forms deserialization needs: a string-keyed dictionary of CfgSubMap,
        /// plus the merge and delete helpers of RepositoryDao&lt;UsrSubMap&gt; over string keys and
        /// int values, the same types as npcEntityIds.
        /// </summary>
        private void _unusedMethod()
        {
            // NEEDED for deserialize
            var dict1 = new Dictionary<string, CfgSubMap>();
            
            RepositoryDao<UsrSubMap>.MergeDictionary<string, int>(null, null);
            RepositoryDao<UsrSubMap>.MergeNonCbDictionary<string, int>(null, null);
            RepositoryDao<UsrSubMap>.DeleteDictionary<string, int>(new Dictionary<string, int>(), null, false);
        }
    }
}
