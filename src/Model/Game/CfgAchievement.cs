/*
 * Defines a configuration record for ZeroFormatter with Int32, String and String-to-Double
 * dictionary properties. Each getter returns its private field, and each setter passes the field
 * by reference, with the property's name, to the inherited SetDelayedProperty. UpdateRepository
 * hands the instance to the repository for CfgAchievement.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class CfgAchievement : CfgDoc
    {
        private Int32 _grp;
        private Int32 _grpIndex;
        private String _title;
        private String _desc;
        private Dictionary<String, Double> _reqStatDict;
        private String _rewardBundleId;
        #region CfgAchievement
		/// <summary>
		/// ZeroFormatter matches properties by these indices, which here run from 6 to 11. Keep
		/// them unique and unchanged, or data serialized earlier loads into the wrong members.
		/// </summary>
		[IndexAttribute(6)]
        public virtual Int32 grp
        {
            get { return _grp; }
            set { SetDelayedProperty(ref _grp, value, "grp"); }
        }
		[IndexAttribute(7)]
        public virtual Int32 grpIndex
        {
            get { return _grpIndex; }
            set { SetDelayedProperty(ref _grpIndex, value, "grpIndex"); }
        }
		[IndexAttribute(8)]
        public virtual String title
        {
            get { return _title; }
            set { SetDelayedProperty(ref _title, value, "title"); }
        }
		[IndexAttribute(9)]
        public virtual String desc
        {
            get { return _desc; }
            set { SetDelayedProperty(ref _desc, value, "desc"); }
        }
		[IndexAttribute(10)]
        public virtual Dictionary<String, Double> reqStatDict
        {
            get { return _reqStatDict; }
            set { SetDelayedProperty(ref _reqStatDict, value, "reqStatDict"); }
        }
		[IndexAttribute(11)]
        public virtual String rewardBundleId
        {
            get { return _rewardBundleId; }
            set { SetDelayedProperty(ref _rewardBundleId, value, "rewardBundleId"); }
        }
        #endregion CfgAchievement

        public CfgAchievement()
        {
        }
        
        public override void UpdateRepository()
        {
            RepositoryDao<CfgAchievement>.AddIfNotExist(this);
        }
        
        /// <summary>
        /// The error flag makes any call a compile error. The body only names Dictionary&lt;String,
        /// CfgAchievement&gt; so that ahead-of-time builds emit it.
        /// </summary>
        [Obsolete("This method is only used to generate persistent types for AOT. Never use it.", true)]
        void _unusedMethod()
        {
            var _unused = new Dictionary<String, CfgAchievement>();
            
        }
    }
}
