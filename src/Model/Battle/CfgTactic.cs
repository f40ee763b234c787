/*
 * Config document tying a Tactic value to a list of buff ids, plus a name and description,
 * serialized with ZeroFormatter at indices 6 to 9. Setters go through SetDelayedProperty, and
 * UpdateRepository registers the instance with RepositoryDao<CfgTactic>.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZeroFormatter;

namespace Model.Battle
{
	[ZeroFormattable]
	public class CfgTactic : CfgDoc
	{
		[Index(6)]
		virtual public Tactic tactic 
		{ 
			get
			{
				return _tactic; 
			}
			set
			{
				SetDelayedProperty(ref _tactic, value, "tactic");
			} 
		}
		private Tactic _tactic;

		[Index(7)]
		virtual public List<string> buffIds 
		{ 
			get
			{
				return _buffIds; 
			}
			set
			{
				SetDelayedProperty(ref _buffIds, value, "buffIds");
			} 
		}
		private List<string> _buffIds;

		[Index(8)]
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

		[Index(9)]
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

		public CfgTactic()
			{
			}


		public override void UpdateRepository()
		{
			RepositoryDao<CfgTactic>.AddIfNotExist(this);
		}

	}
}
