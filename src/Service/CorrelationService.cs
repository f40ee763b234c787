/*
 * Scales an experience or cost amount by a factor from configuration entry "1", indexed first by
 * the target item type and then by the material item type, and truncates the product to int. The
 * int overloads convert to float and delegate to the float versions.
 */
using Model;
using Model.Item;

namespace Service
{
    public class CorrelationService
    {
        public CorrelationService()
        {
        }

        /// <summary>
        /// Example: a factor of 1.5 turns 10 into 15, and a factor of 0.75 turns 10 into 7.5, which
        /// truncates to 7.
        /// </summary>
        public static int ExpCorrelation(ItemType _targetItemType, ItemType _materialItemType, float _expValue)
        {
            CfgCorrelation c = RepositoryDao<CfgCorrelation>.Get("1");
            _expValue *= c.expCorrelation[_targetItemType][_materialItemType];
            return (int)_expValue;
        }

        public static int ExpCorrelation(ItemType _targetItemType, ItemType _materialItemType, int _expValue)
        {
            return ExpCorrelation(_targetItemType, _materialItemType, (float)_expValue);
        }

        public static int CostCorrelation(ItemType _targetItemType, ItemType _materialItemType, float _cost)
        {
            CfgCorrelation c = RepositoryDao<CfgCorrelation>.Get("1");
            _cost *= c.costCorrelation[_targetItemType][_materialItemType];
            return (int)_cost;
        }

        public static int CostCorrelation(ItemType _targetItemType, ItemType _materialItemType, int _cost)
        {
            return CostCorrelation(_targetItemType, _materialItemType, (float)_cost);
        }
    }
}
