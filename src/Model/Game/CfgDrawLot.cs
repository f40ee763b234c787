/*
 * Defines a ZeroFormatter-serializable configuration record made of Int32 counts, String-keyed
 * dictionaries with Boolean, Int32 and Double values, and plain strings. Properties are virtual
 * with fixed indices 6 to 29. Getters return the backing field, and setters pass the field by
 * reference, plus the property's name, to the inherited SetDelayedProperty. UpdateRepository gives
 * the instance to the CfgDrawLot repository. The obsolete _unusedMethod exists only so
 * ahead-of-time builds emit the generic dictionary helpers for each value type these dictionaries
 * use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class CfgDrawLot : CfgDoc
    {
        /// <summary>
        /// The constructor assigns nothing, so these Int32 settings stay 0 until set.
        /// </summary>
        private Int32 _gemCount;
        private Int32 _durationToFree;
        private Int32 _count;
        private Int32 _itemMinCount;
        private Int32 _itemMinStack;
        private Int32 _legendaryMinCount;
        private Int32 _legendaryMinStack;
        /// <summary>
        /// Dictionary fields start as null because nothing here creates empty ones, so readers must
        /// check for null before looking up a key.
        /// </summary>
        private Dictionary<String, Boolean> _ifOnlyExistsDict;
        private Dictionary<String, Int32> _maxCountDict;
        private Dictionary<String, Int32> _minCountDict;
        private Int32 _batchCount;
        private Dictionary<String, Int32> _batchOptionDict0;
        private Dictionary<String, Double> _batchChanceDict0;
        private Dictionary<String, Int32> _batchOptionDict1;
        private Dictionary<String, Double> _batchChanceDict1;
        private Dictionary<String, Int32> _batchOptionDict2;
        private Dictionary<String, Double> _batchChanceDict2;
        private String _lblTitleMark;
        private String _lblButton;
        private String _sptButton;
        private String _sptButtonMark;
        private String _colorChestBg;
        private String _colorCheckers;
        private String _colorGradient;
        #region CfgDrawLot
        /// <summary>
        /// ZeroFormatter needs these properties to be virtual and binds them by the number in
        /// IndexAttribute, not by name. A new property must take an unused index above 29.
        /// Renumbering or retyping an existing property makes previously serialized data load into
        /// the wrong member.
        /// </summary>
        [IndexAttribute(6)]
        public virtual Int32 gemCount
        {
            get { return _gemCount; }
            // The string literal goes into SetDelayedProperty together with the field, so renaming
            // the property means editing this literal too. The compiler does not check it, and the
            // same holds for every setter below.
            set { SetDelayedProperty(ref _gemCount, value, "gemCount"); }
        }
        [IndexAttribute(7)]
        public virtual Int32 durationToFree
        {
            get { return _durationToFree; }
            set { SetDelayedProperty(ref _durationToFree, value, "durationToFree"); }
        }
        [IndexAttribute(8)]
        public virtual Int32 count
        {
            get { return _count; }
            set { SetDelayedProperty(ref _count, value, "count"); }
        }
        [IndexAttribute(9)]
        public virtual Int32 itemMinCount
        {
            get { return _itemMinCount; }
            set { SetDelayedProperty(ref _itemMinCount, value, "itemMinCount"); }
        }
        [IndexAttribute(10)]
        public virtual Int32 itemMinStack
        {
            get { return _itemMinStack; }
            set { SetDelayedProperty(ref _itemMinStack, value, "itemMinStack"); }
        }
        [IndexAttribute(11)]
        public virtual Int32 legendaryMinCount
        {
            get { return _legendaryMinCount; }
            set { SetDelayedProperty(ref _legendaryMinCount, value, "legendaryMinCount"); }
        }
        [IndexAttribute(12)]
        public virtual Int32 legendaryMinStack
        {
            get { return _legendaryMinStack; }
            set { SetDelayedProperty(ref _legendaryMinStack, value, "legendaryMinStack"); }
        }
        /// <summary>
        /// The getter hands out the stored dictionary itself, so adding or removing entries changes
        /// this record without going through the setter. Only assigning a whole new dictionary
        /// reaches SetDelayedProperty.
        /// </summary>
        [IndexAttribute(13)]
        public virtual Dictionary<String, Boolean> ifOnlyExistsDict
        {
            get { return _ifOnlyExistsDict; }
            set { SetDelayedProperty(ref _ifOnlyExistsDict, value, "ifOnlyExistsDict"); }
        }
        [IndexAttribute(14)]
        public virtual Dictionary<String, Int32> maxCountDict
        {
            get { return _maxCountDict; }
            set { SetDelayedProperty(ref _maxCountDict, value, "maxCountDict"); }
        }
        [IndexAttribute(15)]
        public virtual Dictionary<String, Int32> minCountDict
        {
            get { return _minCountDict; }
            set { SetDelayedProperty(ref _minCountDict, value, "minCountDict"); }
        }
        [IndexAttribute(16)]
        public virtual Int32 batchCount
        {
            get { return _batchCount; }
            set { SetDelayedProperty(ref _batchCount, value, "batchCount"); }
        }
        /// <summary>
        /// The option and chance dictionaries come in three numbered pairs at indices 17 to 22. In
        /// each pair an Int32-valued dictionary is followed by a Double-valued one. A further pair
        /// would have to take indices after 29.
        /// </summary>
        [IndexAttribute(17)]
        public virtual Dictionary<String, Int32> batchOptionDict0
        {
            get { return _batchOptionDict0; }
            set { SetDelayedProperty(ref _batchOptionDict0, value, "batchOptionDict0"); }
        }
        [IndexAttribute(18)]
        public virtual Dictionary<String, Double> batchChanceDict0
        {
            get { return _batchChanceDict0; }
            set { SetDelayedProperty(ref _batchChanceDict0, value, "batchChanceDict0"); }
        }
        [IndexAttribute(19)]
        public virtual Dictionary<String, Int32> batchOptionDict1
        {
            get { return _batchOptionDict1; }
            set { SetDelayedProperty(ref _batchOptionDict1, value, "batchOptionDict1"); }
        }
        [IndexAttribute(20)]
        public virtual Dictionary<String, Double> batchChanceDict1
        {
            get { return _batchChanceDict1; }
            set { SetDelayedProperty(ref _batchChanceDict1, value, "batchChanceDict1"); }
        }
        [IndexAttribute(21)]
        public virtual Dictionary<String, Int32> batchOptionDict2
        {
            get { return _batchOptionDict2; }
            set { SetDelayedProperty(ref _batchOptionDict2, value, "batchOptionDict2"); }
        }
        [IndexAttribute(22)]
        public virtual Dictionary<String, Double> batchChanceDict2
        {
            get { return _batchChanceDict2; }
            set { SetDelayedProperty(ref _batchChanceDict2, value, "batchChanceDict2"); }
        }
        /// <summary>
        /// The last seven properties are strings at indices 23 to 29. They are stored as raw text,
        /// and nothing in this class parses them.
        /// </summary>
        [IndexAttribute(23)]
        public virtual String lblTitleMark
        {
            get { return _lblTitleMark; }
            set { SetDelayedProperty(ref _lblTitleMark, value, "lblTitleMark"); }
        }
        [IndexAttribute(24)]
        public virtual String lblButton
        {
            get { return _lblButton; }
            set { SetDelayedProperty(ref _lblButton, value, "lblButton"); }
        }
        [IndexAttribute(25)]
        public virtual String sptButton
        {
            get { return _sptButton; }
            set { SetDelayedProperty(ref _sptButton, value, "sptButton"); }
        }
        [IndexAttribute(26)]
        public virtual String sptButtonMark
        {
            get { return _sptButtonMark; }
            set { SetDelayedProperty(ref _sptButtonMark, value, "sptButtonMark"); }
        }
        [IndexAttribute(27)]
        public virtual String colorChestBg
        {
            get { return _colorChestBg; }
            set { SetDelayedProperty(ref _colorChestBg, value, "colorChestBg"); }
        }
        [IndexAttribute(28)]
        public virtual String colorCheckers
        {
            get { return _colorCheckers; }
            set { SetDelayedProperty(ref _colorCheckers, value, "colorCheckers"); }
        }
        [IndexAttribute(29)]
        public virtual String colorGradient
        {
            get { return _colorGradient; }
            set { SetDelayedProperty(ref _colorGradient, value, "colorGradient"); }
        }
        #endregion CfgDrawLot

        /// <summary>
        /// Takes no arguments and sets nothing, so every field keeps its default of 0 or null until
        /// assigned.
        /// </summary>
        public CfgDrawLot()
        {
        }
        
        /// <summary>
        /// Overrides the base member to pass this record to RepositoryDao&lt;CfgDrawLot&gt;, the
        /// repository for its own type.
        /// </summary>
        public override void UpdateRepository()
        {
            RepositoryDao<CfgDrawLot>.AddIfNotExist(this);
        }
        
        /// <summary>
        /// The error flag makes any call a compile error. The body never runs and only names closed
        /// generic methods so that ahead-of-time compilation keeps them.
        /// </summary>
        [Obsolete("This method is only used to generate persistent types for AOT. Never use it.", true)]
        void _unusedMethod()
        {
            var _unused = new Dictionary<String, CfgDrawLot>();
            // The merge and delete triples cover the value types Int32, Double and Boolean, which
            // match the dictionary properties above. A dictionary with a new value type needs its
            // own triple here.
            RepositoryDao<CfgDrawLot>.MergeNonCbDictionary<String, Int32>(null, null);
            RepositoryDao<CfgDrawLot>.MergeDictionary<String, Int32>(null, null);
            RepositoryDao<CfgDrawLot>.DeleteDictionary<String, Int32>(new Dictionary<String, Int32>(), null, false);
            RepositoryDao<CfgDrawLot>.MergeNonCbDictionary<String, Double>(null, null);
            RepositoryDao<CfgDrawLot>.MergeDictionary<String, Double>(null, null);
            RepositoryDao<CfgDrawLot>.DeleteDictionary<String, Double>(new Dictionary<String, Double>(), null, false);
            RepositoryDao<CfgDrawLot>.MergeNonCbDictionary<String, Boolean>(null, null);
            RepositoryDao<CfgDrawLot>.MergeDictionary<String, Boolean>(null, null);
            RepositoryDao<CfgDrawLot>.DeleteDictionary<String, Boolean>(new Dictionary<String, Boolean>(), null, false);
            
        }
    }
}
