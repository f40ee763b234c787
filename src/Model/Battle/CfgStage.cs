/*
 * Config document for one stage, serialized with ZeroFormatter at indices 6 to 18 through virtual
 * properties whose setters all call SetDelayedProperty. Besides display fields, it carries hero
 * ids and positions, costs and rewards, a stat-value dictionary and a tactic per character class.
 * GBattle reads vals and tactics when a fleet names this stage by id. UpdateRepository registers
 * the instance with RepositoryDao<CfgStage>.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZeroFormatter;

namespace Model.Battle
{
	[ZeroFormattable]
	public class CfgStage : CfgDoc
	{
		[Index(6)]
		virtual public int stageNo 
		{ 
			get
			{
				return _stageNo; 
			}
			set
			{
				SetDelayedProperty(ref _stageNo, value, "stageNo");
			} 
		}
		private int _stageNo;

		[Index(7)]
		virtual public string name 
		{ 
			get
			{
				return _name; 
			}
			set
			{
				SetDelayedProperty(ref _name, value, "name");
			} 
		}
		private string _name;

		[Index(8)]
		virtual public string desc 
		{ 
			get
			{
				return _desc; 
			}
			set
			{
				SetDelayedProperty(ref _desc, value, "desc");
			} 
		}
		private string _desc;

		/// <summary>
		/// Collection properties hold a list reference. Adding to or removing from that list in
		/// place changes the stored data without going through SetDelayedProperty.
		/// </summary>
		[Index(9)]
		virtual public List<string> usrheroList 
		{ 
			get
			{
				return _usrheroList; 
			}
			set
			{
				SetDelayedProperty(ref _usrheroList, value, "usrheroList");
			} 
		}
		private List<string> _usrheroList;

		[Index(10)]
		virtual public List<Vector3MF> usrheroPos 
		{ 
			get
			{
				return _usrheroPos; 
			}
			set
			{
				SetDelayedProperty(ref _usrheroPos, value, "usrheroPos");
			} 
		}
		private List<Vector3MF> _usrheroPos;

		[Index(11)]
		virtual public int power 
		{ 
			get
			{
				return _power; 
			}
			set
			{
				SetDelayedProperty(ref _power, value, "power");
			} 
		}
		private int _power;

		[Index(12)]
		virtual public int apCost 
		{ 
			get
			{
				return _apCost; 
			}
			set
			{
				SetDelayedProperty(ref _apCost, value, "apCost");
			} 
		}
		private int _apCost;

		[Index(13)]
		virtual public string rewardBundleId 
		{ 
			get
			{
				return _rewardBundleId; 
			}
			set
			{
				SetDelayedProperty(ref _rewardBundleId, value, "rewardBundleId");
			} 
		}
		private string _rewardBundleId;

		[Index(14)]
		virtual public int exp 
		{ 
			get
			{
				return _exp; 
			}
			set
			{
				SetDelayedProperty(ref _exp, value, "exp");
			} 
		}
		private int _exp;

		[Index(15)]
		virtual public int difficulty 
		{ 
			get
			{
				return _difficulty; 
			}
			set
			{
				SetDelayedProperty(ref _difficulty, value, "difficulty");
			} 
		}
		private int _difficulty;

		/// <summary>
		/// GBattle applies these values to team A ships from this stage that have an empty dataId.
		/// It applies them to team B ships only after the account's demo battle is finished; before
		/// that, team B gets an empty dictionary.
		/// </summary>
		[Index(16)]
		virtual public Dictionary<VarType, double> vals 
		{ 
			get
			{
				return _vals; 
			}
			set
			{
				SetDelayedProperty(ref _vals, value, "vals");
			} 
		}
		private Dictionary<VarType, double> _vals;

		[Index(17)]
		virtual public string icon 
		{ 
			get
			{
				return _icon; 
			}
			set
			{
				SetDelayedProperty(ref _icon, value, "icon");
			} 
		}
		private string _icon;

		/// <summary>
		/// GBattle indexes this dictionary with Tank, Speeder or Ranger directly, with no key
		/// check. A stage used in battle therefore needs an entry for each class its ships have;
		/// the Bs class variants read the plain class's entry.
		/// </summary>
		[Index(18)]
		virtual public Dictionary<CharacterClass, Tactic> tactics 
		{ 
			get
			{
				return _tactics; 
			}
			set
			{
				SetDelayedProperty(ref _tactics, value, "tactics");
			} 
		}
		private Dictionary<CharacterClass, Tactic> _tactics;

		public CfgStage()
			{
			}


		public override void UpdateRepository()
		{
			// Same registration hook as the other config documents: hands the instance to
			// AddIfNotExist.
			RepositoryDao<CfgStage>.AddIfNotExist(this);
		}

		private void _unusedMethod()
		{
			Dictionary<string, CfgStage> d = new Dictionary<string, CfgStage>();
			RepositoryDao<CfgStage>.MergeNonCbDictionary<VarType, double>(null, null);
			RepositoryDao<CfgStage>.MergeDictionary<VarType, double>(null, null);
			RepositoryDao<CfgStage>.DeleteDictionary<VarType, double>(new Dictionary<VarType, double>(), null, false);
			RepositoryDao<CfgStage>.MergeNonCbDictionary<CharacterClass, Tactic>(null, null);
			RepositoryDao<CfgStage>.MergeDictionary<CharacterClass, Tactic>(null, null);
			RepositoryDao<CfgStage>.DeleteDictionary<CharacterClass, Tactic>(new Dictionary<CharacterClass, Tactic>(), null, false);
		}

	}
}
