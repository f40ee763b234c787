/*
 * Holds the texts of one conversation row (name, level, content, time and icon) as bindable
 * strings. UpdateContent copies them from Parameters as they are, with no formatting or checks.
 * The constructor runs it whenever a bundle is given.
 */
namespace ViewModel
{
    using View;

    [ViewModel(typeof(ConversationRowView))]
    public class ConversationRowVM : BaseVM
    {
        public class Parameters
        {
            public string name;
            public string level;
            public string content;
            public string time;
            public string icon;
        }
        /// <summary>
        /// Placeholder texts, kept only when the constructor gets no bundle.
        /// </summary>
        private string _name = "name";
        private string _level = "level";
        private string _content = "content";
        private string _time = "time";
        private string _icon = "icon";
       
        public ConversationRowVM(VMBundle parameterBundle = null) : base(null)
        {
            // A bundle from Create carries a Parameters with every field null, so these nulls
            // replace the placeholders.
            if (parameterBundle != null)
            {
                this.UpdateContent(parameterBundle.Read<ConversationRowVM.Parameters>());
            }
        }

        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                base.SetProperty<string>(ref this._name, value, () => this.name);
            }
        }

        public string level
        {
            get
            {
                return this._level;
            }
            set
            {
                base.SetProperty<string>(ref this._level, value, () => this.level);
            }
        }

        public string content
        {
            get
            {
                return this._content;
            }
            set
            {
                base.SetProperty<string>(ref this._content, value, () => this.content);
            }
        }

        public string time
        {
            get
            {
                return this._time;
            }
            set
            {
                base.SetProperty<string>(ref this._time, value, () => this.time);
            }
        }

        public string icon
        {
            get
            {
                return this._icon;
            }
            set
            {
                base.SetProperty<string>(ref this._icon, value, () => this.icon);
            }
        }
        
        public void PlayerIcon()
        {

        }

        /// <summary>
        /// The returned row starts with all-null text; the caller then passes real values through
        /// UpdateContent.
        /// </summary>
        public static ConversationRowVM Create()
        {
            var bundle = new VMBundle();
            var parameters = new ConversationRowVM.Parameters();
            bundle.Write<ConversationRowVM.Parameters>(parameters);
            return CreateViewModel<ConversationRowVM>(bundle);
        }

        /// <summary>
        /// Fields are copied one to one; a null Parameters is not handled and would throw on the
        /// first read.
        /// </summary>
        public void UpdateContent(ConversationRowVM.Parameters parameters)
        {
            name = parameters.name;
            level = parameters.level;
            content = parameters.content;
            time = parameters.time;
            icon = parameters.icon;
        }
    }
}
