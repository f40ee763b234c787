using System;
using System.Collections.Generic;
using Service;
using ZeroFormatter;

namespace Model.Multiplayer{
	/// <summary>
	/// initiatorId and targetId keep who sent the link, so the same pair can form two separate
	/// links, one for each direction. Indexes 5 to 7 are the wire layout.
	/// </summary>
	[ZeroFormattable]
	public class UserFriendLink : UsrDoc {

		/*---- field with unobscured value ------*/
		private string _initiatorId;
		private string _targetId;
		/// <summary>
		/// An enum is serialized as its numeric value, so the FriendStatus members must keep their
		/// numbers.
		/// </summary>
		private FriendStatus _friendStatus;
		/*-------------------------------------------*/

		public UserFriendLink () {

		}

		/*---- field with unobscured value interfaces ------*/
        [Index(5)]
        public virtual string  initiatorId {
            get{ return _initiatorId; }
            set{ this.SetDelayedProperty(ref _initiatorId, value, "initiatorId"); }
        }
        [Index(6)]
        public virtual string  targetId {
            get{ return _targetId; }
            set{ this.SetDelayedProperty(ref _targetId, value, "targetId"); }
        }
        [Index(7)]
        public virtual FriendStatus  friendStatus {
            get{ return _friendStatus; }
            set{ this.SetDelayedProperty(ref _friendStatus, value, "friendStatus"); }
        }
		/*-------------------------------------------*/

		/// <summary>
		/// Add Memento objects in repository if not exists. 
		/// If exists, it will not update repository objects by values in the memento. 
		/// When values are changed, you can use UpdateRpository().
		/// </summary>
		public override void UpdateRepository(){
			// This adds the link only when it is missing. A status change on an existing link is
			// not stored by this call.
			RepositoryDao<UserFriendLink>.AddIfNotExist(this);
		}

		private void _unusedMethod(){
			Dictionary<string, UserFriendLink> usrDocDict = new Dictionary<string, UserFriendLink>();
		}
    }//end of UserFriendLink
}//end of namespace
