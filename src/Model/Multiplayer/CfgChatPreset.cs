using System;
using System.Collections.Generic;
using UnityEngine;
using Service;
using ZeroFormatter;

namespace Model.Multiplayer{
    /// <summary>
    /// presetSentence sits at index 6, so indexes below it belong to CfgDoc. Moving it would
    /// misread data written earlier.
    /// </summary>
    [ZeroFormattable]
    public class CfgChatPreset : CfgDoc
	{
		/*---- field with unobscured value ------*/
		private string[] _presetSentence;
		/*-------------------------------------------*/


		public CfgChatPreset(){
		}

		/*---- field with unobscured value interfaces ------*/
        [Index(6)]
        public virtual string[]  presetSentence{
            get{ return _presetSentence; }
            set{ this.SetDelayedProperty(ref _presetSentence, value, "presetSentence"); }
        }
		/*-------------------------------------------*/

		/// <summary>
		/// Add Memento objects in repository if not exists. 
		/// If exists, it will not update repository objects by values in the memento. 
		/// When values are changed, you can use UpdateRpository().
		/// </summary>
		public override void UpdateRepository(){
			// This adds the preset only when it is absent, so an existing entry is never replaced
			// from this instance.
			RepositoryDao<CfgChatPreset>.AddIfNotExist(this);
		}

		private void _unusedMethod(){
			Dictionary<string, CfgChatPreset> cfgDocDict = new Dictionary<string, CfgChatPreset>();
		}
    }//end of CfgChatPreset
}//end of namespace
