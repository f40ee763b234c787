/*
 * Holds a hint whose question text is chosen by the current language and whose answer is built
 * from CfgHintLine records looked up by id. QuestionLocalized reads the question dictionary.
 * AnswerLocalized walks answerLines in order, fetches each line from the repository and joins
 * their localized texts, numbering them if required.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class CfgHint : CfgDoc
    {
        private Dictionary<String, String> _question;
        private String[] _answerLines;
        private Boolean _numbered;
        #region CfgHint
        [IndexAttribute(6)]
        public virtual Dictionary<String, String> question
        {
            get { return _question; }
            set { SetDelayedProperty(ref _question, value, "question"); }
        }
        [IndexAttribute(7)]
        public virtual String[] answerLines
        {
            get { return _answerLines; }
            set { SetDelayedProperty(ref _answerLines, value, "answerLines"); }
        }
        [IndexAttribute(8)]
        public virtual Boolean numbered
        {
            get { return _numbered; }
            set { SetDelayedProperty(ref _numbered, value, "numbered"); }
        }

        #endregion CfgHint

        /// <summary>
        /// Uses the current language's ToString() as the key and falls back to the EN entry. If
        /// neither key exists, the indexer throws KeyNotFoundException.
        /// </summary>
        public String QuestionLocalized()
        {
            var key = Language.CurrentLanguage().ToString();
            if (question.ContainsKey(key))
            {
                return question[key];
            }
            return question["EN"];
        }

        public String AnswerLocalized()
        {
            var key = Language.CurrentLanguage().ToString();
            var result = string.Empty;
            int count = 1;
            foreach (var ansLine in answerLines)
            {
                CfgHintLine ansLineCfg = RepositoryDao<CfgHintLine>.Get(ansLine);
                string number = string.Empty;
                if (numbered)
                {
                    number = string.Format("{0:D2}. ", count);
                    count++;
                }
                // The separator depends on whether result is still empty, not on position, so an
                // unnumbered first line with empty text adds no newlines before the next line.
                if (result == string.Empty)
                {
                    result += number + ansLineCfg.AnswerLocalized();
                }
                else
                {
                    result += "\n\n" + number + ansLineCfg.AnswerLocalized();
                }
            }
            return result;
        }

        public override void UpdateRepository()
        {
            RepositoryDao<CfgHint>.AddIfNotExist(this);
        }
        
        [Obsolete("This method is only used to generate persistent types for AOT. Never use it.", true)]
        void _unusedMethod()
        {
            var _unused = new Dictionary<String, CfgHint>();
            RepositoryDao<CfgHint>.MergeNonCbDictionary<String, String>(null, null);
            RepositoryDao<CfgHint>.MergeDictionary<String, String>(null, null);
            RepositoryDao<CfgHint>.DeleteDictionary<String, String>(new Dictionary<String, String>(), null, false);
        }
    }
}
