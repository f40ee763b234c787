/*
 * Backs one friend row. It holds the player's display strings, an icon view model and a ButtonType
 * that picks which friend action the row offers, and it turns a button press into a FriendService
 * call. Accept calls the service at once. Invite, Cancel and Delete first open a confirmation
 * dialog whose OK action makes the call. Each call reports to DefaultCallback, which on success
 * raises onCommandSuccessd and, except for Delete, sends an UpdateFriendRequest chat command to
 * the player; on failure it shows the service status in an error dialog.
 */
using UnityEngine;
using System;
using Service;
using View;
using Model.Multiplayer;
using Model;

namespace ViewModel
{
    [ViewModel(typeof(FriendPlayerInfoView))]
    public class FriendPlayerInfoVM : BaseVM
    {
        //icon
        private PlayerIconVM _iconVm;

	    /// <summary>
	    /// Raised after any successful service reply, whatever the button type; the request list
	    /// and search view models forward it as their own onRefresh.
	    /// </summary>
	    public event Action onCommandSuccessd;

	    public enum ButtonType
	    {
	    	Accept,Invite,Cancel,Delete
	    }

	    /// <summary>
	    /// Payload read from the VMBundle in the constructor, and UpdateContent copies every field.
	    /// online and time arrive as display strings the caller has already formatted, and
	    /// iconParam is wrapped in its own bundle to build iconVm.
	    /// </summary>
	    public class Parameters
	    {
            public string ugid;
            public string playerId;
            public string online;
            public string time;
            public string name;
            public string totalPower;
            public PlayerIconVM.Parameters iconParam;
            public FriendVM topVm ;
	    	public FriendPlayerInfoVM.ButtonType btnType;
	    }

		/// <summary>
		/// Without a bundle every property keeps its default and iconVm stays null, so callers that
		/// subscribe to iconVm events must pass a bundle.
		/// </summary>
		public FriendPlayerInfoVM(VMBundle parameterBundle = null) : base(parameterBundle)
		{
            if (parameterBundle != null)
            {
           		UpdateContent(parameterBundle.Read<Parameters>());
            }
		}

//--------- view model data ---------
        private string _ugid = string.Empty;
        private string _playerId = string.Empty;
        private string _online = "online";
        private string _time = "time";
        private string _name = "name";
        private string _totalPower = "totalPower";
        private FriendVM _topVm ;
        private ButtonType _btnType = ButtonType.Delete;

        /// <summary>
        /// Each setter goes through SetProperty with an expression naming the property itself; the
        /// same pattern repeats for every property below.
        /// </summary>
        public string ugid
        {
            get { return _ugid; }
            set{ SetProperty(ref _ugid, value ,() => ugid); }
        }

        public string playerId
        {
            get { return _playerId; }
            set{ SetProperty(ref _playerId, value,() => playerId); }
        }

        public string online
        {
            get { return _online; }
            set{ SetProperty(ref _online, value ,() => online); }
        }

        public string time
        {
            get { return _time; }
            set{ SetProperty(ref _time, value ,() => time); }
        }

        public string name
        {
            get { return _name; }
            set{ SetProperty(ref _name, value, () => name); }
        }

        public string totalPower
        {
            get { return _totalPower; }
            set{ SetProperty(ref _totalPower, value ,() => totalPower); }
        }

        public PlayerIconVM iconVm
        {
            get { return _iconVm; }
            set{ SetProperty(ref _iconVm, value ,() => iconVm); }
        }

        public FriendVM topVm
        {
            get { return _topVm; }
            set{ SetProperty(ref _topVm, value ,() => topVm); }
        }

	    public ButtonType btnType
        {
            get { return _btnType; }
            set{ SetProperty(ref _btnType, value ,() => btnType); }
        }

//--------- command ---------

        private void DefaultCallback(bool pStatus)
        {
        	Debug.LogWarning("DefaultCallback");
        	if(pStatus)
        	{
			    // The branch follows btnType as it stands when the reply arrives, not when the
			    // button was pressed.
			    switch(btnType)
			    {
			        case ButtonType.Accept:
			        {
			        	if(onCommandSuccessd != null)
			        	{
			            	onCommandSuccessd();
			            }
                        // Accept, Invite and Cancel each notify the other player with the same
                        // UpdateFriendRequest command, addressed by playerId rather than ugid; the
                        // Delete branch sends none.
                        ChatVM.SendCommandByIrc(string.Empty,playerId,"UpdateFriendRequest");
				    break;
			        }
			        case ButtonType.Invite:
			        {
			        	if(onCommandSuccessd != null)
			        	{
			            	onCommandSuccessd();
			            }

                        ChatVM.SendCommandByIrc(string.Empty,playerId,"UpdateFriendRequest");
			        break;
			        }
			        case ButtonType.Cancel:
			        {
			        	if(onCommandSuccessd != null)
			        	{
			            	onCommandSuccessd();
			            }

                        ChatVM.SendCommandByIrc(string.Empty,playerId,"UpdateFriendRequest");
			        break;
			        }
			        case ButtonType.Delete:
			        {
			        	if(onCommandSuccessd != null)
			        	{
			            	onCommandSuccessd();
			            }
			        break;
			        }
			    }
			}
			else
			{
                // A failed reply shows FriendService's current status text as the body of the
                // error dialog.
                MessageVM.CreateMessage(
                	"Error",
                	FriendService.instance.status,
                    "OK",
                    null,
                    true,
                    string.Empty
                );
			}
        }

        public void Accept()
        {
            Debug.Log("Accept Clicked");
            // No confirmation step here: the link id for this ugid is looked up and the request is
            // accepted straight away.
            string linkId = FriendService.GetFriendLinkId(ugid);
            FriendService.Accept(ugid, linkId, DefaultCallback);
        }

        public void Invite()
        {
            Debug.Log("Invite Clicked");
            // InviteConfirm is passed as the OK action, and the request itself is sent from there.
            MessageVM.CreateMessage(
            	"Notice",
                "Invite friend?",
                "OK", InviteConfirm,
                true,
                "Cancel"
            );
        }

        private void InviteConfirm()
        {
        	// Unlike accept, cancel and delete, an invite needs only the ugid and looks up no link
        	// id.
        	FriendService.AddRequest(ugid,DefaultCallback);
        }

        public void Cancel()
        {
            Debug.Log("Cancel Clicked");
            MessageVM.CreateMessage(
            	"Notice",
                "Cancel friend request?",
                "OK", CancelConfirm,
                true,
                "Cancel"
            );
        }

        private void CancelConfirm()
        {
            string linkId = FriendService.GetFriendLinkId(ugid);
            // Cancelling goes through FriendService.Reject, with the same ugid and link id pair
            // that Accept uses.
            FriendService.Reject(ugid, linkId, DefaultCallback);
        }

        public void Delete()
        {
            Debug.Log("Delete Clicked");
            MessageVM.CreateMessage(
            	"Notice",
                "Delete friend?",
                "OK", DeleteConfirm,
                true,
                "Cancel"
            );
        }

        private void DeleteConfirm()
        {
            string linkId = FriendService.GetFriendLinkId(ugid);
            // Delete uses the same ugid and link id pair and reports to the same DefaultCallback.
            FriendService.Delete(ugid, linkId, DefaultCallback);
        }

        public void UpdateContent(Parameters parameters)
        {
        	// btnType and topVm are assigned before the text fields.
        	btnType = parameters.btnType;
        	topVm= parameters.topVm;

        	ugid = parameters.ugid;
            playerId= parameters.playerId ;
            time = parameters.time;
            online = parameters.online;
            name = parameters.name;
            totalPower = parameters.totalPower;

            //update
            VMBundle iconBundle = new VMBundle();
            iconBundle.Write(parameters.iconParam);
            PlayerIconVM iconVM = new PlayerIconVM(iconBundle);
            iconVm = iconVM;
		}


	}

}
