/*
 * Defines a serializable series record holding an array of offer id strings at ZeroFormatter index
 * 6. Its setter goes through SetDelayedProperty, and UpdateRepository adds it to
 * RepositoryDao<CfgOfferSeries>.
 */
using ZeroFormatter;
using System;
using System.Collections.Generic;
using Model.Game;

/*!
 * 请用CodeGenerateor的工具来生成，不要修改，以确保和Server端的一致性.
 */

namespace Model.Item
{
 [ZeroFormattable]
 public class CfgOfferSeries : CfgDoc
    {

    #region [[ ------- getter and setter bean begin ------- ]]
    /// <summary>
    /// The ids are kept in an array in their stored order, and nothing here checks the ids or
    /// guards against null.
    /// </summary>
    [Index(6)]  
    public virtual string[] cfgItemOfferIds
       {
       get { return _cfgItemOfferIds; }
       set { SetDelayedProperty(ref _cfgItemOfferIds, value, "cfgItemOfferIds"); }
       }
    #endregion [[ ------- getter and setter bean end ------- ]]


    #region [[ ======= basic begin ======= ]]

    #endregion [[ ======= basic end ======= ]]
    #region [[ ------- bean field begin ------- ]]
    private string[] _cfgItemOfferIds;
    #endregion [[ ------- bean field end ------- ]]


    #region ------------ methods begin...
    public override void UpdateRepository()
    {
        RepositoryDao<CfgOfferSeries>.AddIfNotExist(this);
    }

    private void _unusedMethod()
        {
        var updateIdDic = new Dictionary<string, CfgOfferSeries>();
        }
    #endregion ------------ methods end...
    }
}
