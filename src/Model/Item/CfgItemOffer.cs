/*
 * Defines a serializable offer record: a thing id, a stack amount, a gem count, a price and a
 * currency id, stored at ZeroFormatter indexes 6 to 10. Setters route through SetDelayedProperty
 * with each property's name, and UpdateRepository adds the record to RepositoryDao<CfgItemOffer>
 * via AddIfNotExist.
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
 public class CfgItemOffer : CfgDoc
    {

    #region [[ ------- getter and setter bean begin ------- ]]
    /// <summary>
    /// The id strings are plain keys with no lookup here, and nothing in this class checks that
    /// they name existing records.
    /// </summary>
    [Index(6)]  
    public virtual string cfgThingId
       {
       get { return _cfgThingId; }
       set { SetDelayedProperty(ref _cfgThingId, value, "cfgThingId"); }
       }
    
    [Index(7)]  
    public virtual int stack
       {
       get { return _stack; }
       set { SetDelayedProperty(ref _stack, value, "stack"); }
       }
    
    [Index(8)]  
    public virtual int gemCount
       {
       get { return _gemCount; }
       set { SetDelayedProperty(ref _gemCount, value, "gemCount"); }
       }
    
    /// <summary>
    /// price and currencyId are separate fields, so a price only has meaning together with the
    /// currency id stored beside it.
    /// </summary>
    [Index(9)]  
    public virtual int price
       {
       get { return _price; }
       set { SetDelayedProperty(ref _price, value, "price"); }
       }
    
    [Index(10)]  
    public virtual string currencyId
       {
       get { return _currencyId; }
       set { SetDelayedProperty(ref _currencyId, value, "currencyId"); }
       }
    #endregion [[ ------- getter and setter bean end ------- ]]


    #region [[ ======= basic begin ======= ]]

    #endregion [[ ======= basic end ======= ]]
    #region [[ ------- bean field begin ------- ]]
    private string _cfgThingId;
    private int _stack;
    private int _gemCount;
    private int _price;
    private string _currencyId;
    #endregion [[ ------- bean field end ------- ]]


    #region ------------ methods begin...
    public override void UpdateRepository()
    {
        RepositoryDao<CfgItemOffer>.AddIfNotExist(this);
    }
    
    private void _unusedMethod() 
        {
        var updateIdDic = new Dictionary<string, CfgItemOffer>();
        }
    #endregion ------------ methods end...
    }
}
