/*
 * Defines a serializable equipment record and computes its combat figures from the attached
 * character's stats. Atk, Def and Hp each start from a base stat and a multiplier of 1 plus the
 * stat's own multiplier. When an account is given, they add its bonus values chosen by classType
 * and, for crew things, a crew bonus, then truncate base times multiplier to an int. Spd,
 * CriticHitChance, RandomC and Range read or scale single values, CriticHitDamageC builds on Atk,
 * and UnlockShardCount scales shardCount by star. UpdateRepository registers through the CfgThing
 * base first.
 */
using ZeroFormatter;
using System;
using System.Collections.Generic;
using Model.Character;
using Model.Battle;
using Model.Game;
using Service;

/*!
 * 请用CodeGenerateor的工具来生成，不要修改，以确保和Server端的一致性.
 */

namespace Model.Item
{
[ZeroFormattable]
public class CfgEquipment : CfgThing
   {

   #region [[ ------- getter and setter bean begin ------- ]]
   /// <summary>
   /// Indexes 13 to 19 fix the ZeroFormatter slots of these properties, and renumbering one breaks
   /// reading data already written.
   /// </summary>
   [Index(13)]
   public virtual int grade
      {
      get { return _grade; }
      set { SetDelayedProperty(ref _grade, value, "grade"); }
      }
   
   [Index(14)]
   public virtual int star
      {
      get { return _star; }
      set { SetDelayedProperty(ref _star, value, "star"); }
      }
   
   [Index(15)]
   public virtual CharacterClass classType
      {
      get { return _classType; }
      set { SetDelayedProperty(ref _classType, value, "classType"); }
      }
   
   [Index(16)]
   public virtual Model.Character.Character character
      {
      get { return _character; }
      set { SetDelayedProperty(ref _character, value, "character"); }
      }
   
   [Index(17)]
   public virtual int equipCount
      {
      get { return _equipCount; }
      set { SetDelayedProperty(ref _equipCount, value, "equipCount"); }
      }

   [Index(18)]
   public virtual string shardId
   {
      get { return _shardId; }
      set { SetDelayedProperty(ref _shardId, value, "shardId"); }
   }
   
   [Index(19)] 
   public virtual int shardCount
   {
      get { return _shardCount; }
      set { SetDelayedProperty(ref _shardCount, value, "shardCount"); }
   }
    #endregion [[ ------- getter and setter bean end ------- ]]

   /// <summary>
   /// Needed shards grow fourfold per star above 1: kStar 1 gives shardCount, and kStar 3 with
   /// shardCount 10 gives 16 * 10 = 160. A kStar of 0 or below makes Math.Pow return a fraction
   /// such as 0.25, which the int cast turns into 0.
   /// </summary>
   public int UnlockShardCount(int kStar)
   {
      return ((int)Math.Pow(4, kStar - 1)) * shardCount;
   }

   
    /// <summary>
    /// Attack is base atk times a summed multiplier, not a product of bonuses. With atk 100,
    /// atkMult 0.2 and a Tank whose account has TroopAtkMult 0.1 and TroopCvAtkMult 0.05, mult is 1
    /// + 0.2 + 0.1 + 0.05 = 1.35 and the result is 135. character and its stat must be non-null,
    /// while g may be null.
    /// </summary>
    public int Atk(UsrGameAccount g)
    {
        int result = 0;
        double mult = 1;

        result += this.character.stat.atk;
        mult += this.character.stat.atkMult;

        // With no account, only the character's own multiplier applies, so no class bonus or crew
        // bonus is added.
        if (g != null)
        {
            // Each class adds a general bonus for its group and one for its specific kind.
            // Mothership has a single bonus, and any class not listed adds none.
            switch (this.classType)
            {
                case CharacterClass.Tank:
                    mult += g.vals.GetValueOrDefault(VarType.TroopAtkMult);
                    mult += g.vals.GetValueOrDefault(VarType.TroopCvAtkMult);
                    break;
                case CharacterClass.Speeder:
                    mult += g.vals.GetValueOrDefault(VarType.TroopAtkMult);
                    mult += g.vals.GetValueOrDefault(VarType.TroopDsAtkMult);
                    break;
                case CharacterClass.Ranger:
                    mult += g.vals.GetValueOrDefault(VarType.TroopAtkMult);
                    mult += g.vals.GetValueOrDefault(VarType.TroopFgAtkMult);
                    break;

                case CharacterClass.LandTank:
                    mult += g.vals.GetValueOrDefault(VarType.LandAtkMult);
                    mult += g.vals.GetValueOrDefault(VarType.LandCvAtkMult);
                    break;
                case CharacterClass.LandSpeeder:
                    mult += g.vals.GetValueOrDefault(VarType.LandAtkMult);
                    mult += g.vals.GetValueOrDefault(VarType.LandDsAtkMult);
                    break;
                case CharacterClass.LandRanger:
                    mult += g.vals.GetValueOrDefault(VarType.LandAtkMult);
                    mult += g.vals.GetValueOrDefault(VarType.LandFgAtkMult);
                    break;

                case CharacterClass.BsTank:
                    mult += g.vals.GetValueOrDefault(VarType.BsAtkMult);
                    mult += g.vals.GetValueOrDefault(VarType.BsCvAtkMult);
                    break;
                case CharacterClass.BsSpeeder:
                    mult += g.vals.GetValueOrDefault(VarType.BsAtkMult);
                    mult += g.vals.GetValueOrDefault(VarType.BsDsAtkMult);
                    break;
                case CharacterClass.BsRanger:
                    mult += g.vals.GetValueOrDefault(VarType.BsAtkMult);
                    mult += g.vals.GetValueOrDefault(VarType.BsFgAtkMult);
                    break;

                case CharacterClass.Mothership:
                    mult += g.vals.GetValueOrDefault(VarType.MsAtkMult);
                    break;
            }
            
            // The crew bonus is added on top of the class bonus, not instead of it.
            if (this.thingType == ThingType.Crew)
            {
                mult += g.vals.GetValueOrDefault(VarType.CrewAtkMult);
            }
        }
        
        // The int cast truncates toward zero, so 1.35 * 99 = 133.65 becomes 133.
        return (int)(result * mult);
    }

    /// <summary>
    /// Follows the same scheme as Atk with df, dfMult and the defence bonus keys, except that there
    /// is no Mothership case, so a Mothership gets only its own dfMult and any crew bonus.
    /// </summary>
    public int Def(UsrGameAccount g)
    {
        int result = 0;
        double mult = 1;

        result += this.character.stat.df;
        mult += this.character.stat.dfMult;
        if (g != null)
        {
            switch (this.classType)
            {
                case CharacterClass.Tank:
                    mult += g.vals.GetValueOrDefault(VarType.TroopDfMult);
                    mult += g.vals.GetValueOrDefault(VarType.TroopCvDfMult);
                    break;
                case CharacterClass.Speeder:
                    mult += g.vals.GetValueOrDefault(VarType.TroopDfMult);
                    mult += g.vals.GetValueOrDefault(VarType.TroopDsDfMult);
                    break;
                case CharacterClass.Ranger:
                    mult += g.vals.GetValueOrDefault(VarType.TroopDfMult);
                    mult += g.vals.GetValueOrDefault(VarType.TroopFgDfMult);
                    break;

                case CharacterClass.LandTank:
                    mult += g.vals.GetValueOrDefault(VarType.LandDfMult);
                    mult += g.vals.GetValueOrDefault(VarType.LandCvDfMult);
                    break;
                case CharacterClass.LandSpeeder:
                    mult += g.vals.GetValueOrDefault(VarType.LandDfMult);
                    mult += g.vals.GetValueOrDefault(VarType.LandDsDfMult);
                    break;
                case CharacterClass.LandRanger:
                    mult += g.vals.GetValueOrDefault(VarType.LandDfMult);
                    mult += g.vals.GetValueOrDefault(VarType.LandFgDfMult);
                    break;

                case CharacterClass.BsTank:
                    mult += g.vals.GetValueOrDefault(VarType.BsDfMult);
                    mult += g.vals.GetValueOrDefault(VarType.BsCvDfMult);
                    break;
                case CharacterClass.BsSpeeder:
                    mult += g.vals.GetValueOrDefault(VarType.BsDfMult);
                    mult += g.vals.GetValueOrDefault(VarType.BsDsDfMult);
                    break;
                case CharacterClass.BsRanger:
                    mult += g.vals.GetValueOrDefault(VarType.BsDfMult);
                    mult += g.vals.GetValueOrDefault(VarType.BsFgDfMult);
                    break;
            }
            
            if (this.thingType == ThingType.Crew)
            {
                mult += g.vals.GetValueOrDefault(VarType.CrewDfMult);
            }
        }
        return (int) (result * mult);
    }

    /// <summary>
    /// Follows the same scheme again for hp; as in Def, Mothership has no class bonus here.
    /// </summary>
    public int Hp(UsrGameAccount g)
    {
        int result = 0;
        double mult = 1;
        
        result += this.character.stat.hp;
        mult += this.character.stat.hpMult;

        if (g != null)
        {
            switch (this.classType)
            {
                case CharacterClass.Tank:
                    mult += g.vals.GetValueOrDefault(VarType.TroopHpMult);
                    mult += g.vals.GetValueOrDefault(VarType.TroopCvHpMult);
                    break;
                case CharacterClass.Speeder:
                    mult += g.vals.GetValueOrDefault(VarType.TroopHpMult);
                    mult += g.vals.GetValueOrDefault(VarType.TroopDsHpMult);
                    break;
                case CharacterClass.Ranger:
                    mult += g.vals.GetValueOrDefault(VarType.TroopHpMult);
                    mult += g.vals.GetValueOrDefault(VarType.TroopFgHpMult);
                    break;
                

                case CharacterClass.LandTank:
                    mult += g.vals.GetValueOrDefault(VarType.LandHpMult);
                    mult += g.vals.GetValueOrDefault(VarType.LandCvHpMult);
                    break;
                case CharacterClass.LandSpeeder:
                    mult += g.vals.GetValueOrDefault(VarType.LandHpMult);
                    mult += g.vals.GetValueOrDefault(VarType.LandDsHpMult);
                    break;
                case CharacterClass.LandRanger:
                    mult += g.vals.GetValueOrDefault(VarType.LandHpMult);
                    mult += g.vals.GetValueOrDefault(VarType.LandFgHpMult);
                    break;

                case CharacterClass.BsTank:
                    mult += g.vals.GetValueOrDefault(VarType.BsHpMult);
                    mult += g.vals.GetValueOrDefault(VarType.BsCvHpMult);
                    break;
                case CharacterClass.BsSpeeder:
                    mult += g.vals.GetValueOrDefault(VarType.BsHpMult);
                    mult += g.vals.GetValueOrDefault(VarType.BsDsHpMult);
                    break;
                case CharacterClass.BsRanger:
                    mult += g.vals.GetValueOrDefault(VarType.BsHpMult);
                    mult += g.vals.GetValueOrDefault(VarType.BsFgHpMult);
                    break;
            }
            
            if (this.thingType == ThingType.Crew)
            {
                mult += g.vals.GetValueOrDefault(VarType.CrewHpMult);
            }
        }
        
        return (int) (result * mult);
    }

    public int Spd()
    {
        // Speed is the raw stat scaled by 10, with no account bonus.
        return this.character.stat.spd * 10;
    }

    public double CriticHitChance()
    {
        return this.character.stat.critC;
    }

    /// <summary>
    /// Damage on a critical hit is Atk with the account's bonuses, scaled by 1 + critDmgC: Atk 135
    /// with critDmgC 0.5 gives 202.5, truncated to 202.
    /// </summary>
    public int CriticHitDamageC(UsrGameAccount g)
    {
        return (int) ((1 + this.character.stat.critDmgC) * Atk(g));
    }

    public double RandomC()
    {
        // Scales the stored fraction by 100, with no rounding.
        return this.character.stat.randC * 100;
    }

    /// <summary>
    /// Returns the range of the first skill, in gameSkillList order, whose CfgSkill has a non-empty
    /// battleActionId that resolves to a CfgDmgAction. Once one skill matches, later skills are not
    /// looked at.
    /// </summary>
    public int Range()
    {
        var count = character.gameSkillList.Count;
        for (var i = 0; i < count; i++)
        {
            var attack = RepositoryDao<CfgSkill>.Get(character.gameSkillList[i]);
            if (attack.battleActionId != string.Empty)
            {
                // The int cast applies to range before the multiplication, so a range of 2.5 gives
                // 2 * 10 = 20, not 25.
                var action = RepositoryDao<CfgDmgAction>.Get(attack.battleActionId);
                if (action != null)
                    return (int)action.range * 10;
            }
        }

        // No matching skill, or an empty skill list, gives range 0.
        return 0;
    }
    
   #region [[ ======= basic begin ======= ]]
   #endregion [[ ======= basic end ======= ]]
   #region [[ ------- bean field begin ------- ]]
   private int _grade;
   private int _star;
   private CharacterClass _classType;
   private Model.Character.Character _character;
   private int _equipCount;
   private string _shardId;
   private int _shardCount;

    #endregion [[ ------- bean field end ------- ]]


    #region ------------ methods begin...

    /// <summary>
    /// The base CfgThing registration runs before this record is added to the CfgEquipment
    /// repository.
    /// </summary>
    public override void UpdateRepository()
    {
        base.UpdateRepository();
        RepositoryDao<CfgEquipment>.AddIfNotExist(this);
    }

    private void _unusedMethod()
       {
       var updateIdDic = new Dictionary<string, CfgEquipment>();
       RepositoryDao<CfgEquipment>.MergeNonCbDictionary<ElemType, CharElemStat>(null, null);
       RepositoryDao<CfgEquipment>.MergeDictionary<ElemType, CharElemStat>(null, null);
       RepositoryDao<CfgEquipment>.DeleteDictionary(new Dictionary<ElemType, CharElemStat>(), null, false);
       }
    #endregion ------------ methods end...
    }
}
