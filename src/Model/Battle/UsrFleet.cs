/*
 * Serializable fleet record holding a hero id, team, position, count and two stage ids; each
 * property setter passes its field, the new value and its own name to SetDelayedProperty, and
 * UpdateRepository hands this instance to the UsrFleet repository.
 */
using System;
using ZeroFormatter;


namespace Model.Battle {
[ZeroFormattable]
public class UsrFleet : UsrDoc {

    private string _usrHeroId;
    private Team _team;
    private Vector3MF _pos;
    private int _count;

    /// <summary>
    /// Both stage ids start as empty strings rather than null.
    /// </summary>
    private string _cfgStageId = string.Empty;
    private string _usrStageId = string.Empty;

    public UsrFleet() {}

    /// <summary>
    /// ZeroFormatter serializes these properties by their Index numbers, so renumbering one changes
    /// where already-stored data is read from.
    /// </summary>
    [Index(5)] public virtual string usrHeroId { get { return _usrHeroId; } set { SetDelayedProperty(ref _usrHeroId, value, "usrHeroId"); } }
    [Index(6)] public virtual Team team { get { return _team; } set { SetDelayedProperty(ref _team, value, "team"); } }
    [Index(7)] public virtual Vector3MF pos { get { return _pos; } set { SetDelayedProperty(ref _pos, value, "pos"); } }
    [Index(8)] public virtual int count { get { return _count; } set { SetDelayedProperty(ref _count, value, "count"); } }

    [Index(9)] public virtual string cfgStageId { get { return _cfgStageId; } set { SetDelayedProperty(ref _cfgStageId, value, "cfgStageId"); } }
    [Index(10)] public virtual string usrStageId { get { return _usrStageId; } set { SetDelayedProperty(ref _usrStageId, value, "usrStageId"); } }

    public override void UpdateRepository() {
        RepositoryDao<UsrFleet>.AddIfNotExist(this);
    }
}


}
