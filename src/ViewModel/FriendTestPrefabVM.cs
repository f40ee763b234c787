/*
 * Drives the account and friend services one step at a time from a test panel, logging each reply.
 * The public id fields carry state between steps. NewPlayer and ChangeAcc record the signed-in
 * account's player id and account id, and FindFriend and RequestFriends use them. ListRequests or
 * RequestFriends then fill friendRequestId and otherSideId for AcceptFriend, RejectFriend and
 * DeleteFriend. Two local accounts are kept in PlayerPrefs under uid/pw and uid2/pw2: NewPlayer
 * copies the current pair into the second slots before registering, and ChangeAcc swaps the pairs
 * and logs in again.
 */
using System;
using System.Linq;
using Model;
using Model.Game;
using Model.Multiplayer;
using Service;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using View;

namespace ViewModel
{
    [ViewModel(typeof(FriendTestPrefabView))]
    public class FriendTestPrefabVM : BaseVM
    {
        /// <summary>
        /// Player id and account id of the account that was signed in before a switch. FindFriend
        /// searches by the player id, while AddRequest takes the account id.
        /// </summary>
        public string playerIdToFind = string.Empty;
        public string gameAccountIdToFind = string.Empty;
        /// <summary>
        /// Key of the current friend request and the other party's account id.
        /// GetFriendRequestsReply or AddFriendRequestReply set them, and the accept, reject and
        /// delete steps read them.
        /// </summary>
        public string friendRequestId = string.Empty;
        public string otherSideId = string.Empty;

        public class Parameters
        {
        	public string status {get;set;}
        	public string acc {get;set;}
        }

        private string _status = "status";
        private string _acc = "Acc 1";

		public FriendTestPrefabVM(VMBundle parameterBundle = null) : base(parameterBundle)
		{
            if (parameterBundle != null)
            {
           		UpdateContent(parameterBundle.Read<Parameters>());
            }
		}

        public string status
        {
            get { return _status; }
            set{ SetProperty(ref _status, value ,() => status); }
        }

        public string acc
        {
            get { return _acc; }
            set{ SetProperty(ref _acc, value ,() => acc); }
        }

//--------- command ---------
        private void DefaultCallback(bool pStatus)
        {
        }

        public void ContactServer()
        {
            Debug.Log("ContactServer Clicked");
            BindValue(GameAccountService.instance,gas=>gas.status,()=>status);    //bind with GameAccountService status
            GameAccountService.ConnectServer(DefaultCallback);
        }

        public void VersionCheck()
        {
            Debug.Log("VersionCheck Clicked");
            GameAccountService.VersionCheck(DefaultCallback);
        }

        public void NewPlayer()
        {
            Debug.Log("NewPlayer Clicked");
            string playerName = "TestPlayer";
            // With an existing uid, the new account is named TestPlayer2, and the current uid is
            // copied into uid2 before Register runs so ChangeAcc can switch back to it.
            if (PlayerPrefs.HasKey("uid"))
            {
            	playerName = "TestPlayer2";

                //现在的revert变成之前的
                PlayerPrefs.SetString("uid2", PlayerPrefs.GetString("uid"));

                // Ids are recorded only when a login has completed; otherwise the fields keep
                // their previous values.
                if(GameAccountService.loginDone)
                {
                	playerIdToFind = GameAccountService.GetUsrGameAccount().playerId;	//for find
                	gameAccountIdToFind = GameAccountService.GetUsrGameAccountId();		//for request
                }
            }

            if (PlayerPrefs.HasKey("pw"))
            {
                //现在的revert变成之前的
                PlayerPrefs.SetString("pw2", PlayerPrefs.GetString("pw"));

            }

            GameAccountService.Register(playerName,string.Empty, RegisterCallback);
        }

        private void RegisterCallback(bool pStatus)
        {
            // On failure the dialog shows status, and its Retry action calls NewPlayer again,
            // which repeats the PlayerPrefs copying.
            if(!pStatus)
            {
                MessageVM.CreateMessage(
                	"Error",
                	status,
                    "Retry",
                    NewPlayer,
                    false,
                    string.Empty
                );
            }
        }

        public void ChangeAcc()
        {
            string temp = string.Empty;
            string temp2 = string.Empty;
            // Swap example: uid A and uid2 B become uid B and uid2 A, with temp holding A in
            // between. Without uid2, nothing in the uid pair changes.
            if (PlayerPrefs.HasKey("uid2"))
            {
                //存一个临时变量
                temp = PlayerPrefs.GetString("uid");

                //交换PlayerPrefs
                PlayerPrefs.SetString("uid", PlayerPrefs.GetString("uid2"));
                PlayerPrefs.SetString("uid2", temp);

                // These ids are read after the PlayerPrefs swap but before Login, from whatever
                // account GameAccountService currently holds.
                if(GameAccountService.loginDone)
                {
                	playerIdToFind = GameAccountService.GetUsrGameAccount().playerId ;
                	gameAccountIdToFind = GameAccountService.GetUsrGameAccountId() ;
                }

            }

            //如果有pw revert的话就交换PlayerPrefs
            if (PlayerPrefs.HasKey("pw2"))
            {
                //存一个临时变量
                temp2 = PlayerPrefs.GetString("pw");

                //交换PlayerPrefs
                PlayerPrefs.SetString("pw", PlayerPrefs.GetString("pw2"));
                PlayerPrefs.SetString("pw2", temp2);
            }

            // Login runs in every case, even when neither pair was swapped. The pw pair is swapped
            // by its own check, independent of uid2.
            Login();
        }

        public void Login()
        {
            Debug.Log("Login Clicked");
            BindValue(GameAccountService.instance, gas => gas.status, ()=>status);    //bind with GameAccountService status
            // LoginReply and GetFriendRequestsReply treat the first UsrGameAccount entry as the
            // signed-in account and scan every UserFriendLink, so entries from an earlier account
            // are cleared first.
            RepositoryDao<UserFriendLink>.ClearRepository();    //clear
            RepositoryDao<UsrGameAccount>.ClearRepository();
            RepositoryDao<UsrInfo>.ClearRepository();
            GameAccountService.Login(LoginReply);
        }

        private void LoginReply(bool _result)
        {
            if(_result)
            {
                Debug.Log("LoginReply OK");

                PanelConnectingVM.Init();
                // First() throws if the repository holds no account after a reported success; acc
                // then shows that account's id.
                var modeHelper = RepositoryDao<UsrGameAccount>.GetAll().First().Value;
                acc = modeHelper.id;

                // From here on, status follows FriendService instead of GameAccountService.
                BindValue(FriendService.instance,fs => fs.status,()=>status);

                if(GameObject.Find ("panel friend top")  != null) //Scene Friend showed
                {
                }
            }else{
                Debug.Log("LoginReply Error");
            }
        }

        private void LoginCallbackForFriendScene(bool _result)
        {
            BindValue(FriendService.instance,fs => fs.status,()=>status);
            if(_result)
            {
                Debug.Log("GetFriendsFlow OK");
            }else{
                Debug.Log("GetFriendsFlow Error");
            }

        }

        public void FindFriend()
        {
            Debug.Log("FindFriend Clicked");
            // Searches by the recorded player id, and FindFriendReply matches the same id against
            // cached accounts.
            FriendService.SearchFriend(playerIdToFind,FindFriendReply);
        }

        private void FindFriendReply(bool _result)
        {
            if(_result)
            {
                Debug.Log("FindFriendReply OK");

                // FirstOrDefault on a dictionary returns a default pair whose Value is null when
                // no entry matches, which the null check below handles.
                UsrGameAccount target = RepositoryDao<UsrGameAccount>.GetAll().
                FirstOrDefault(e => e.Value.playerId == playerIdToFind).Value;
                if (target != null)
                {
                    Debug.Log (target.name);
                }

            }else{
                Debug.Log("FindFriendReply Error");
            }
        }


        public void ListRequests()
        {
            Debug.Log("ListRequests Clicked");
            FriendService.GetRequests(GetFriendRequestsReply);
        }

        private void GetFriendRequestsReply(bool _result)
        {
            // status is rebound to FriendService before the results are read.
            BindValue(FriendService.instance,fs => fs.status,()=>status);
            if(_result)
            {
                Debug.Log("GetFriendRequestsReply OK");
                var dict = RepositoryDao<UserFriendLink>.GetAll();
                if (dict.Count > 0)
                {
                    foreach (var linkElement in dict)
                    {
                        // Only links whose targetId is the first cached account's id are used. If
                        // several match, the last one in enumeration order wins.
                        if (linkElement.Value.targetId == RepositoryDao<UsrGameAccount>.GetAll().First().Value.id )
                        {
                            friendRequestId = linkElement.Key;
                            // Example: initiator X and target Me give otherSideId X, because the
                            // ternary picks whichever side is not the current account id.
                            otherSideId = linkElement.Value.initiatorId == GameAccountService.GetUsrGameAccountId() ? linkElement.Value.targetId:linkElement.Value.initiatorId;
                        }
                    }
                }

            }else{
                Debug.Log("GetFriendRequestsReply Error");
            }

        }

        public void ListFriends()
        {
            Debug.Log("ListFriends Clicked");
            FriendService.GetFriendUserInfo(ListFriendsReply);
        }

        private void ListFriendsReply(bool _result)
        {
            if(_result)
            {
                Debug.Log("ListFriendsReply OK");

            }else{
                Debug.Log("ListFriendsReply Error");
            }
        }

        public void RequestFriends()
        {
            Debug.Log("RequestFriends Clicked");
            FriendService.AddRequest(gameAccountIdToFind,AddFriendRequestReply);   //id not player id
        }

        private void AddFriendRequestReply(bool _result)
        {
            if(_result)
            {
                Debug.Log("AddFriendRequestReply OK");
                // Takes the first link in the repository as the request just sent, using its id
                // field rather than the dictionary key. ToList().First() throws if the repository
                // is empty.
                var linkElement = RepositoryDao<UserFriendLink>.GetAll().ToList().First().Value;
                friendRequestId = linkElement.id;
                otherSideId = linkElement.initiatorId == GameAccountService.GetUsrGameAccountId() ? linkElement.targetId:linkElement.initiatorId;
                Debug.Log(linkElement.id);
            }else{
                Debug.Log("AddFriendRequestReply Error");
            }
        }

        public void AcceptFriend()
        {
            Debug.Log("AcceptFriend Clicked");
            // Accept, reject and delete all pass otherSideId and friendRequestId, so ListRequests
            // or RequestFriends must run first, or both fields are still empty.
            FriendService.Accept(otherSideId,friendRequestId, TestAcceptFriendReply);
        }

        private void TestAcceptFriendReply(bool _result)
        {
            if(_result)
            {
                Debug.Log("TestAcceptFriendReply OK");
                var dict =    RepositoryDao<UserFriendLink>.GetAll();
                // Logs how many links remain cached after the reply; the reject and delete replies
                // do the same.
                Debug.Log(dict.Count);
            }else{
                Debug.Log("TestAcceptFriendReply Error");
            }
        }

        public void RejectFriend()
        {
            Debug.Log("RejectFriend Clicked");
            FriendService.Reject(otherSideId,friendRequestId, TestRejectFriendReply);
        }

        private void TestRejectFriendReply(bool _result)
        {
            if(_result)
            {
                Debug.Log("TestRejectFriendReply OK");
                var dict =RepositoryDao<UserFriendLink>.GetAll();
                Debug.Log(dict.Count);
            }else{
                Debug.Log("TestRejectFriendReply Error");
            }
        }

        public void DeleteFriend()
        {
            Debug.Log("DeleteFriend Clicked");
            FriendService.Delete(otherSideId,friendRequestId, TestDeleteFriendReply);
        }

        private void TestDeleteFriendReply(bool _result)
        {
            if(_result)
            {
                Debug.Log("TestDeleteFriendReply OK");
                var dict = RepositoryDao<UserFriendLink>.GetAll();
                Debug.Log(dict.Count);
            }else{
                Debug.Log("TestDeleteFriendReply Error");
            }
        }

        public void TestBattleFriendMatch()
        {
            Debug.Log("TestBattleFriendMatch Clicked");
            FriendService.GetFriendsForBattle(TestBattleMatchFriendReply);
        }

        private void TestBattleMatchFriendReply(bool  _result)
        {
            if( _result )
            {
                // A null battleMatch is reported as no friend found; otherwise the count and each
                // entry's id are logged.
                if (FriendService.battleMatch == null)
                {
                    Debug.Log("no friend found");
                }
                else
                {
                    Debug.Log(" TestBattleMatchFriendReply ok");
                    Debug.Log ( FriendService.battleMatch.Count);
                    foreach (var c in FriendService.battleMatch)
                    {
                        Debug.Log(c.Value.id);
                    }
                }
            }else{
                Debug.Log(" TestBattleMatchFriendReply Error");
            }
        }

        /// <summary>
        /// Copies both bundle fields; the constructor calls it when a bundle is given.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
        	status = parameters.status;
        	acc = parameters.acc;
        }


    }

}
