/*
 * Extends CfgEquipment with ship-specific fields: 3D model names, troop count, size, attack effect
 * and hit names, cargo and mass, under ZeroFormatter keys 20 to 26. Each setter goes through
 * SetDelayedProperty. UpdateRepository first runs the CfgEquipment update step and then adds the
 * same instance to the CfgShip-typed repository, so one object is handled at both levels.
 */
using System.Collections.Generic;
using ZeroFormatter;
using Newtonsoft.Json;

namespace Model.Item
{
    [ZeroFormattable]
    public class CfgShip : CfgEquipment
    {
        string[] _model3D;
		
        /// <summary>
        /// Keys in this class run from 20 to 26, not from 6 as in the CfgDoc-based configs;
        /// ZeroFormatter maps stored fields by key, so an existing key must not be renumbered.
        /// </summary>
        [Index(20)]
        public virtual string[] model3D
        {
            get { return _model3D; }
            set { SetDelayedProperty(ref _model3D, value); }
        }
        int _troopCount;
		
        [Index(21)]
        public virtual int troopCount
        {
            get { return _troopCount; }
            set { SetDelayedProperty(ref _troopCount, value); }
        }
        double _size;
		
        [Index(22)]
        public virtual double size
        {
            get { return _size; }
            set { SetDelayedProperty(ref _size, value); }
        }
        /// <summary>
        /// atkEffects and atkHits are separate arrays, and nothing here ties their lengths
        /// together.
        /// </summary>
        string[] _atkEffects;
		
        [Index(23)]
        public virtual string[] atkEffects
        {
            get { return _atkEffects; }
            set { SetDelayedProperty(ref _atkEffects, value); }
        }
        string[] _atkHits;
		
        [Index(24)]
        public virtual string[] atkHits
        {
            get { return _atkHits; }
            set { SetDelayedProperty(ref _atkHits, value); }
        }
        long _cargo;
		
        [Index(25)]
        public virtual long cargo
        {
            get { return _cargo; }
            set { SetDelayedProperty(ref _cargo, value); }
        }
        int _mass;
		
        [Index(26)]
        public virtual int mass
        {
            get { return _mass; }
            set { SetDelayedProperty(ref _mass, value); }
        }
		public override void UpdateRepository()
		{
			// The base call runs the CfgEquipment update before the CfgShip-typed add; removing it
			// would skip that step for ships.
			base.UpdateRepository();
			RepositoryDao<CfgShip>.AddIfNotExist(this);
		}

		void _unusedMethod()
		{
			Dictionary<string, CfgShip> dict = new Dictionary<string, CfgShip>();
			RepositoryDao<CfgShip>.MergeNonCbDictionary<EquipmentSlot, string>(null, null);
			RepositoryDao<CfgShip>.MergeDictionary<EquipmentSlot, string>(null, null);
			RepositoryDao<CfgShip>.MergeNonCbDictionary<ItemType, int>(null, null);
			RepositoryDao<CfgShip>.MergeDictionary<ItemType, int>(null, null);
			RepositoryDao<CfgShip>.MergeNonCbDictionary<CharacterClass, int>(null, null);
			RepositoryDao<CfgShip>.MergeDictionary<CharacterClass, int>(null, null);
			RepositoryDao<CfgShip>.DeleteDictionary<EquipmentSlot, int>(new Dictionary<EquipmentSlot, int>(), null, false);
			RepositoryDao<CfgShip>.DeleteDictionary<ItemType, int>(new Dictionary<ItemType, int>(), null, false);
			RepositoryDao<CfgShip>.DeleteDictionary<CharacterClass, int>(new Dictionary<CharacterClass, int>(), null, false);
		}
    }
}
