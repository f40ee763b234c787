/*
 * Holds a serializable update record for one user game account: the account id, several lists of
 * string ids and values, and the current battle states. Every property setter routes through
 * SetDelayedProperty with its backing field and its own name. ZeroFormatter reads and writes the
 * properties by their Index numbers. UpdateRepository hands the whole object to
 * RepositoryDao<UsrUpdate>.AddIfNotExist.
 */
using ZeroFormatter;
using System;
using System.Collections.Generic;
using Model.Battle;

/*!
 * 請用CodeGenerateor的工具來生成，不要修改，以確保和Server端的一致性.
 */

namespace Model.Game
{

   [ZeroFormattable]
   public class UsrUpdate : UsrDoc
      {

      #region [[ ------- getter and setter bean begin ------- ]]
      /// <summary>
      /// Index numbers 5 through 13 fix each property's slot in the ZeroFormatter binary layout, so
      /// renumbering or reusing one breaks reading data written with the old numbers. The
      /// properties stay public virtual because ZeroFormatter requires that.
      /// </summary>
      [Index(5)]
      public virtual string usrGameAccountId
         {
         get { return _usrGameAccountId; }
         // The string passed to SetDelayedProperty is the property's own name, so keep the two
         // equal when renaming.
         set { SetDelayedProperty(ref _usrGameAccountId, value, "usrGameAccountId"); }
         }
      
      [Index(6)]
      public virtual List<string> defendEventIds
         {
         get { return _defendEventIds; }
         set { SetDelayedProperty(ref _defendEventIds, value, "defendEventIds"); }
         }
      
      [Index(7)]
      public virtual List<string> attackEventIds
         {
         get { return _attackEventIds; }
         set { SetDelayedProperty(ref _attackEventIds, value, "attackEventIds"); }
         }
      
      [Index(8)]
      public virtual List<string> currentAttackerIds
         {
         get { return _currentAttackerIds; }
         set { SetDelayedProperty(ref _currentAttackerIds, value, "currentAttackerIds"); }
         }

      [Index(9)]
      public virtual List<string> cfgShipIds
      {
         get { return _cfgShipIds; }
         set{ SetDelayedProperty(ref _cfgShipIds, value, "cfgShipIds"); }
      }
        
      [Index(10)]
      public virtual List<string> vals
      {
         get { return _vals; }
         set{ SetDelayedProperty(ref _vals, value, "vals"); }
        }

      [Index(11)] 
      public virtual List<string> thingIds
      {
         get { return _thingIds; }
         set { SetDelayedProperty(ref _thingIds, value, "thingIds"); }
      }
      
      [Index(12)] 
      public virtual List<string> updatedFleetTypes
      {
         get { return _updatedFleetTypes; }
         set { SetDelayedProperty(ref _updatedFleetTypes, value, "updatedFleetTypes"); }
      }
      
      [Index(13)] 
      public virtual List<BattleState> currentBattles
      {
         get { return _currentBattles; }
         set { SetDelayedProperty(ref _currentBattles, value, "currentBattles"); }
      }
      #endregion [[ ------- getter and setter bean end ------- ]]


      #region [[ ======= basic begin ======= ]]

      public UsrUpdate()
         {
         }
      #endregion [[ ======= basic end ======= ]]
      #region [[ ------- bean field begin ------- ]]
      private string _usrGameAccountId;
      private List<string> _defendEventIds;
      private List<string> _attackEventIds;
      private List<string> _currentAttackerIds;
      private List<string> _cfgShipIds;
      private List<string> _vals;
      private List<string> _thingIds;
      private List<string> _updatedFleetTypes;
      private List<BattleState> _currentBattles;
      #endregion [[ ------- bean field end ------- ]]


      #region ------------ methods begin...

      /// <summary>
      /// Registers this instance in the UsrUpdate repository through AddIfNotExist, which decides
      /// what happens to an existing entry.
      /// </summary>
      public override void UpdateRepository()
      {
         RepositoryDao<UsrUpdate>.AddIfNotExist(this);
      }
      #endregion ------------ methods end...
   }
}
