/*
 * Builds one FriendPlayerInfoVM per entry of the bundle's friendPlayerInfos array, each from its
 * own VMBundle, and keeps them in friendPlayerInfoVMList. A successful action in any row raises
 * onRefresh. A click on any row's icon is passed on through onPlayerInfoClicked with the clicked
 * id.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Service;
using View;

namespace ViewModel
{
    [ViewModel(typeof(FriendRequestListView))]
    public class FriendRequestListVM : BaseVM
    {
        public event Action onRefresh;

        public class Parameters
        {
        	public FriendPlayerInfoVM.Parameters[] friendPlayerInfos;
        }

        public List<FriendPlayerInfoVM> friendPlayerInfoVMList = new List<FriendPlayerInfoVM>();

        public FriendRequestListVM(VMBundle parameterBundle = null) : base(null)
        {
            // With no bundle the list stays empty. With a bundle, friendPlayerInfos must be
            // non-null; an empty array also leaves the list empty, and isEmpty is then true.
            if (parameterBundle != null)
            {
                Parameters parameters = parameterBundle.Read<Parameters>();

                //update list information
                foreach (FriendPlayerInfoVM.Parameters item in parameters.friendPlayerInfos)
                {
                    VMBundle friendPlayerInfoBundle = new VMBundle();
                    friendPlayerInfoBundle.Write(item);
                    FriendPlayerInfoVM friendPlayerInfoVM = new FriendPlayerInfoVM(friendPlayerInfoBundle);

                    friendPlayerInfoVM.onCommandSuccessd += () => {
                    	if(onRefresh!=null) onRefresh();
                    };

                    // iconVm is non-null here because each row is built from a bundle.
                    friendPlayerInfoVM.iconVm.onClicked += (_id) => {
                    	onClicked(_id);
                    };

                    friendPlayerInfoVMList.Add(friendPlayerInfoVM);

                }
            }
        }

        public bool isEmpty
        {
            get
            {
            	return friendPlayerInfoVMList.Count == 0;
            }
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
        }

    }

}
