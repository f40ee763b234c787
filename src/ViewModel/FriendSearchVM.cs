/*
 * Runs a friend search. Search sends the typed input to FriendService.SearchFriend. On success,
 * DefaultCallback fetches the found user, fills the friendPlayerInfo parameters, builds a
 * FriendPlayerInfoVM for the result and sets searched to true. The result row's action and
 * icon-click events are forwarded as onRefresh and onPlayerInfoClicked. friendPlayerInfo comes
 * from the constructor bundle and must be present before a search reply succeeds.
 */
using UnityEngine;
using System;
using Service;
using View;
using Model.Multiplayer;
using Model.Game;

namespace ViewModel
{
    [ViewModel(typeof(FriendSearchView))]
    public class FriendSearchVM : BaseVM
    {
        public event Action onRefresh;

        public class Parameters
        {
            public string id;
            public FriendPlayerInfoVM.Parameters friendPlayerInfo;
        }

//--------- view model data ---------
        private string _id = "id";
        private string _input = "input";
        private bool _searched = false;

        public FriendSearchVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                searched = false;

                Parameters parameters = parameterBundle.Read<Parameters>();
            	//init
            	id = parameters.id;
            	// The Parameters object is kept by reference, so later searches overwrite its
            	// fields in place and the caller's instance sees those changes.
            	friendPlayerInfo = parameters.friendPlayerInfo;
            }
        }

        public string id
        {
            get { return _id; }
            set{ SetProperty(ref _id, value, () => id); }
        }

        public string input
        {
            get { return _input;}
            set{ SetProperty(ref _input, value, () => input); }
        }

        public bool searched
        {
            get { return _searched; }
            set{ SetProperty(ref _searched, value, () => searched); }
        }

        public FriendPlayerInfoVM.Parameters friendPlayerInfo;
        public FriendPlayerInfoVM friendPlayerInfoVM;

//--------- command ---------

        //log current info
        public void LogCommand()
        {
            Debug.Log(string.Format("Log Clicked\n{0}", input));
        }

	  	public event Action<string> onPlayerInfoClicked;
	    private void onClicked(string _id)
	    {
	    	if(onPlayerInfoClicked != null)
	    	{
	    		onPlayerInfoClicked(_id);
	    	}
	    }

        private void DefaultCallback(bool pStatus)
        {
        	Debug.LogWarning("DefaultCallback");
            if(pStatus){

	            // Looks up the user by searchId, the value captured when Search ran, so editing
	            // input while the request is pending does not change which user is read.
	            UsrInfo user = FriendService.GetUserInfo(searchId);

	            friendPlayerInfo.ugid = user.id;
	            friendPlayerInfo.playerId = user.playerId;
	            friendPlayerInfo.name = user.name;
	            // Numbers are turned into strings here, while online and time come preformatted
	            // from FriendService based on activeAt.
	            friendPlayerInfo.totalPower = user.might.ToString();
	            friendPlayerInfo.online = FriendService.CheckFriendIsOnline(user.activeAt);
	            friendPlayerInfo.time = FriendService.GetLastOnlineTime(user.activeAt);

	            PlayerIconVM.Parameters iconBundle = new PlayerIconVM.Parameters();
	            iconBundle.playerId = user.playerId;
	            iconBundle.icon = user.icon;
	            iconBundle.level = user.level.ToString();
	            // The result icon is always a Player icon, with the user's level as text.
	            iconBundle.iconType = PlayerIconVM.IconType.Player;

	            friendPlayerInfo.iconParam = iconBundle;

	            VMBundle friendPlayerInfoBundle = new VMBundle();
	            friendPlayerInfoBundle.Write(friendPlayerInfo);
	            // Each successful search replaces friendPlayerInfoVM with a new row view model;
	            // this field is plain and does not go through SetProperty.
	            friendPlayerInfoVM = new FriendPlayerInfoVM(friendPlayerInfoBundle);
                friendPlayerInfoVM.onCommandSuccessd += () => {
                    if(onRefresh != null) onRefresh();
                };

				friendPlayerInfoVM.iconVm.onClicked += (_id) => {
					onClicked(_id);
				};

 				// searched is set last, after the result row and its event hooks exist, so
 				// anything reacting to it finds friendPlayerInfoVM ready.
 				searched = true;
            }else{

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

        string searchId = string.Empty;
        public void Search()
        {
            Debug.Log("Search Clicked");
            // Clearing searched first means it becomes true again only once this search's reply
            // succeeds.
            searched =false;
            //update search result
            searchId = input;
            FriendService.SearchFriend(searchId, DefaultCallback);

        }

    }

}
