/*
 * Stores a stage record for one game account as a ZeroFormatter document, with fields at indexes 0
 * to 3: account id, fleet type, stage id and an integer power. Every setter goes through
 * SetDelayedProperty. Unlike the other documents shown with it, it declares no UpdateRepository
 * override.
 */
using ZeroFormatter;

namespace Model.Atlas
{
    [ZeroFormattableAttribute]
    public class UsrStageInfo : Document
    {
        private string _usrGameAccountId;
        [IndexAttribute(0)] public virtual string usrGameAccountId { get { return _usrGameAccountId; }set { this.SetDelayedProperty<string>(ref _usrGameAccountId, value, "usrGameAccountId"); } }

        private FleetType _fleetType;
        [IndexAttribute(1)] public virtual FleetType fleetType { get { return _fleetType; }set { this.SetDelayedProperty<FleetType>(ref _fleetType, value, "fleetType"); } }

        private string _usrStageId;
        [IndexAttribute(2)] public virtual string usrStageId { get { return _usrStageId; }set { this.SetDelayedProperty<string>(ref _usrStageId, value, "usrStageId"); } }

        private int _power;
        [IndexAttribute(3)] public virtual int power { get { return _power; }set { this.SetDelayedProperty<int>(ref _power, value, "power"); } }
    }
}
