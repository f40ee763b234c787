/*
 * Describes one in-app purchase package: its store identifiers, display assets, pricing extras,
 * delivery and point values, and its availability window. Each stored property goes through
 * SetDelayedProperty and has a fixed ZeroFormatter index. Two unserialized helpers derive values
 * on read: the linked reward bundle, fetched by rewardBundleId, and a time-limited flag computed
 * from timeLimit and availableTo. UpdateRepository registers the package with its repository.
 */
using System;
using CfgIapPackageDao = Model.RepositoryDao<Model.Game.CfgIapPackage>;
using CfgRewardBundleDao = Model.RepositoryDao<Model.Game.CfgRewardBundle>;
using Newtonsoft.Json;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class CfgIapPackage : CfgDoc
    {
        public CfgIapPackage()
        {
        }

        private string _title;
        private string _packageId;

        private string _icon;
        private string _rewardBundleId;
        private int _timeLimit;
        private int _stampPt;
        private int _reqStampPt;
        private string _discount;
        private int _gemCount;

        private string _gemBg;
        private string _bg;
        private int _width;
        private int _vipPoint;
        private int _dailyDeliver;
        private int _displayOrder;
        private bool _buyOnceOnly;
        private DateTime _availableFrom;
        private DateTime _availableTo;
        private string _desc;


        /// <summary>
        /// Indices in this class begin at 6 and rise without gaps to 24. ZeroFormatter matches
        /// stored data by index, so renumbering or reusing an index changes how data that was
        /// already serialized is read back.
        /// </summary>
        [Index(6)]
        public virtual string title
        {
            get { return _title; }
            set { SetDelayedProperty(ref _title, value, "title"); }
        }

        [Index(7)]
        public virtual string packageId
        {
            get { return _packageId; }
            set { SetDelayedProperty(ref _packageId, value, "packageId"); }
        }

        [Index(8)]
        public virtual string icon
        {
            get { return _icon; }
            set { SetDelayedProperty(ref _icon, value, "icon"); }
        }

        [Index(9)]
        public virtual string rewardBundleId
        {
            get { return _rewardBundleId; }
            set { SetDelayedProperty(ref _rewardBundleId, value, "rewardBundleId"); }
        }

        [Index(10)]
        public virtual int timeLimit
        {
            get { return _timeLimit; }
            set { SetDelayedProperty(ref _timeLimit, value, "timeLimit"); }
        }

        [Index(11)]
        public virtual int stampPt
        {
            get { return _stampPt; }
            set { SetDelayedProperty(ref _stampPt, value, "stampPt"); }
        }
        [Index(12)]
        public virtual int reqStampPt
        {
            get { return _reqStampPt; }
            set { SetDelayedProperty(ref _reqStampPt, value, "reqStampPt"); }
        }

        [Index(13)]
        public virtual string discount
        {
            get { return _discount; }
            set { SetDelayedProperty(ref _discount, value, "discount"); }
        }

        [Index(14)]
        public virtual int gemCount
        {
            get { return _gemCount; }
            set { SetDelayedProperty(ref _gemCount, value, "gemCount"); }
        }
        [Index(15)]
        public virtual string gemBg
        {
            get { return _gemBg; }
            set { SetDelayedProperty(ref _gemBg, value, "gemBg"); }
        }
        [Index(16)]
        public virtual string bg
        {
            get { return _bg; }
            set { SetDelayedProperty(ref _bg, value, "bg"); }
        }
        [Index(17)]
        public virtual int width
        {
            get { return _width; }
            set { SetDelayedProperty(ref _width, value, "width"); }
        }
        [Index(18)]
        public virtual int vipPoint
        {
            get { return _vipPoint; }
            set { SetDelayedProperty(ref _vipPoint, value, "vipPoint"); }
        }
        [Index(19)]
        public virtual int dailyDeliver
        {
            get { return _dailyDeliver; }
            set { SetDelayedProperty(ref _dailyDeliver, value, "dailyDeliver"); }
        }

        [Index(20)]
        public virtual int displayOrder
        {
            get { return _displayOrder; }
            set { SetDelayedProperty(ref _displayOrder, value, "displayOrder"); }
        }
        [Index(21)]
        public virtual bool buyOnceOnly
        {
            get { return _buyOnceOnly; }
            set { SetDelayedProperty(ref _buyOnceOnly, value, "buyOnceOnly"); }
        }
        [Index(22)]
        public virtual DateTime availableFrom
        {
            // availableFrom is only stored here; isTimeLimited reads availableTo and never reads
            // this value.
            get { return _availableFrom; }
            set { SetDelayedProperty(ref _availableFrom, value, "availableFrom"); }
        }
        [Index(23)]
        public virtual DateTime availableTo
        {
            get { return _availableTo; }
            set { SetDelayedProperty(ref _availableTo, value, "availableTo"); }
        }
        [Index(24)]
        public virtual string desc
        {
            get { return _desc; }
            set { SetDelayedProperty(ref _desc, value, "desc"); }
        }


        // Do not store to repository below
        //---------------------------------------------------------------------------------------
        [IgnoreFormat]
        public CfgRewardBundle cfgRewardBundle
        {
            // Fetches from the reward bundle repository on every read, using the current
            // rewardBundleId, so the result follows later changes to that id and to the
            // repository's contents, and nothing is cached on this object.
            get { return CfgRewardBundleDao.Get(rewardBundleId); }
        }

        [IgnoreFormat]
        public bool isTimeLimited
        {
            get {
                // True when timeLimit is positive, or when availableTo is less than 43200 minutes
                // (30 days) after DateTime.Now. For example, with timeLimit 0 and availableTo 10
                // days ahead the gap is 14400 minutes, so the result is true. At 40 days ahead it
                // is 57600, so the result is false. A date already past gives a negative gap and
                // also counts.
                return timeLimit > 0 || (availableTo - DateTime.Now).TotalMinutes < 30 * 24 * 60;
            }
        }

        /// <summary>
        /// Only the serialized fields matter for storage; the two computed properties above are
        /// rebuilt whenever they are read.
        /// </summary>
        public override void UpdateRepository()
        {
            CfgIapPackageDao.AddIfNotExist(this);
        }
    }
}
