/*
 * Holds one preset chat sentence key. A tap writes its localized text into the input of a ChatVM
 * that is not closed and then raises onSelected for the owner. New wraps the bundle construction
 * for callers.
 */
using System;

namespace ViewModel
{
    /// <summary>
    /// One preset chat sentence. A tap puts it, localized, into the open chat's input.
    /// </summary>
    [ViewModel(typeof(View.PresetSentenceView))]
    public class PresetSentenceVM : BaseVM
    {
        public class Parameters
        {
            public string sentence;
        }

        public PresetSentenceVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                sentence = parameterBundle.Read<Parameters>().sentence;
            }
        }

        private string _sentence = string.Empty;
        public string sentence
        {
            get { return _sentence; }
            set { SetProperty(ref _sentence, value, () => sentence); }
        }

        public event Action onSelected;

        public static PresetSentenceVM New(string kSentence)
        {
            var bundle = new VMBundle();
            bundle.Write(new Parameters { sentence = kSentence });
            return new PresetSentenceVM(bundle);
        }

        public void PresetSentence()
        {
            // With no open chat the text goes nowhere, but onSelected is still raised.
            var chatVm = VMManager.ResolveSingle<ChatVM>(e => !e.closed);
            if (chatVm != null)
            {
                // sentence holds a language key; the translated text, not the key, replaces the
                // whole input.
                chatVm.input = Language.Get(sentence);
            }
            if (onSelected != null)
            {
                onSelected();
            }
        }
    }
}
