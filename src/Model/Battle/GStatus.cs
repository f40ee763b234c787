using Newtonsoft.Json;
using System;
using UnityEngine;

namespace Model.Battle
{
    /// <summary>
    /// Game status: Store status of the game object
    /// </summary>
    public class GStatus : GObject
    {
        /// <summary>
        /// Serialized data to be stored for each gstatus objects
        /// </summary>
        [Serializable]
        public class Data
        {
            /// <summary>
            /// Status Data ID
            /// </summary>
            public StatusEffect status;
            /// <summary>
            /// Status start time
            /// </summary>
            public float startTime;
            /// <summary>
            /// Status remaining round
            /// </summary>
            public int remainingRound;
            /// <summary>
            /// Status duration
            /// </summary>
            public double duration;
            /// <summary>
            /// Status potency factor based on character INT
            /// </summary>
            public double potency;
            public Data() { }

            public static string Serialize(Data _data) { return JsonConvert.SerializeObject(_data).ToString(); }

            public static Data Deserialize(string _dataString) { return JsonConvert.DeserializeObject<Data>(_dataString); }

        }

        #region NotifyProperty

        private StatusEffect _status;
        public StatusEffect status { get { return _status; } private set { SetProperty(ref _status, value); } }

        public float _startTime;
        /// <summary>
        /// Start time
        /// </summary>
        public float startTime { get { return _startTime; } private set { SetProperty(ref _startTime, value); } }

        public int _remainingRound;
        /// <summary>
        /// Remaining effective iterations
        /// </summary>
        public int remainingRound { get { return _remainingRound; } private set { SetProperty(ref _remainingRound, value); } }

        public double _potency;
        /// <summary>
        /// Potency
        /// </summary>
        public double potency { get { return _potency; } private set { SetProperty(ref _potency, value); } }

        public double _duration;
        /// <summary>
        /// Duration of status (0 -> infin)
        /// </summary>
        public double duration { get { return _duration; } private set { SetProperty(ref _duration, value); } }

        /// <summary>
        /// Checks whether this entry is valid or not
        /// </summary>
        public bool IsValid { get { return (remainingRound > 0 || _isInfin || Time.time - startTime < _duration); } }

        /// <summary>
        /// Is this status beneficial or not
        /// </summary>
        public bool isBeneficial { get { return (status & StatusEffect.Beneficial) > 0; } }

        /// <summary>
        /// An infinite entry stays valid whatever its rounds or elapsed time.
        /// </summary>
        public bool _isInfin;
        /// <summary>
        /// Is this infinite status
        /// </summary>
        public bool isInfin { get { return _isInfin; } private set { SetProperty(ref _isInfin, value); } }

        #endregion NotifyProperty

        #region Constructors

        /// <summary>
        /// Construct with status during battle
        /// </summary>
        public GStatus(StatusEffect status, int round, double duration, double skillPower = 1d)
        {
            // status is set before RenewStatus, which then sets the timing, potency and the
            // infinite flag.
            this.status = status;
            RenewStatus(round, duration, skillPower);
        }

        #endregion Constructors

        #region Methods
        public void ConsumeRound()
        {
            // Calling this with 0 rounds left throws an OverflowException.
            remainingRound--;
            if (remainingRound < 0)
            {
                throw new OverflowException("Remaining round can't be consumed when at 0");
            }
        }


        /// <summary>
        /// Renew status self during battle
        /// </summary>
        public void RenewStatus(int round, double duration, double skillPower = 1d)
        {
            startTime = Time.time;
            remainingRound = round;
            potency = skillPower;
            this.duration = duration;

            // Round 0 with duration 0 marks the status infinite. Example: round 0 and duration 0
            // gives isInfin; round 0 and duration 3 stays valid for 3 seconds after startTime.
            if (duration == 0 && remainingRound == 0)
            {
                isInfin = true;
            }
        }

        /// <summary>
        /// Get data for storing
        /// </summary>
        public Data GetData()
        {
            // startTime is stored as a Time.time reading and is only meaningful against the same
            // clock.
            return new Data()
            {
                status = status,
                startTime = startTime,
                remainingRound = remainingRound,
                potency = potency,
                duration = duration
            };
        }

        /// <summary>
        /// Set data
        /// </summary>
        public void SetData(Data _data)
        {
            status = _data.status;
            startTime = _data.startTime;
            remainingRound = _data.remainingRound;
            potency = _data.potency;
            duration = _data.duration;
            isInfin = duration == 0 && remainingRound == 0;
        }

        /// <summary>
        /// Simple reset of start time
        /// </summary>
        public void ResetStartTime()
        {
            // Ties timed validity to the current Time.time and keeps rounds, potency and duration.
            startTime = Time.time;
        }

        #endregion Methods
    }
}
