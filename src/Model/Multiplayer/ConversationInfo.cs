/*
 * Serializable UsrDoc holding an int messageLenght, a lastMessage string, and one player's id,
 * name, icon, class icon, level and activeAt time. Unlike Conversation, it has a single player
 * block and no message arrays. Every setter goes through SetDelayedProperty, with ZeroFormatter
 * slots 5 to 12 in field order. UpdateRepository adds it to its own repository.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Service;
using ZeroFormatter;

namespace Model.Multiplayer{
	[ZeroFormattable]
	public class ConversationInfo: UsrDoc {
		/*---- field with unobscured value ------*/
		int _messageLenght;
		string _lastMessage;
		string _playerId;
		string _playerName;
		string _playerIcon;
		string _playerClassIcon;
		int _playerLevel;
		/// <summary>
		/// Reads as DateTime.MinValue until a value is assigned.
		/// </summary>
		DateTime _playerActiveAt;
		/*-------------------------------------------*/

		public ConversationInfo () {

		}

		/*---- field with unobscured value interfaces ------*/
        [Index(5)]
        public virtual int  messageLenght{
            // messageLenght is stored as given; nothing here counts messages to compute it.
            get{ return _messageLenght; }
            set{ this.SetDelayedProperty(ref _messageLenght, value, "messageLenght"); }
        }
        [Index(6)]
        public virtual string  lastMessage{
            get{ return _lastMessage; }
            set{ this.SetDelayedProperty(ref _lastMessage, value, "lastMessage"); }
        }
        [Index(7)]
        public virtual string  playerId{
            get{ return _playerId; }
            set{ this.SetDelayedProperty(ref _playerId, value, "playerId"); }
        }
        [Index(8)]
        public virtual string  playerName{
            get{ return _playerName; }
            set{ this.SetDelayedProperty(ref _playerName, value, "playerName"); }
        }
        [Index(9)]
        public virtual string  playerIcon{
            get{ return _playerIcon; }
            set{ this.SetDelayedProperty(ref _playerIcon, value, "playerIcon"); }
        }
        [Index(10)]
        public virtual string  playerClassIcon{
            get{ return _playerClassIcon; }
            set{ this.SetDelayedProperty(ref _playerClassIcon, value, "playerClassIcon"); }
        }
        [Index(11)]
        public virtual int  playerLevel{
            get{ return _playerLevel; }
            set{ this.SetDelayedProperty(ref _playerLevel, value, "playerLevel"); }
        }
        /// <summary>
        /// Slot 12 is the last one; renumbering any of slots 5 to 12 changes how stored data maps
        /// back onto these properties.
        /// </summary>
        [Index(12)]
        public virtual DateTime  playerActiveAt{
            get{ return _playerActiveAt; }
            set{ this.SetDelayedProperty(ref _playerActiveAt, value, "playerActiveAt"); }
        }
		/*-------------------------------------------*/

		/// <summary>
		/// Add Memento objects in repository if not exists. 
		/// If exists, it will not update repository objects by values in the memento. 
		/// When values are changed, you can use UpdateRpository().
		/// </summary>
		public override void UpdateRepository(){
			// Adds only this summary; no Conversation document is created or updated from it.
			RepositoryDao<ConversationInfo>.AddIfNotExist(this);
		}

		private void _unusedMethod(){
			Dictionary<string, ConversationInfo> usrDocDict = new Dictionary<string, ConversationInfo>();
		}
    }//end of ConversationInfo
}//end of namespace
