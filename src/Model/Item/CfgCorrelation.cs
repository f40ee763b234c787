/*
 * Describes a configuration record holding two nested float tables, each looked up by a pair of
 * ItemType values, one named for experience and one for cost. ZeroFormatter serializes both tables
 * at indexes 6 and 7, and the setters pass through SetDelayedProperty. UpdateRepository registers
 * the record with RepositoryDao<CfgCorrelation>.AddIfNotExist.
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
   public class CfgCorrelation : CfgDoc
      {

      #region [[ ------- getter and setter bean begin ------- ]]
      /// <summary>
      /// Reading a value takes two lookups, outer ItemType then inner ItemType; either level can
      /// lack the key, so callers must check both.
      /// </summary>
      [Index(6)]
      public virtual Dictionary<ItemType, Dictionary<ItemType, float>> expCorrelation
         {
         get { return _expCorrelation; }
         set { SetDelayedProperty(ref _expCorrelation, value, "expCorrelation"); }
         }
      
      [Index(7)]
      public virtual Dictionary<ItemType, Dictionary<ItemType, float>> costCorrelation
         {
         get { return _costCorrelation; }
         set { SetDelayedProperty(ref _costCorrelation, value, "costCorrelation"); }
         }
      #endregion [[ ------- getter and setter bean end ------- ]]


      #region [[ ======= basic begin ======= ]]

      #endregion [[ ======= basic end ======= ]]
      #region [[ ------- bean field begin ------- ]]
      private Dictionary<ItemType, Dictionary<ItemType, float>> _expCorrelation;
      private Dictionary<ItemType, Dictionary<ItemType, float>> _costCorrelation;
      #endregion [[ ------- bean field end ------- ]]


      #region ------------ methods begin...
      /// <summary>
      /// Calls no base implementation and only adds itself to its own repository.
      /// </summary>
      public override void UpdateRepository()
      {
         RepositoryDao<CfgCorrelation>.AddIfNotExist(this);
      }

      private void _unusedMethod()
         {
         var updateIdDic = new Dictionary<string, CfgCorrelation>();
         RepositoryDao<CfgCorrelation>.MergeNonCbDictionary<ItemType, Dictionary<ItemType, float>>(null, null);
         RepositoryDao<CfgCorrelation>.MergeDictionary<ItemType, Dictionary<ItemType, float>>(null, null);
         RepositoryDao<CfgCorrelation>.DeleteDictionary(new Dictionary<ItemType, Dictionary<ItemType, float>>(), null, false);
         }
      #endregion ------------ methods end...
   }
}
