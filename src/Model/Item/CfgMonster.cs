/*
 * Defines a serializable monster record: its class, character data, body and weapon prefab names,
 * and two tables mapping level thresholds to material names. GetBodyMat and GetWeaponMat both
 * delegate to GetMat with the matching table. UpdateRepository first runs the CfgThing
 * registration and then adds the record to RepositoryDao<CfgMonster>.
 */
using ZeroFormatter;
using System;
using System.Collections.Generic;
using Model.Character;
using Model.Battle;
using Model.Game;

/*!
 * 请用CodeGenerateor的工具来生成，不要修改，以确保和Server端的一致性.
 */

namespace Model.Item
{
   [ZeroFormattable]
   public class CfgMonster : CfgThing
      {

      #region [[ ------- getter and setter bean begin ------- ]]
      [Index(13)]
      public virtual CharacterClass classType
         {
         get { return _classType; }
         set { SetDelayedProperty(ref _classType, value, "classType"); }
         }
      
      [Index(14)]
      public virtual Model.Character.Character character
         {
         get { return _character; }
         set { SetDelayedProperty(ref _character, value, "character"); }
         }
      
      [Index(15)]
      public virtual string bodyPrefab
         {
         get { return _bodyPrefab; }
         set { SetDelayedProperty(ref _bodyPrefab, value, "bodyPrefab"); }
         }
      
      [Index(16)]
      public virtual string weaponPrefab
         {
         get { return _weaponPrefab; }
         set { SetDelayedProperty(ref _weaponPrefab, value, "weaponPrefab"); }
         }
      
      /// <summary>
      /// Keys are level numbers written as strings, and GetMat parses every key it visits with
      /// int.Parse, so a non-numeric key throws FormatException.
      /// </summary>
      [Index(17)]
      public virtual Dictionary<string, string> bodyMatDict
         {
         get { return _bodyMatDict; }
         set { SetDelayedProperty(ref _bodyMatDict, value, "bodyMatDict"); }
         }
      
      [Index(18)]
      public virtual Dictionary<string, string> weaponMatDict
         {
         get { return _weaponMatDict; }
         set { SetDelayedProperty(ref _weaponMatDict, value, "weaponMatDict"); }
         }
      #endregion [[ ------- getter and setter bean end ------- ]]

      public string GetBodyMat(int pLevel)
      {
         return GetMat(pLevel, _bodyMatDict);
      }
      
      public string GetWeaponMat(int pLevel)
      {
         return GetMat(pLevel, _weaponMatDict);
      }
      
      /// <summary>
      /// Returns the value of the first entry, in dictionary enumeration order, whose parsed key is
      /// at least pLevel, or an empty string when no key is. With "10" -&gt; a and "20" -&gt; b
      /// enumerated in that order, level 5 gives a, 15 gives b and 25 gives empty. Enumerated the
      /// other way round, level 5 would give b, so the result depends on enumeration order. A null
      /// table throws.
      /// </summary>
      private string GetMat(int pLevel, Dictionary<string, string> dict)
      {
         foreach (var pair in dict)
         {
            if (int.Parse(pair.Key) >= pLevel)
            {
               return pair.Value;
            }
         }

         return string.Empty;
      }


      #region [[ ======= basic begin ======= ]]

      #endregion [[ ======= basic end ======= ]]
      #region [[ ------- bean field begin ------- ]]
      private CharacterClass _classType;
      private Model.Character.Character _character;
      private string _bodyPrefab;
      private string _weaponPrefab;
      private Dictionary<string, string> _bodyMatDict;
      private Dictionary<string, string> _weaponMatDict;
      #endregion [[ ------- bean field end ------- ]]


      #region ------------ methods begin...

      public override void UpdateRepository()
      {
         base.UpdateRepository();
         RepositoryDao<CfgMonster>.AddIfNotExist(this);
      }
      #endregion ------------ methods end...
      }
}
