/*
 * Drives a reward icon that shows either a configured item or caller-supplied icon and text, plus
 * a detail popup. UpdateContent picks the source. ShowDetail keeps a single detail open by hiding
 * it on the other open instances that VMManager resolves.
 */
using Model.Item;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(View.RewardItemIconView))]
    public class RewardItemIconVM : BaseVM
    {

        #region Properties

        #endregion



        #region Private Properties

        /// <summary>
        /// Detail starts hidden. ShowDetail and HideDetail are the only code here that changes it.
        /// </summary>
        bool _showDetail = false;

        CfgThing cfgThing;

        #endregion



        #region Constructors

        public RewardItemIconVM(VMBundle parameterBundle = null) : base(null)
        {
            if(parameterBundle != null) {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        #endregion
        #region observable properties

        public string star
        {
            get
            {
                return _star;
            }
            set
            {
                SetProperty(ref _star, value, () => star);
            }
        }

        private string _star = "star";

        public string icon
        {
            get
            {
                return _icon;
            }
            set
            {
                SetProperty(ref _icon, value, () => icon);
            }
        }

        private string _icon = "icon";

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

        private string _text = string.Empty;

        public bool showDetail
        {
            get
            {
                return _showDetail;
            }
            set
            {
                SetProperty(ref _showDetail, value, () => showDetail);
            }
        }

        public string detail
        {
            get
            {
                return _detail;
            }
            set
            {
                SetProperty(ref _detail, value, () => detail);
            }
        }

        private string _detail = string.Empty;

        #endregion

        public void ShowDetail()
        {
            showDetail = true;
            // The filter skips closed instances and this one, so only other open icons are told to
            // hide.
            var list = VMManager.ResolveMult<RewardItemIconVM>((RewardItemIconVM e) => { return e.closed == false && e != this; });
            foreach(var vm in list) {
                vm.HideDetail();
            }
        }

        public void HideDetail()
        {
            showDetail = false;
        }

        public void UpdateContent(Parameters parameters)
        {
            cfgThing = parameters.cfgThing;
            // A CfgThing wins over the plain fields: its icon and name are used, and the icon,
            // text and detail in Parameters are ignored.
            if (parameters.cfgThing != null)
            {
                icon = parameters.cfgThing.icon;
                // text is not touched in this branch, so it keeps its previous value, which is
                // empty for a new instance.
                detail = parameters.cfgThing.name;
            }
            else
            {
                icon = parameters.icon;
                text = parameters.text;
                detail = parameters.detail;
            }
        }

        /// <summary>
        /// Either set cfgThing, or leave it null and fill icon, text and detail directly.
        /// </summary>
        public class Parameters
        {
            public CfgThing cfgThing;
            public string icon;
            public string text;
            public string detail;
        }
    }
}
