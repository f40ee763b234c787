/*
 * Defines a small ZeroFormatter-serializable record with a String array and two strings at indices
 * 6 to 8. Each is written through the inherited SetDelayedProperty, and UpdateRepository registers
 * the record with its own repository.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class CfgDrawLotList : CfgDoc
    {
        private String[] _drawLotIds;
        private String _lblButton;
        private String _sptButton;
        #region CfgDrawLotList
        /// <summary>
        /// The array is returned as stored, so writing to its elements bypasses the setter. Only
        /// assigning a new array calls SetDelayedProperty.
        /// </summary>
        [IndexAttribute(6)]
        public virtual String[] drawLotIds
        {
            get { return _drawLotIds; }
            set { SetDelayedProperty(ref _drawLotIds, value, "drawLotIds"); }
        }
        [IndexAttribute(7)]
        public virtual String lblButton
        {
            get { return _lblButton; }
            set { SetDelayedProperty(ref _lblButton, value, "lblButton"); }
        }
        [IndexAttribute(8)]
        public virtual String sptButton
        {
            get { return _sptButton; }
            set { SetDelayedProperty(ref _sptButton, value, "sptButton"); }
        }
        #endregion CfgDrawLotList

        public CfgDrawLotList()
        {
        }
        
        public override void UpdateRepository()
        {
            RepositoryDao<CfgDrawLotList>.AddIfNotExist(this);
        }
        
        [Obsolete("This method is only used to generate persistent types for AOT. Never use it.", true)]
        void _unusedMethod()
        {
            var _unused = new Dictionary<String, CfgDrawLotList>();
        }
    }
}
