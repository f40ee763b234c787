/*
 * Projects one fleet's UsrFleetPos onto the bindable position, heading, route arrow and status
 * flags its map marker needs. UpdateContent stores the record, binds each relevant field to the
 * update method for that aspect, then runs every update once so the marker starts correct.
 * UpdatePos and UpdateShield are public so they can also be refreshed on a schedule. UpdatePos
 * advances the record first and derives heading, arrow and battle state from the result. Every
 * value is recomputed from the record, so after UpdateContent the updates can run in any order.
 */
using Model;
using Model.Game;
using Model.SubMap;
using UnityEngine;
using View;

namespace ViewModel
{
    /// <summary>
    /// One fleet on the sector map. Its position, heading and route arrow come from the
    /// UsrFleetPos; the view polls UpdatePos and UpdateShield once a second.
    /// </summary>
    [ViewModel(typeof(SubmapPlayerView))]
    public class SubmapPlayerVM : BaseVM
    {
        /// <summary>
        /// usrFleetPos must not be null: UpdateContent reads it at once.
        /// </summary>
        public class Parameters
        {
            public UsrFleetPos usrFleetPos;
        }

        public SubmapPlayerVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public UsrFleetPos usrFleetPos
        {
            get { return _usrFleetPos; }
            private set { SetProperty(ref _usrFleetPos, value, () => usrFleetPos); }
        }

        public Vector3 currentPos
        {
            get { return _currentPos; }
            private set { SetProperty(ref _currentPos, value, () => currentPos); }
        }

        public Vector3 currentForward
        {
            get { return _currentForward; }
            private set { SetProperty(ref _currentForward, value, () => currentForward); }
        }

        public Vector3 arrowTo
        {
            get { return _arrowTo; }
            private set { SetProperty(ref _arrowTo, value, () => arrowTo); }
        }

        public Vector3 arrowFrom
        {
            get { return _arrowFrom; }
            private set { SetProperty(ref _arrowFrom, value, () => arrowFrom); }
        }

        /// <summary>
        /// Raised whenever either end of the route arrow moves.
        /// </summary>
        public bool arrowPos
        {
            get { return _arrowPos; }
        }

        public bool isAlly
        {
            get { return _isAlly; }
            private set { SetProperty(ref _isAlly, value, () => isAlly); }
        }

        public bool inBattle
        {
            get { return _inBattle; }
            private set { SetProperty(ref _inBattle, value, () => inBattle); }
        }

        public bool shieldOn
        {
            get { return _shieldOn; }
            private set { SetProperty(ref _shieldOn, value, () => shieldOn); }
        }

        public bool moving
        {
            get { return _moving; }
            private set { SetProperty(ref _moving, value, () => moving); }
        }

        public bool visible
        {
            get { return _visible; }
            private set { SetProperty(ref _visible, value, () => visible); }
        }

        public bool onFire
        {
            get { return _onFire; }
            private set { SetProperty(ref _onFire, value, () => onFire); }
        }

        public string name
        {
            get { return _name; }
            private set { SetProperty(ref _name, value, () => name); }
        }

        public bool isMainPlayer
        {
            get { return _isMainPlayer; }
            private set { SetProperty(ref _isMainPlayer, value, () => isMainPlayer); }
        }

        /// <summary>
        /// The record travels in a bundle to CreateViewModel; SubmapVM creates one of these per
        /// fleet.
        /// </summary>
        public static SubmapPlayerVM Create(UsrFleetPos kUsrFleetPos)
        {
            var bundle = new VMBundle();
            bundle.Write(new Parameters { usrFleetPos = kUsrFleetPos });
            return CreateViewModel<SubmapPlayerVM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            usrFleetPos = parameters.usrFleetPos;
            // Compared with the logged-in account, so UpdateAlly never marks the player's own
            // fleets as allies.
            isMainPlayer = usrFleetPos.usrGameAccountId == Service.GameAccountService.GetUsrGameAccountId();
            name = usrFleetPos.Name();

            // Both route ends call UpdatePos, so a new order recomputes position, heading, arrow
            // and battle state.
            Bind(usrFleetPos, f => f.to, UpdatePos);
            Bind(usrFleetPos, f => f.from, UpdatePos);
            Bind(usrFleetPos, f => f.allianceId, UpdateAlly);
            Bind(usrFleetPos, f => f.name, UpdateName);
            Bind(usrFleetPos, f => f.status, UpdateStatus);
            Bind(usrFleetPos, f => f.shieldEndAt, UpdateShield);

            // UpdateAlly needs isMainPlayer, set above; UpdatePos runs last and also sets
            // inBattle.
            UpdateAlly();
            UpdateStatus();
            UpdateShield();
            UpdatePos();
        }

        /// <summary>
        /// Moves the fleet along its route. A moving fleet faces its destination; an idle one
        /// keeps the forward vector the server gave it.
        /// </summary>
        public void UpdatePos()
        {
            // Lets the record refresh its current position before currentPos is read.
            usrFleetPos.Update();
            currentPos = usrFleetPos.currentPos;
            // Moving needs both the record's own flag and a finishedAt still in the future, so
            // once the arrival time passes the fleet is treated as idle.
            moving = usrFleetPos.IsMoving() && Service.TimeService.TimeRemain(usrFleetPos.finishedAt).TotalSeconds > 0;
            visible = usrFleetPos.InOperation();

            if (moving)
            {
                var dir = usrFleetPos.toPhy.v - currentPos;
                // At the destination dir is zero and would normalize to a zero heading, so the old
                // heading is kept.
                if (dir != Vector3.zero)
                {
                    // Example: standing at (0,0,0) and heading for (3,4,0) gives a forward of
                    // (0.6,0.8,0).
                    currentForward = dir.normalized;
                }
                arrowFrom = currentPos;
                arrowTo = usrFleetPos.toPhy.v;
            }
            else
            {
                // A missing or zero forward keeps the last heading, which starts as Vector3.up.
                if (usrFleetPos.forward != null && usrFleetPos.forward.v != Vector3.zero)
                {
                    currentForward = usrFleetPos.forward.v;
                }
                // An idle fleet's arrow collapses to a single point at its position.
                arrowFrom = currentPos;
                arrowTo = currentPos;
            }
            // Sent on every call, after both arrow ends are set, so listeners get one signal for
            // the pair.
            OnPropertyChanged(() => arrowPos);
            // Battle state depends on moving, so it must follow the moving update above.
            UpdateBattle();
        }

        public void UpdateShield()
        {
            // On while shieldEndAt is still ahead; the binding on shieldEndAt also reruns this
            // when the end time changes.
            shieldOn = Service.TimeService.TimeRemain(usrFleetPos.shieldEndAt).TotalSeconds > 0;
        }

        /// <summary>
        /// A fleet is in battle while it sits at its target entity and that entity's battle has not
        /// ended yet.
        /// </summary>
        void UpdateBattle()
        {
            // Stays false for a moving fleet, one with no target, or a target id missing from the
            // repository.
            var engaged = false;
            if (!moving && !string.IsNullOrEmpty(usrFleetPos.targetEntityId))
            {
                var usrEntity = RepositoryDao<UsrEntity>.Get(usrFleetPos.targetEntityId);
                engaged = usrEntity != null && usrEntity.battleStarted
                          && Service.TimeService.TimeRemain(usrEntity.battleEndedAt).TotalSeconds > 0;
            }
            inBattle = engaged;
        }

        void UpdateAlly()
        {
            var acc = Service.GameAccountService.GetUsrGameAccount();
            // Requires the player to be in an alliance, so two fleets that both have no alliance
            // do not count as allies.
            isAlly = !isMainPlayer && acc != null && !string.IsNullOrEmpty(acc.allianceId)
                     && usrFleetPos.allianceId == acc.allianceId;
        }

        void UpdateName()
        {
            name = usrFleetPos.Name();
        }

        void UpdateStatus()
        {
            // status is a string, compared with the enum member's name.
            onFire = usrFleetPos.status == ShipStatus.OnFire.ToString();
        }

        private UsrFleetPos _usrFleetPos;
        private Vector3 _currentPos;
        /// <summary>
        /// Heading used until the fleet first gets a usable direction.
        /// </summary>
        private Vector3 _currentForward = Vector3.up;
        private Vector3 _arrowTo;
        private Vector3 _arrowFrom;
        private bool _arrowPos;
        private bool _isAlly;
        private bool _inBattle;
        private bool _shieldOn;
        private bool _moving;
        private bool _visible;
        private bool _onFire;
        private string _name = string.Empty;
        private bool _isMainPlayer;
    }
}
