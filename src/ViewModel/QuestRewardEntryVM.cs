/*
 * Holds the title and icon text for one reward line; the constructor or a later UpdateContent call
 * copies both from a Parameters record, and each assignment goes through SetProperty so a bound
 * view can refresh.
 */
using View;

using Model;
using Model.Item;
using Model.Game;

namespace ViewModel
{
    [ViewModel(typeof(QuestRewardEntryView))]
    public class QuestRewardEntryVM : BaseVM
    {
        public class Parameters
        {
            public string title;
            public string icon;
        }
        
        private string _title = "title";
        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }
        
        private string _icon = "icon";
        public string icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value, () => icon); }
        }
        
        public QuestRewardEntryVM(VMBundle parameterBundle = null) : base()
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        #region static
        /// <summary>
        /// An empty Parameters has null title and icon, so a created entry replaces the "title" and
        /// "icon" defaults with null until UpdateContent supplies values.
        /// </summary>
        public static QuestRewardEntryVM Create()
        {
            var bundle = new VMBundle();
            var parameters = new Parameters();
            bundle.Write(parameters);
            return CreateViewModel<QuestRewardEntryVM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            title = parameters.title;
            icon = parameters.icon;
        }

        #endregion
    }
}
