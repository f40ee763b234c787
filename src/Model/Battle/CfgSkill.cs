/*
 * Config document for one skill, serialized with ZeroFormatter. Each property carries an Index
 * attribute that fixes its slot in the binary layout, starting at 6 here. Every setter stores the
 * new value through SetDelayedProperty and passes the property's own name. UpdateRepository adds
 * the instance to RepositoryDao<CfgSkill>. Properties are virtual, as ZeroFormatter requires for
 * members of a formattable class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZeroFormatter;

namespace Model.Battle
{
	[ZeroFormattable]
	public class CfgSkill : CfgDoc
	{
		/// <summary>
		/// Index values identify fields in serialized data. Renumbering or reusing one makes
		/// previously written data read into the wrong property, so a new field needs a new, unused
		/// number.
		/// </summary>
		[Index(6)]
		virtual public string skillName 
		{ 
			get
			{
				return _skillName; 
			}
			set
			{
				// Every setter here follows this pattern. The backing field is written only
				// through SetDelayedProperty, with the property's name as a string, so that string
				// has to be kept in step when a property is renamed.
				SetDelayedProperty(ref _skillName, value, "skillName");
			} 
		}
		private string _skillName;

		[Index(7)]
		virtual public string skillDesc 
		{ 
			get
			{
				return _skillDesc; 
			}
			set
			{
				SetDelayedProperty(ref _skillDesc, value, "skillDesc");
			} 
		}
		private string _skillDesc;

		[Index(8)]
		virtual public bool isPassive 
		{ 
			get
			{
				return _isPassive; 
			}
			set
			{
				SetDelayedProperty(ref _isPassive, value, "isPassive");
			} 
		}
		private bool _isPassive;

		[Index(9)]
		virtual public string skillIcon 
		{ 
			get
			{
				return _skillIcon; 
			}
			set
			{
				SetDelayedProperty(ref _skillIcon, value, "skillIcon");
			} 
		}
		private string _skillIcon;

		/// <summary>
		/// skillPower is a double while cooldown is a float. Setters store either value as given,
		/// with no range check.
		/// </summary>
		[Index(10)]
		virtual public double skillPower 
		{ 
			get
			{
				return _skillPower; 
			}
			set
			{
				SetDelayedProperty(ref _skillPower, value, "skillPower");
			} 
		}
		private double _skillPower;

		[Index(11)]
		virtual public string battleActionId 
		{ 
			get
			{
				return _battleActionId; 
			}
			set
			{
				SetDelayedProperty(ref _battleActionId, value, "battleActionId");
			} 
		}
		private string _battleActionId;

		[Index(12)]
		virtual public Star star 
		{ 
			get
			{
				return _star; 
			}
			set
			{
				SetDelayedProperty(ref _star, value, "star");
			} 
		}
		private Star _star;

		[Index(13)]
		virtual public string expCurveId 
		{ 
			get
			{
				return _expCurveId; 
			}
			set
			{
				SetDelayedProperty(ref _expCurveId, value, "expCurveId");
			} 
		}
		private string _expCurveId;

		[Index(14)]
		virtual public int levelMax 
		{ 
			get
			{
				return _levelMax; 
			}
			set
			{
				SetDelayedProperty(ref _levelMax, value, "levelMax");
			} 
		}
		private int _levelMax;

		[Index(15)]
		virtual public string buffId 
		{ 
			get
			{
				return _buffId; 
			}
			set
			{
				SetDelayedProperty(ref _buffId, value, "buffId");
			} 
		}
		private string _buffId;

		[Index(16)]
		virtual public int ap 
		{ 
			get
			{
				return _ap; 
			}
			set
			{
				SetDelayedProperty(ref _ap, value, "ap");
			} 
		}
		private int _ap;

		[Index(17)]
		virtual public float cooldown 
		{ 
			get
			{
				return _cooldown; 
			}
			set
			{
				SetDelayedProperty(ref _cooldown, value, "cooldown");
			} 
		}
		private float _cooldown;

		[Index(18)]
		virtual public BattleTrigger trigger 
		{ 
			get
			{
				return _trigger; 
			}
			set
			{
				SetDelayedProperty(ref _trigger, value, "trigger");
			} 
		}
		private BattleTrigger _trigger;

		[Index(19)]
		virtual public SkillType skillType 
		{ 
			get
			{
				return _skillType; 
			}
			set
			{
				SetDelayedProperty(ref _skillType, value, "skillType");
			} 
		}
		private SkillType _skillType;

		[Index(20)]
		virtual public int aiPower 
		{ 
			get
			{
				return _aiPower; 
			}
			set
			{
				SetDelayedProperty(ref _aiPower, value, "aiPower");
			} 
		}
		private int _aiPower;

		[Index(21)]
		virtual public bool isExtraSkill 
		{ 
			get
			{
				return _isExtraSkill; 
			}
			set
			{
				SetDelayedProperty(ref _isExtraSkill, value, "isExtraSkill");
			} 
		}
		private bool _isExtraSkill;

		public CfgSkill()
			{
			}


		public override void UpdateRepository()
		{
			// Hands this instance to RepositoryDao<CfgSkill>.AddIfNotExist, fulfilling the
			// UpdateRepository hook that the CfgDoc base declares.
			RepositoryDao<CfgSkill>.AddIfNotExist(this);
		}

		private void _unusedMethod()
		{
			Dictionary<string, CfgSkill> d = new Dictionary<string, CfgSkill>();
		}

	}
}
