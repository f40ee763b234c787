/*
 * Holds one hint entry whose answer text is kept per language code, and picks the text for the
 * current UI language, falling back to the "EN" entry. Property writes go through
 * SetDelayedProperty, and UpdateRepository hands the instance to the CfgHintLine repository.
 */
using System;
using System.Collections.Generic;
using CfgHintLineDao = Model.RepositoryDao<Model.Game.CfgHintLine>;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class CfgHintLine : CfgDoc
    {
        public CfgHintLine()
        {
        }

        private Dictionary<string, string> _answer;

        [Index(7)]
        public virtual Dictionary<string, string> answer
        {
            get { return _answer; }
            set
            {
                SetDelayedProperty(ref _answer, value, "answer");
            }
        }

        /// <summary>
        /// Looks up the current language's string form in answer, for example "FR" if that is its
        /// ToString result, and returns it when present; otherwise it reads "EN" through the
        /// indexer, which throws KeyNotFoundException if "EN" is missing too, and a null answer
        /// throws before either lookup.
        /// </summary>
        public string AnswerLocalized()
        {
            var lang = Language.CurrentLanguage().ToString();
            if (answer.ContainsKey(lang))
            {
                return answer[lang];
            }

            return answer["EN"];
        }


        /// <summary>
        /// AddIfNotExist is given the whole instance, so registering this entry depends on the
        /// repository's own existence check.
        /// </summary>
        public override void UpdateRepository()
        {
            CfgHintLineDao.AddIfNotExist(this);
        }

        private void _unusedMethod()
        {
            var dict = new Dictionary<string, CfgHintLine>();
            CfgHintLineDao.MergeNonCbDictionary<string, string>(null, null);
            CfgHintLineDao.MergeDictionary<string, string>(null, null);
            CfgHintLineDao.DeleteDictionary<string, string>(new Dictionary<string, string>(), null, false);
        }
    }
}
