/*
 * Runs the friends panel, which has four tabs: friends, applying, requests and search. Each tab is
 * shown by one child view model that is built after the friend data arrives. A tab method sets
 * friendState, closes any open child through CloseVm, then calls FriendService.GetFriendsFlow with
 * DefaultCallback. DefaultCallback refreshes the counters and builds the child for the current
 * state if it is missing. Socket friend updates rerun the fetch through UpdateAll. A child's
 * onRefresh goes through OnRefresh, which rebuilds the current tab. The static instance field
 * backs PrivateCommand, and GoBack or CloseInstance unhook the title bar and children before
 * Close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using View;

using Service;
using Model.Multiplayer;


namespace ViewModel
{
    [ViewModelAttribute(typeof(FriendView))]
    public class FriendVM : BaseVM
    {
        public class Parameters
        {
            public string text { get; set; }
            public string friendCount { get; set; }
        }

        private string _text = "Level";
        /// <summary>
        /// Shown as "current/max"; UpdateUICount overwrites this placeholder, for example with
        /// "12/50" for 12 friends out of a maximum of 50.
        /// </summary>
        private string _friendCount = "0/0";
        /// <summary>
        /// the label
        /// </summary>
        public string text
        {
            get
            {
                return _text;
            }
            set
            {
                SetProperty(ref _text, value, () => text);
            }
        }

        public string friendCount
        {
            get
            {
                return _friendCount;
            }
            set
            {
                SetProperty(ref _friendCount, value, () => friendCount);
            }
        }

        public PanelTitleTopBarVM panelTitleTopBarVM;


        /// <summary>
        /// Counter text for the applying and request badges; UpdateUICount sets both from
        /// FriendService on every DefaultCallback.
        /// </summary>
        public CounterVM applyingCountVm;
        public CounterVM requestCountVm;
        /// <summary>
        /// Child panels, one per tab. DefaultCallback only fills the field that matches
        /// friendState, and every tab switch first closes and nulls all four through CloseVm.
        /// </summary>
        public FriendListVM friendListVm;
        public FriendApplyingListVM friendApplyingListVM;
        public FriendRequestListVM friendRequestListVM;
        public FriendSearchVM friendSearchVM;

        /// <summary>
        /// None is the starting value of friendState. OnRefresh also sets it briefly so that the
        /// matching tab method passes its "already on this tab" guard.
        /// </summary>
        public enum FriendState
        {
            None,
            FriendList,
            ApplyingList,
            RequestList,
            SearchFriend,
        }

        FriendState _friendState;
        public FriendState friendState
        {
            get
            {
                return _friendState;
            }
            set
            {
                SetProperty(ref _friendState, value, () => friendState);
            }
        }

        /// <summary>
        /// Set only when no instance is registered, so a second FriendVM does not replace the
        /// first; Dispose clears it only on the registered object.
        /// </summary>
        static FriendVM instance = null;


        /// <summary>
        /// The bundle is not read; base gets null. The counters are created before FriendList()
        /// because its fetch callback writes to them through UpdateUICount.
        /// </summary>
        public FriendVM(VMBundle parameterBundle = null) : base(null)
        {
            if(instance == null) {
                instance = this;
            }
            requestCountVm = BaseVM.CreateViewModel<CounterVM>();
            applyingCountVm = BaseVM.CreateViewModel<CounterVM>();
            applyingCountVm.count = "0";
            requestCountVm.count = "0";


            CreateBackground();

            // friendState is still None here, so FriendList passes its early return and starts the
            // first fetch.
            FriendList();

            // Unsubscribed in Dispose, so a disposed panel stops refetching on socket pushes.
            Service.SocketService.instance.onFriendUpdate += UpdateAll;
        }

        /// <summary>
        /// Clears the static instance only if it points at this object, then detaches the title bar
        /// and socket handlers before closing the children.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if(instance == this) {
                instance = null;
            }
            panelTitleTopBarVM.onGoBack -= GoBack;
            panelTitleTopBarVM.Close();
            panelTitleTopBarVM = null;
            Service.SocketService.instance.onFriendUpdate -= UpdateAll;


            CloseVm();
        }
        /// <summary>
        /// Builds the title bar child and routes its back button to GoBack.
        /// </summary>
        void CreateBackground()
        {
            var titleTopParam = new PanelTitleTopBarVM.Parameters();
            titleTopParam.title = "fd";


            var parameterBundle = new VMBundle();
            parameterBundle.Write(titleTopParam);


            panelTitleTopBarVM = BaseVM.CreateViewModel<PanelTitleTopBarVM>(parameterBundle);
            panelTitleTopBarVM.onGoBack += GoBack;
        }

        /// <summary>
        /// Raised at the end of every DefaultCallback, after the counters and the child panel are
        /// updated.
        /// </summary>
        public event System.Action onUpdated;
        /// <summary>
        /// pStatus is not checked, so the counters and the missing child are refreshed either way.
        /// A child that already exists is kept, not rebuilt; only OnRefresh, through CloseVm,
        /// forces a rebuild with new list data.
        /// </summary>
        public void DefaultCallback(bool pStatus)
        {
            UpdateUICount();
            switch(friendState) {
                case FriendState.FriendList:
                    if(friendListVm == null) {
                        Helper_CreateViewModel_FriendListVM();
                    }
                    break;
                case FriendState.ApplyingList:
                    if(friendApplyingListVM == null) {
                        Helper_CreateViewModel_FriendApplyingListVM();
                    }
                    break;
                case FriendState.RequestList:
                    if(friendRequestListVM == null) {
                        Helper_CreateViewModel_FriendRequestListVM();
                    }
                    break;
                case FriendState.SearchFriend:
                    if(friendSearchVM == null) {
                        Helper_CreateViewModel_FriendSearchVM();
                    }
                    break;
            }

            if(onUpdated != null) {
                onUpdated();
            }
        }

        /// <summary>
        /// A click on the tab that is already shown does nothing. Otherwise the state is set before
        /// CloseVm and the fetch, so the callback builds the new tab's child.
        /// </summary>
        public void FriendList()
        {
            UnityEngine.Debug.Log("FriendList Clicked");

            if(friendState == FriendState.FriendList) {
                return;
            }
            friendState = FriendState.FriendList;

            CloseVm();

            Service.FriendService.GetFriendsFlow(DefaultCallback);
        }

        public void FriendApplying()
        {
            UnityEngine.Debug.Log("FriendApplying Clicked");
            if(friendState == FriendState.ApplyingList) {
                return;
            }
            friendState = FriendState.ApplyingList;

            CloseVm();

            Service.FriendService.GetFriendsFlow(DefaultCallback);
        }


        public void FriendRequests()
        {
            UnityEngine.Debug.Log("FriendRequests Clicked");

            if(friendState == FriendState.RequestList) {
                return;
            }
            friendState = FriendState.RequestList;

            CloseVm();
            Service.FriendService.GetFriendsFlow(DefaultCallback);
        }

        /// <summary>
        /// Search needs no fetch. It calls DefaultCallback directly, which builds the search panel
        /// at once.
        /// </summary>
        public void FriendSearch()
        {
            UnityEngine.Debug.Log("FriendSearch Clicked");
            if(friendState == FriendState.SearchFriend) {
                return;
            }
            friendState = FriendState.SearchFriend;

            CloseVm();
            DefaultCallback(true);
        }

        public void Array()
        {
            UnityEngine.Debug.Log("Array Clicked");
        }




        /// <summary>
        /// Shows the main top panel first, then tears down this panel through OnCloseSystem.
        /// </summary>
        public void GoBack()
        {
            UnityEngine.Debug.Log("Back Clicked");
            PanelMainTopVM.ShowInstance();

            OnCloseSystem();
        }


        /// <summary>
        /// Reads the counts from FriendService's current data; friendCount is formatted as
        /// "friends/max", for example "12/50".
        /// </summary>
        void UpdateUICount()
        {
            applyingCountVm.count = Service.FriendService.ApplyingRequestCount().ToString();
            requestCountVm.count = Service.FriendService.RequestCount().ToString();
            friendCount = $"{Service.FriendService.FriendCount()}/{Service.FriendService.MaxFriendCount()}";
        }


        /// <summary>
        /// Socket handler. Because DefaultCallback only creates missing children, this updates the
        /// counters but leaves an open list as it is.
        /// </summary>
        void UpdateAll()
        {
            UnityEngine.Debug.Log("UpdateAll()");
            Service.FriendService.GetFriendsFlow(DefaultCallback);
        }
        /// <summary>
        /// Example: in RequestList the state becomes None, so FriendRequests passes its guard, sets
        /// RequestList again, closes the child and refetches. When the state is None, nothing
        /// happens.
        /// </summary>
        void OnRefresh()
        {
            switch(friendState) {
                case FriendState.FriendList:
                    friendState = FriendState.None;
                    FriendList();
                    break;
                case FriendState.ApplyingList:
                    friendState = FriendState.None;
                    FriendApplying();
                    break;
                case FriendState.RequestList:
                    friendState = FriendState.None;
                    FriendRequests();
                    break;
                case FriendState.SearchFriend:
                    friendState = FriendState.None;
                    FriendSearch();
                    break;
            }

        }


        /// <summary>
        /// Each child is unsubscribed before Close so that it cannot call back into this panel.
        /// Nulling the fields lets DefaultCallback's null checks recreate them.
        /// </summary>
        void CloseVm()
        {
            if(friendListVm != null) {
                friendListVm.onPlayerInfoClicked -= ShowPlayerInfo;
                friendListVm.onRefresh -= OnRefresh;
                friendListVm.Close();
                friendListVm = null;
            }
            if(friendApplyingListVM != null) {
                friendApplyingListVM.onPlayerInfoClicked -= ShowPlayerInfo;
                friendApplyingListVM.onRefresh -= OnRefresh;
                friendApplyingListVM.Close();
                friendApplyingListVM = null;
            }
            if(friendRequestListVM != null) {
                friendRequestListVM.onPlayerInfoClicked -= ShowPlayerInfo;
                friendRequestListVM.onRefresh -= OnRefresh;
                friendRequestListVM.Close();
                friendRequestListVM = null;
            }
            if(friendSearchVM != null) {
                friendSearchVM.onPlayerInfoClicked -= ShowPlayerInfo;
                friendSearchVM.onRefresh -= OnRefresh;
                friendSearchVM.Close();
                friendSearchVM = null;
            }
        }
        /// <summary>
        /// Closes the title bar, then the children, then this view model itself.
        /// </summary>
        void OnCloseSystem()
        {
            panelTitleTopBarVM.onGoBack -= GoBack;
            panelTitleTopBarVM.Close();
            panelTitleTopBarVM = null;

            CloseVm();

            Close();
        }



        /// <summary>
        /// Uses cached details when FriendService already has them. Otherwise it requests them,
        /// looks them up again in the callback and opens the info panel only on success; on failure
        /// it just logs an error.
        /// </summary>
        void ShowPlayerInfo(string _id)
        {
            UsrDetails _userDetails = Service.FriendService.FindUserDetails(_id);
            if(_userDetails == null) {
                // getting user details
                System.Action<bool> callback = (bool b) => {

                    if(b) {
                        // after getting, show info
                        UsrDetails newDetails = Service.FriendService.FindUserDetails(_id);
                        var parameterBundle = new VMBundle();
                        var parameters = CreateParameters(newDetails);

                        parameterBundle.Write(parameters);
                        BaseVM.CreateViewModel<PanelFullPlayerInfoVM>(parameterBundle);
                    }
                    else {
                        UnityEngine.Debug.LogError("cant get user details");
                    }
                };
                Service.FriendService.GetUserDetails(_id, callback);
                return;
            }
            else {
                var parameterBundle = new VMBundle();
                var parameters = CreateParameters(_userDetails);

                parameterBundle.Write(parameters);
                BaseVM.CreateViewModel<PanelFullPlayerInfoVM>(parameterBundle);
            }
        }

        /// <summary>
        /// Friend entries get the Delete button type.
        /// </summary>
        void Helper_CreateViewModel_FriendListVM()
        {
            List<UsrInfo> _userInfos = Service.FriendService.GetFriendUserInfo();
            UnityEngine.Debug.Log("_userInfos.Count: " + _userInfos.Count);
            var parameterBundle = new VMBundle();
            var parameters = new FriendListVM.Parameters();
            parameters.friendPlayerInfos = CreateParameters(_userInfos, FriendPlayerInfoVM.ButtonType.Delete);

            parameterBundle.Write(parameters);
            friendListVm = BaseVM.CreateViewModel<FriendListVM>(parameterBundle);
            friendListVm.onRefresh += OnRefresh;
            friendListVm.onPlayerInfoClicked += ShowPlayerInfo;
        }


        /// <summary>
        /// Applying entries use Delete as well, the same as the friend list.
        /// </summary>
        void Helper_CreateViewModel_FriendApplyingListVM()
        {
            List<UsrInfo> _userInfos = Service.FriendService.GetApplyingUserInfo();
            var parameterBundle = new VMBundle();
            var parameters = new FriendApplyingListVM.Parameters();
            parameters.friendPlayerInfos = CreateParameters(_userInfos, FriendPlayerInfoVM.ButtonType.Delete);

            parameterBundle.Write(parameters);
            friendApplyingListVM = BaseVM.CreateViewModel<FriendApplyingListVM>(parameterBundle);
            friendApplyingListVM.onRefresh += OnRefresh;
            friendApplyingListVM.onPlayerInfoClicked += ShowPlayerInfo;
        }

        /// <summary>
        /// Incoming requests get the Accept button type.
        /// </summary>
        void Helper_CreateViewModel_FriendRequestListVM()
        {
            List<UsrInfo> _userInfos = Service.FriendService.GetRequestUserInfo();
            var parameterBundle = new VMBundle();
            var parameters = new FriendRequestListVM.Parameters();
            parameters.friendPlayerInfos = CreateParameters(_userInfos, FriendPlayerInfoVM.ButtonType.Accept);

            parameterBundle.Write(parameters);
            friendRequestListVM = BaseVM.CreateViewModel<FriendRequestListVM>(parameterBundle);
            friendRequestListVM.onRefresh += OnRefresh;
            friendRequestListVM.onPlayerInfoClicked += ShowPlayerInfo;
        }

        /// <summary>
        /// The search panel gets the local player's id and one empty entry with an Invite button;
        /// every text field starts as string.Empty until a search fills it.
        /// </summary>
        void Helper_CreateViewModel_FriendSearchVM()
        {
            var id = GameAccountService.GetUsrGameAccountPlayerId();

            var friendPlayerInfo = new FriendPlayerInfoVM.Parameters();
            friendPlayerInfo.topVm = this;
            friendPlayerInfo.btnType = FriendPlayerInfoVM.ButtonType.Invite;
            friendPlayerInfo.ugid = string.Empty;
            friendPlayerInfo.playerId = string.Empty;
            friendPlayerInfo.name = string.Empty;
            friendPlayerInfo.totalPower = string.Empty;
            friendPlayerInfo.online = string.Empty;
            friendPlayerInfo.time = string.Empty;
            friendPlayerInfo.iconParam = new PlayerIconVM.Parameters();
            friendPlayerInfo.iconParam.icon = string.Empty;
            friendPlayerInfo.iconParam.level = string.Empty;
            friendPlayerInfo.iconParam.iconType = PlayerIconVM.IconType.Player;


            var parameterBundle = new VMBundle();
            var parameters = new FriendSearchVM.Parameters();
            parameters.id = id;
            parameters.friendPlayerInfo = friendPlayerInfo;

            parameterBundle.Write(parameters);
            friendSearchVM = BaseVM.CreateViewModel<FriendSearchVM>(parameterBundle);
            friendSearchVM.onRefresh += OnRefresh;
            friendSearchVM.onPlayerInfoClicked += ShowPlayerInfo;
        }

        /// <summary>
        /// Builds one entry per UsrInfo, in the same order, each pointing back to this panel
        /// through topVm; an empty list gives an empty array. Online status and last-seen text both
        /// come from activeAt through FriendService.
        /// </summary>
        FriendPlayerInfoVM.Parameters[] CreateParameters(List<UsrInfo> _userInfos, FriendPlayerInfoVM.ButtonType _btnType)
        {
            var array = new FriendPlayerInfoVM.Parameters[_userInfos.Count];
            for(int i = 0; i < _userInfos.Count; ++i) {
                array[i] = new FriendPlayerInfoVM.Parameters();
                array[i].topVm = this;
                array[i].btnType = _btnType;
                array[i].ugid = _userInfos[i].id;
                array[i].playerId = _userInfos[i].playerId;
                array[i].name = _userInfos[i].name;
                array[i].totalPower = _userInfos[i].might.ToString(); ;
                array[i].online = Service.FriendService.CheckFriendIsOnline(_userInfos[i].activeAt);
                array[i].time = Service.FriendService.GetLastOnlineTime(_userInfos[i].activeAt);
                array[i].iconParam = new PlayerIconVM.Parameters();
                array[i].iconParam.playerId = _userInfos[i].playerId;
                array[i].iconParam.icon = _userInfos[i].icon;
                array[i].iconParam.level = _userInfos[i].level.ToString();
                array[i].iconParam.iconType = PlayerIconVM.IconType.Player;
            }

            return array;
        }
        PanelFullPlayerInfoVM.Parameters CreateParameters(UsrDetails _userDetails)
        {
            var param = new PanelFullPlayerInfoVM.Parameters();
            param.userDetails = _userDetails;

            return param;
        }



        /// <summary>
        /// Every tab state runs the same fetch, then DefaultCallback, then the caller's callback.
        /// When the state is None, no fetch starts and _callback is never called.
        /// </summary>
        void PrivateCommandProcess(System.Action<bool> _callback)
        {
            switch(friendState) {
                case FriendState.FriendList:
                    Service.FriendService.GetFriendsFlow((bool b) => { DefaultCallback(b); _callback(b); });

                    break;
                case FriendState.RequestList:
                    Service.FriendService.GetFriendsFlow((bool b) => { DefaultCallback(b); _callback(b); });

                    break;
                case FriendState.ApplyingList:
                    Service.FriendService.GetFriendsFlow((bool b) => { DefaultCallback(b); _callback(b); });

                    break;
                case FriendState.SearchFriend:
                    Service.FriendService.GetFriendsFlow((bool b) => { DefaultCallback(b); _callback(b); });

                    break;
            }

        }

        /// <summary>
        /// Goes through the static instance, which is the first FriendVM registered and not yet
        /// disposed.
        /// </summary>
        public static void PrivateCommand(System.Action<bool> _callback)
        {
            instance.PrivateCommandProcess(_callback);
        }
        /// <summary>
        /// Creates a FriendVM only when no open one is found; the view model is not returned.
        /// </summary>
        public static void ShowInstance()
        {
            FriendVM vm = VMManager.ResolveSingle<FriendVM>(e => !e.closed);
            if(vm == null) {
                vm = BaseVM.CreateViewModel<FriendVM>();
            }
        }

        /// <summary>
        /// Closes the open FriendVM, if one is found, through the same teardown as GoBack, but does
        /// not show the main top panel.
        /// </summary>
        public static void CloseInstance()
        {
            FriendVM vm = VMManager.ResolveSingle<FriendVM>(e => !e.closed);
            if(vm != null) {
                vm.OnCloseSystem();
            }
        }
    }
}
