/*
 * Stores a timed move from one map point to another, with matching physical vectors, a position
 * type, a cell id and a forward vector, serialized with ZeroFormatter. GetCurrentPos interpolates
 * the physical position by the time service's clock. CanBeSeen tests whether the path or the
 * resting point lies within a given distance of a focus position.
 */
namespace Model.SubMap
{
	using Model;
	using System;
	using Gamelogic.Grids2;
	using UnityEngine;
	using ZeroFormatter;

	[ZeroFormattable]
	public partial class UsrPos : UsrDoc
	{
		string _serverId;
		string _planetId;
		MapPoint2MF _from;
		MapPoint2MF _to;
		Vector3MF _fromPhy;
		Vector3MF _toPhy;
		PosType _posType;
		DateTime _startedAt;
		DateTime _finishedAt;
		string _cellId;
		Vector3MF _forward;
	
		[Index(5)]virtual public string serverId{ get{return _serverId;} set{SetDelayedProperty(ref _serverId, value, "serverId");}}
		[Index(6)]virtual public string planetId{ get{return _planetId;} set{SetDelayedProperty(ref _planetId, value, "planetId");}}
		[Index(7)]virtual public MapPoint2MF from{ get{return _from;} set{SetDelayedProperty(ref _from, value, "from");}}
		[Index(8)]virtual public MapPoint2MF to{ get{return _to;} set{SetDelayedProperty(ref _to, value, "to");}}
		[Index(9)]virtual public Vector3MF fromPhy{ get{return _fromPhy;} set{SetDelayedProperty(ref _fromPhy, value, "fromPhy");}}
		[Index(10)]virtual public Vector3MF toPhy{ get{return _toPhy;} set{SetDelayedProperty(ref _toPhy, value, "toPhy");}}
		[Index(11)]virtual public PosType posType{ get{return _posType;} set{SetDelayedProperty(ref _posType, value, "posType");}}
		[Index(12)]virtual public DateTime startedAt{ get{return _startedAt;} set{SetDelayedProperty(ref _startedAt, value, "startedAt");}}
		[Index(13)]virtual public DateTime finishedAt{ get{return _finishedAt;} set{SetDelayedProperty(ref _finishedAt, value, "finishedAt");}}
		[Index(14)]virtual public string cellId{ get{return _cellId;} set{SetDelayedProperty(ref _cellId, value, "cellId");}}
		[Index(15)]virtual public Vector3MF forward{ get{return _forward;} set{SetDelayedProperty(ref _forward, value, "forward");}}

		override public void UpdateRepository(){Model.RepositoryDao<Model.SubMap.UsrPos>.AddIfNotExist(this);}
	}
	
    public partial class UsrPos
    {
        public Vector3 GetCurrentPos()
        {
            if (to.IsValid())
            {
                // usedSeconds is the time remaining until finishedAt. A move still in progress is
                // interpolated; otherwise the result is toPhy.
                float usedSeconds = (float) Service.TimeService.TimeRemain(finishedAt).TotalSeconds;
                if (usedSeconds > 0)
                {
                    float leftSeconds = (float) Service.TimeService.TimeElapsed(startedAt).TotalSeconds;
                    // fromPhy is scaled by remaining time and toPhy by elapsed time. With 30
                    // seconds remaining and 10 elapsed, the point sits a quarter of the way along.
                    return (fromPhy.v * usedSeconds + toPhy.v * leftSeconds) / (usedSeconds + leftSeconds);
                }

                return toPhy.v;
            }

            // With no valid destination the result is fromPhy, whether or not from is valid.
            return fromPhy.v;
        }

        public bool CanBeSeen(Vector3MF focusPhy, float visibleDist = 660f)
        {
            if (from.IsValid())
            {
                if (to.IsValid())
                {
                    // This is the perpendicular distance from focusPhy to the line through fromPhy
                    // and toPhy, using x and y only. It computes |(y2-y1)x0 - (x2-x1)y0 + x2y1 -
                    // y2x1| and divides it by the distance between the two ends.
                    float dist = Mathf.Abs((toPhy.y - fromPhy.y) * focusPhy.x - (toPhy.x - fromPhy.x) * focusPhy.y +
                                           toPhy.x * fromPhy.y - toPhy.y * fromPhy.x) / Mathf.Sqrt(
                                     Mathf.Pow(toPhy.y - fromPhy.y, 2) + Mathf.Pow(toPhy.x - fromPhy.x, 2));
                    return dist <= visibleDist;
                }

                // With no valid destination, the test uses the straight distance from fromPhy to
                // the focus.
                return fromPhy.Distance(focusPhy) <= visibleDist;
            }

            // An invalid from is never visible, whatever to holds.
            return false;
        }
    } 
}
