/*
 * Extends a serialized position record with fleet data, such as the owner account, alliance,
 * stages, targets, followers, speed and shield timing. It also keeps live display values that are
 * not serialized. The constructor binds changes of the inherited to point to ToUpdated, which adds
 * or removes this fleet's id on the current game account when the fleet belongs to it. Update
 * interpolates the physical position between fromPhy and toPhy by time, then sets currentPos,
 * currentGridPos, timeLeftInMin, timeLeft and progress. IsMoving, IsLanded and InOperation test
 * from and to against the point (-1, -1).
 */
namespace Model.SubMap
{
	using Model;
	using System;
	using System.Collections.Generic;
	using Gamelogic.Grids2;
	using UnityEngine;
	using System.ComponentModel;
	using ZeroFormatter;
	using Model.Game;

	[ZeroFormattable]
	public partial class UsrFleetPos : UsrPos
	{
		string _usrGameAccountId;
		string _playerId;
		string _name;
		string _allianceId;
		string _alliance;
		int _level;
		List<string> _usrStageIds;
		FleetType _fleetType;
		string _targetUsrFleetPos;
		List<string> _followerUsrFleetPos;
		string _targetEntityId;
		float _speedMult;
		string _allianceTag;
		string _icon;
		int _might;
		int _power;
		DateTime _shieldEndAt;
		float _massSpeedMult;
		string _status;
		DateTime _statusEndAt;
		/// <summary>
		/// Keeps the handler returned by Bind so the finalizer can pass it to Unbind.
		/// </summary>
		PropertyChangedEventHandler selfHandler;
	
		/// <summary>
		/// Indices start at 16 because UsrPos takes 5 through 15. Keep them unique across the whole
		/// hierarchy.
		/// </summary>
		[Index(16)]virtual public string usrGameAccountId{ get{return _usrGameAccountId;} set{SetDelayedProperty(ref _usrGameAccountId, value, "usrGameAccountId");}}
		[Index(17)]virtual public string playerId{ get{return _playerId;} set{SetDelayedProperty(ref _playerId, value, "playerId");}}
		[Index(18)]virtual public string name{ get{return _name;} set{SetDelayedProperty(ref _name, value, "name");}}
		[Index(19)]virtual public string allianceId{ get{return _allianceId;} set{SetDelayedProperty(ref _allianceId, value, "allianceId");}}
		[Index(20)]virtual public string alliance{ get{return _alliance;} set{SetDelayedProperty(ref _alliance, value, "alliance");}}
		[Index(21)]virtual public int level{ get{return _level;} set{SetDelayedProperty(ref _level, value, "level");}}
		[Index(22)]virtual public List<string> usrStageIds{ get{return _usrStageIds;} set{SetDelayedProperty(ref _usrStageIds, value, "usrStageIds");}}
		[Index(23)]virtual public FleetType fleetType{ get{return _fleetType;} set{SetDelayedProperty(ref _fleetType, value, "fleetType");}}
		[Index(24)]virtual public string targetUsrFleetPos{ get{return _targetUsrFleetPos;} set{SetDelayedProperty(ref _targetUsrFleetPos, value, "targetUsrFleetPos");}}
		[Index(25)]virtual public List<string> followerUsrFleetPos{ get{return _followerUsrFleetPos;} set{SetDelayedProperty(ref _followerUsrFleetPos, value, "followerUsrFleetPos");}}
		[Index(26)]virtual public string targetEntityId{ get{return _targetEntityId;} set{SetDelayedProperty(ref _targetEntityId, value, "targetEntityId");}}
		[Index(27)]virtual public float speedMult{ get{return _speedMult;} set{SetDelayedProperty(ref _speedMult, value, "speedMult");}}
		[Index(28)]virtual public string allianceTag{ get{return _allianceTag;} set{SetDelayedProperty(ref _allianceTag, value, "allianceTag");}}
		[Index(29)]virtual public string icon{ get{return _icon;} set{SetDelayedProperty(ref _icon, value, "icon");}}
		[Index(30)]virtual public int might{ get{return _might;} set{SetDelayedProperty(ref _might, value, "might");}}
		[Index(31)]virtual public int power{ get{return _power;} set{SetDelayedProperty(ref _power, value, "power");}}
		[Index(32)]virtual public DateTime shieldEndAt{ get{return _shieldEndAt;} set{SetDelayedProperty(ref _shieldEndAt, value, "shieldEndAt");}}
		[Index(33)]virtual public float massSpeedMult{ get{return _massSpeedMult;} set{SetDelayedProperty(ref _massSpeedMult, value, "massSpeedMult");}}
		[Index(34)]virtual public string status{ get{return _status;} set{SetDelayedProperty(ref _status, value, "status");}}
		[Index(35)]virtual public DateTime statusEndAt{ get{return _statusEndAt;} set{SetDelayedProperty(ref _statusEndAt, value, "statusEndAt");}}

		override public void UpdateRepository(){Model.RepositoryDao<Model.SubMap.UsrFleetPos>.AddIfNotExist(this);}
	}
	
    public partial class UsrFleetPos
    {
        /// <summary>
        /// Fields in this part carry IgnoreFormat, so ZeroFormatter skips them. Update recomputes
        /// them instead of storing them.
        /// </summary>
        [IgnoreFormat]
        string _timeLeft = string.Empty;

        [IgnoreFormat]
        virtual public string timeLeft
        {
            get { return _timeLeft; }
            // These setters use SetProperty rather than SetDelayedProperty. They are protected, so
            // only this class and its subclasses change these derived values.
            protected set { SetProperty(ref _timeLeft, value, "timeLeft"); }
        }

        [IgnoreFormat]
        Vector3 _currentPos = Vector3.zero;

        [IgnoreFormat]
        virtual public Vector3 currentPos
        {
            get { return _currentPos; }
            protected set { SetProperty(ref _currentPos, value, "currentPos"); }
        }

        [IgnoreFormat]
        GridPoint2 _currentGridPos;

        [IgnoreFormat]
        virtual public GridPoint2 currentGridPos
        {
            get { return _currentGridPos; }
            protected set { SetProperty(ref _currentGridPos, value, "currentGridPos"); }
        }

        [IgnoreFormat]
        double _timeLeftInMin;

        [IgnoreFormat]
        virtual public double timeLeftInMin
        {
            get { return _timeLeftInMin; }
            protected set { SetProperty(ref _timeLeftInMin, value, "timeLeftInMin"); }
        }

        [IgnoreFormat]
        float _progress;

        [IgnoreFormat]
        virtual public float progress
        {
            get { return _progress; }
            protected set { SetProperty(ref _progress, value, "progress"); }
        }

        public UsrFleetPos()
        {
            // The lambda u => u.to picks the watched property, so ToUpdated is tied to the
            // destination point only.
            selfHandler = this.Bind(this, u => u.to, ToUpdated);
        }

        ~UsrFleetPos()
        {
            Unbind(this, selfHandler);
        }

        void ToUpdated()
        {
            // A destination of (-1, -1) takes the first branch: Update runs first to refresh the
            // display values, then the id is removed from the owning account. Any other
            // destination adds the id instead.
            if (to.x == -1 && to.y == -1)
            {
                Update();
                UsrGameAccount gameAccount = Service.GameAccountService.GetUsrGameAccount();
                // Only the account returned by the game account service is changed, and only when
                // its repoId equals this fleet's usrGameAccountId. A null account skips the
                // change.
                if (gameAccount != null && usrGameAccountId == gameAccount.repoId)
                {
                    gameAccount.RemoveUsrFleetPos(id);
                }
            }
            else
            {
                UsrGameAccount gameAccount = Service.GameAccountService.GetUsrGameAccount();
                if (gameAccount != null && usrGameAccountId == gameAccount.repoId)
                {
                    gameAccount.AddUsrFleetPos(id);
                }
            }
        }

        public void Update()
        {
            // usedSeconds holds the seconds remaining until finishedAt, and leftSeconds below
            // holds the seconds elapsed since startedAt.
            float usedSeconds = (float) Service.TimeService.TimeRemain(finishedAt).TotalSeconds;
            if (usedSeconds > 0 && to.IsValid())
            {
                float leftSeconds = (float) Service.TimeService.TimeElapsed(startedAt).TotalSeconds;
                // Each end is weighted by the other end's time, giving a linear move from fromPhy
                // to toPhy. For a move started 10 seconds ago with 30 remaining, the result is
                // (from*30 + to*10) / 40, a quarter of the way along.
                currentPos = (fromPhy.v * usedSeconds + toPhy.v * leftSeconds) / (usedSeconds + leftSeconds);
                currentGridPos = Service.SubMapService.PhyPosToGridPoint(currentPos);
                timeLeftInMin = Service.TimeService.TimeRemain(finishedAt).TotalMinutes;
                timeLeft = Helpers.FormatTime(timeLeftInMin);
                // Progress is elapsed time over total time: 10 / 40 = 0.25 in the same example.
                progress = leftSeconds / (usedSeconds + leftSeconds);
            }
            else
            {
                // Once the move has arrived, or there is no destination, the fleet sits at toPhy
                // if to is valid, else at fromPhy. If neither is valid, currentPos keeps its
                // previous value, which starts at Vector3.zero.
                if (to.IsValid())
                {
                    currentPos = toPhy.v;
                }
                else if (from.IsValid())
                {
                    currentPos = fromPhy.v;
                }

                currentGridPos = Service.SubMapService.PhyPosToGridPoint(currentPos);
                timeLeft = string.Empty;
                timeLeftInMin = 0;
                progress = 1;
            }
        }

        public string Name()
        {
            return Service.GameAccountService.PlayerName(name, allianceTag);
        }
        
        public bool IsMoving()
        {
            // Only the exact point (-1, -1) counts as not moving. Any other point returns true,
            // whatever IsValid says about it.
            if (to.x == -1 && to.y == -1)
            {
                return false;
            }

            return true;
        }
        
        public bool IsLanded()
        {
            if (from.x == -1 && from.y == -1)
            {
                return false;
            }

            return true;
        }

        public bool InOperation()
        {
            // False only when both from and to are (-1, -1). Any other combination counts as in
            // operation.
            return !(from.x == -1 && from.y == -1 && to.x == -1 && to.y == -1);
        }
    } 
}
