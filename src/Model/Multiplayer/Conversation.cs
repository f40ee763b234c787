/*
 * Serializable UsrDoc for a two-party conversation. It holds one conversation id and a mirrored
 * block of fields per participant: id, deleted flag, name, hero icon, class icon, level and
 * activeAt time. Two string arrays, umessages and rmessages, follow. Every setter goes through
 * SetDelayedProperty, and UpdateRepository adds the instance to the Conversation repository.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Service;
using ZeroFormatter;

namespace Model.Multiplayer{
	[ZeroFormattable]
	public class Conversation: UsrDoc {
		/*---- field with unobscured value ------*/
		private string _conversationId;
		private string _player1_id;
		/// <summary>
		/// Each side has its own deleted flag, so one participant can be marked without touching
		/// the other's fields.
		/// </summary>
		private bool _player1_deleted;
		private string _player1_name;
		private string _player1_heroIcon;
		private string _player1_classIcon;
		private int _player1_level;
		/// <summary>
		/// DateTime fields read as DateTime.MinValue until assigned.
		/// </summary>
		private DateTime _player1_activeAt;
		private string _player2_id; 
		private bool _player2_deleted;
		private string _player2_name;
		private string _player2_heroIcon; 
		private string _player2_classIcon; 
		private int _player2_level; 
		private DateTime _player2_activeAt;
		/// <summary>
		/// umessages and rmessages are separate arrays, and nothing in this class keeps their
		/// lengths or order in step.
		/// </summary>
		private string[] _umessages;
		private string[] _rmessages;
		/*-------------------------------------------*/

		public Conversation () {

		}

		/*---- field with unobscured value interfaces ------*/
		[Index(5)]
		public virtual string  conversationId{
			get{ return _conversationId; }
			set{ this.SetDelayedProperty(ref _conversationId, value, "conversationId"); }
		}
		/// <summary>
		/// Player1 takes slots 6 to 12 and player2 slots 13 to 19 in the same field order, so each
		/// player2 slot is its player1 slot plus 7: player1_level is 11 and player2_level is 18.
		/// </summary>
		[Index(6)]
		public virtual string  player1_id{
			get{ return _player1_id; }
			set{ this.SetDelayedProperty(ref _player1_id, value, "player1_id"); }
		}
		[Index(7)]
		public virtual bool  player1_deleted{
			get{ return _player1_deleted; }
			set{ this.SetDelayedProperty(ref _player1_deleted, value, "player1_deleted"); }
		}
		[Index(8)]
        public virtual string  player1_name {
            get{ return _player1_name; }
            set{ this.SetDelayedProperty(ref _player1_name, value, "player1_name"); }
        }
        [Index(9)]
        public virtual string  player1_heroIcon {
            get{ return _player1_heroIcon; }
            set{ this.SetDelayedProperty(ref _player1_heroIcon, value, "player1_heroIcon"); }
        }
        [Index(10)]
        public virtual string  player1_classIcon {
            get{ return _player1_classIcon; }
            set{ this.SetDelayedProperty(ref _player1_classIcon, value, "player1_classIcon"); }
        }
        [Index(11)]
        public virtual int  player1_level {
            get{ return _player1_level; }
            set{ this.SetDelayedProperty(ref _player1_level, value, "player1_level"); }
        }
        [Index(12)]
		public virtual DateTime  player1_activeAt{
			get{ return _player1_activeAt; }
			set{ this.SetDelayedProperty(ref _player1_activeAt, value, "player1_activeAt"); }
		}
        /// <summary>
        /// Start of the player2 block, which mirrors player1 field for field.
        /// </summary>
        [Index(13)]
        public virtual string  player2_id {
            get{ return _player2_id; }
            set{ this.SetDelayedProperty(ref _player2_id, value, "player2_id"); }
        }
		[Index(14)]
        public virtual bool  player2_deleted {
            get{ return _player2_deleted; }
            set{ this.SetDelayedProperty(ref _player2_deleted, value, "player2_deleted"); }
        }
        [Index(15)]
        public virtual string  player2_name {
            get{ return _player2_name; }
            set{ this.SetDelayedProperty(ref _player2_name, value, "player2_name"); }
        }
        [Index(16)]
        public virtual string  player2_heroIcon {
            get{ return _player2_heroIcon; }
            set{ this.SetDelayedProperty(ref _player2_heroIcon, value, "player2_heroIcon"); }
        }
        [Index(17)]
        public virtual string  player2_classIcon {
            get{ return _player2_classIcon; }
            set{ this.SetDelayedProperty(ref _player2_classIcon, value, "player2_classIcon"); }
        }
        [Index(18)]
        public virtual int  player2_level {
            get{ return _player2_level; }
            set{ this.SetDelayedProperty(ref _player2_level, value, "player2_level"); }
        }
        [Index(19)]
        public virtual DateTime  player2_activeAt{
            get{ return _player2_activeAt; }
            set{ this.SetDelayedProperty(ref _player2_activeAt, value, "player2_activeAt"); }
        }
        [Index(20)]
        public virtual string[]  umessages{
            // The getter returns the stored array, so changing an element alters the messages
            // without a SetDelayedProperty call; only assigning a new array goes through the
            // setter.
            get{ return _umessages; }
            set{ this.SetDelayedProperty(ref _umessages, value, "umessages"); }
        }
        /// <summary>
        /// rmessages at slot 21 is the last slot in this class.
        /// </summary>
        [Index(21)]
        public virtual string[]  rmessages{
            get{ return _rmessages; }
            set{ this.SetDelayedProperty(ref _rmessages, value, "rmessages"); }
        }
		/*-------------------------------------------*/

		/// <summary>
		/// Add Memento objects in repository if not exists. 
		/// If exists, it will not update repository objects by values in the memento. 
		/// When values are changed, you can use UpdateRpository().
		/// </summary>
		public override void UpdateRepository(){
			// Registers only this document; the message arrays are stored inside it.
			RepositoryDao<Conversation>.AddIfNotExist(this);
		}

		private void _unusedMethod(){
			Dictionary<string, Conversation> usrDocDict = new Dictionary<string, Conversation>();
		}
	}//end of Conversation
}//end of namespace
