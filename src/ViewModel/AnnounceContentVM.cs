/*
 * Holds one announcement's type, title, date, content and banner for its view, copying them from
 * the bundle's Parameters through UpdateContent. isTextContent and link are plain fields with no
 * change notification, so the view sees them only when it reads them.
 */
using System.Linq.Expressions;
using UnityEngine;
using View;

namespace ViewModel
{
    [ViewModel(typeof(AnnounceContentView))]
    public class AnnounceContentVM : BaseVM
    {
        #region Parameters
        /// <summary>
        /// Each value is copied unchanged, so a null here replaces the matching default.
        /// </summary>
        public class Parameters
        {
            public bool isTextContent;
            public string link;

            public string announceType;
            public string title;
            public string date;
            public string content;
            public string banner;
        }
        #endregion Parameters

        /// <summary>
        /// Plain fields, so no change event is raised when UpdateContent assigns them.
        /// </summary>
        public bool isTextContent = true;
        public string link = string.Empty;

        /// <summary>
        /// Each string starts as a literal matching its property name and keeps it until
        /// UpdateContent replaces it.
        /// </summary>
        private string _announceType = "announceType";
        public string announceType { get{ return _announceType; } set{ SetProperty(ref _announceType, value, () => announceType); } }

        private string _title = "title";
        public string title { get{ return _title; } set{ SetProperty(ref _title, value, () => title); } }
            
        private string _date = "date";
        public string date { get{ return _date; } set{ SetProperty(ref _date, value, () => date); } }
            
        private string _content = "content";
        public string content { get{ return _content; } set{ SetProperty(ref _content, value, () => content); } }
            
        private string _banner = "banner";
        public string banner { get{ return _banner; } set{ SetProperty(ref _banner, value, () => banner); } }

        public AnnounceContentVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        private void DefaultCallback(bool pStatus)
        {

        }

        public void Click()
        {
        }

        #region Update

        /// <summary>
        /// Overwrites all seven values, including with null; the notifying properties raise a
        /// change for each one through SetProperty.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            isTextContent = parameters.isTextContent;
            link = parameters.link;

            announceType = parameters.announceType;
            title = parameters.title;
            date = parameters.date;
            content = parameters.content;
            banner = parameters.banner;
        }
        #endregion Update
    }
}
