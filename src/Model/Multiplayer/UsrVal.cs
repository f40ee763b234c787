/*
 * Holds a single VarType-to-double value map as a UsrDoc, serialized at ZeroFormatter index 5 and
 * registered through RepositoryDao<UsrVal>.
 */
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Multiplayer
{
    [ZeroFormattable]
    public class UsrVal : UsrDoc         // usrGameAccountId
    {                
        private Dictionary<VarType, double> _vals;

        [Index(5)]
        public virtual Dictionary<VarType, double> vals
        {
            get { return _vals; }
            set { SetDelayedProperty(ref _vals, value, "vals"); }
        }

        public override void UpdateRepository()
        {
            
            RepositoryDao<UsrVal>.AddIfNotExist(this);
        }

        /// <summary>
        /// Builds a string-keyed dictionary of UsrVal and the three dictionary helpers over VarType
        /// and double, using null or empty arguments; UsrInfo uses the same set for its own vals.
        /// </summary>
        private void _unusedMethod()
        {
            var dict1 = new Dictionary<string, UsrVal>();

            RepositoryDao<UsrVal>.MergeNonCbDictionary<VarType, double>(null, null);
            RepositoryDao<UsrVal>.MergeDictionary<VarType, double>(null, null);
            RepositoryDao<UsrVal>.DeleteDictionary<VarType, double>(new Dictionary<VarType, double>(), null, false);
        }

    }
}
