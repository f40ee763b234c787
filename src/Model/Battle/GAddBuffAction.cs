/*
 * Battle action that copies buffId from its CfgAddBuffAction once, at construction; later changes
 * go through SetProperty.
 */
using UnityEngine;

namespace Model.Battle
{
	public class GAddBuffAction : GBattleAction
	{
		// Constructor

		public GAddBuffAction(CfgAddBuffAction cfg, int level) : base(cfg, level)
		{
			_buffId = cfg.buffId;
		}


		// Properies

		public string buffId
		{
			get
			{
				return _buffId;
			}
			set
			{
				SetProperty(ref _buffId, value, "buffId");
			}
		}
		private string _buffId;

	}
}
