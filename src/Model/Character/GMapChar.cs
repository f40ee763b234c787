/*
 * Holds one character's state on the battle map, built from a UsrShip: hit points, shield, team,
 * lifecycle state, current target and network id. The constructor derives max hp from the
 * character's stats, starts with full hp and no shield, and places the character on the Neutral
 * team until SetTeam is called. Every property write goes through SetProperty from GObject.
 * GetData and SetData copy maxHp, currentHp and photonId to and from the nested Data class, which
 * round-trips through JSON for transfer between peers.
 */
using System;
using UnityEngine;
using Model.Battle;
using Newtonsoft.Json;
using Model.Item;

namespace Model.Character
{
    /// <summary>
    /// Gwchar battle point. - Handle character data in GWorld
    /// </summary>
    public class GMapChar : GObject
    {
        private const bool  idleMode    = false;

        private Character           _character;
        
        private Team                _team;
        
        private Model.Battle.GMap    _gMap;
        
        private CharState           _state;
        
        private CharacterClass      _classType  = CharacterClass.Ranger;
        
        private bool                _isMainPlayer;
        
        private GMapChar            _target;

        private int                 _currentHp;
        
        private int                 _shieldHp; 
        
        private int                 _maxHp;

        private string              _speech   = null;

        private int                 _photonId;

        private UsrShip            _usrHero;

        private string              _cfgStageId; // 共鳴時の前ステージのID

        /// <summary>
        /// The parameters _photonId and _isMainPlayer share the backing fields' names and hide them
        /// here. Each assignment below therefore passes the argument through the property setter.
        /// </summary>
        public GMapChar(UsrShip hero, Model.Battle.GMap gWorld, int _photonId, bool _isMainPlayer, string _cfgStage)
        {
            usrHero         = hero;
            character       = hero.character;
            // The team is fixed to Neutral at construction. A caller has to use SetTeam before
            // team-dependent logic sees a real side.
            team            = Team.Neutral;
            
            // The multiplier adds to 1, and the cast truncates toward zero. For example, hp 1000
            // with hpMult 0.25 gives 1000 × 1.25 = 1250, and hpMult 0.333 gives 1333.
            maxHp = (int)(character.stat.hp * (1.0 + character.stat.hpMult));
            currentHp = maxHp;
            // Shield hp is not part of maxHp. It starts empty and is only changed through the
            // shieldHp setter.
            shieldHp = 0;

            photonId        = _photonId;
            gMap            = gWorld;
            isMainPlayer    = _isMainPlayer;
            cfgStageId      = _cfgStage;
        }

        ~GMapChar()
        {
        }
        
        public Character character
        {
            get { return _character; }
            private set { SetProperty(ref _character, value); }
        }
        
        public Team team
        {
            get { return _team; }
            private set { SetProperty(ref _team, value); }
        }
        
        public Model.Battle.GMap gMap
        {
            get { return _gMap; }
            set { SetProperty(ref _gMap, value); }
        }
        
        public CharacterClass classType
        {
            get { return _classType; }
            set { SetProperty(ref _classType, value); }
        }

        public CharState state
        {
            get { return _state; }
            private set { SetProperty(ref _state, value); }
        }
        
        public bool isMainPlayer
        {
            get { return _isMainPlayer; }
            private set { SetProperty(ref _isMainPlayer, value); }
        }

		public GMapChar target
        {
            get { return _target; }
            private set { SetProperty(ref _target, value); }
        }

        public bool isActive
        {
            // All three conditions must hold. A character whose hp has reached 0 counts as
            // inactive even before its state is set to Dead.
            get { return (state != CharState.Dead && state != CharState.Leaving && currentHp > 0); }
        }
        
        public bool isNpc
        {
            // Whether the character counts as an NPC is decided by a static check on GMap, not by
            // a field stored here.
            get { return Model.Battle.GMap.IsNpc(this); }
        }
        
        public int currentHp
        {
            get { return _currentHp; }
            private set { SetProperty(ref _currentHp, value); }
        }
        
        public int shieldHp
        {
            get { return _shieldHp; }
            private set { SetProperty(ref _shieldHp, value); }
        } 
        
        public int maxHp
        {
            get { return _maxHp; }
            private set { SetProperty(ref _maxHp, value); }
        }

        public string speech
        {
            get { return _speech; }
            set { SetProperty(ref _speech, value); }
        }

        public int photonId
        {
            get { return _photonId; }
            private set { SetProperty(ref _photonId, value); }
        }

        public UsrShip usrHero
        {
            get  { return _usrHero; }
            set  { SetProperty(ref _usrHero, value); }
        }

        public string cfgStageId
        {
            get { return _cfgStageId; }
            set { SetProperty(ref _cfgStageId, value); }
        }

        public void ChangeCharacter(Character p_character)
        {
            character = p_character;
        }

        /// <summary>
        /// Calling SetTarget with no argument clears the target, because the parameter defaults to
        /// null.
        /// </summary>
        public void SetTarget(GMapChar target = null)
        {
            this.target = target;
        }
        
		public void SendingCommand()
        {
            // Within this class, the state changes only through SendingCommand and Leaving. Both
            // affect isActive, and Leaving makes the character inactive.
            state = CharState.SendingCommand;
        }

		public void Update(float deltaTime)
		{
		}

        public Data GetData()
        {
            // This builds a fresh snapshot on every call, so later changes to this character do
            // not alter a Data object already returned.
            return new Data() { maxHp = maxHp, currentHp = currentHp, photonId = photonId };
        }

        public void SetData(Data _status)
        {
            // This overwrites the values directly without recomputing from stats. As a result,
            // maxHp can differ from the stat-derived value set by the constructor or SetMaxHp.
            maxHp = _status.maxHp;
            currentHp = _status.currentHp;
            photonId = _status.photonId;
        }

        public void Leaving()
        {
            state = CharState.Leaving;
        }

        protected void SetMaxHp()
        {
            // Resets max hp to the base stat with the multiplier used in the constructor, and
            // refills current hp.
            maxHp     = (int)(character.stat.hp * (1.0 + character.stat.hpMult));
            currentHp = maxHp;
        }
        
        public void ActivateAI()
        {
        }

        public void SetTeam(Team t)
        {
            team = t;
        }

        /// <summary>
        /// Data is the wire form of a character's status. Serialize and Deserialize are inverse
        /// JSON conversions of its public fields.
        /// </summary>
        [System.Serializable]
        public class Data
        {
            public int maxHp;
            public int currentHp;
            public int photonId;
            public Team team;
            public static string Serialize(Data _data)
            {
                // Newtonsoft writes all four public fields, including team, as JSON properties
                // named after the fields.
                return JsonConvert.SerializeObject(_data);
            }
            public static Data Deserialize(string _dataString)
            {
                // Fields are filled by matching JSON property names. Any property missing from the
                // input leaves that field at its default value.
                return JsonConvert.DeserializeObject<Data>(_dataString);
            }
        }
    }
}
