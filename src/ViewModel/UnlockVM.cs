/*
 * Decides whether a feature or hint-tagged UI element is unlocked for the logged-in account, and
 * flags the moment it changes from locked to unlocked. featureId and hintTag come from the bundle
 * before the login handling runs, since CheckFeatureUnlocked reads them. Dispose removes the login
 * subscription.
 */
using UnityEngine;
using ViewModel;
using View;
using Model.Game;
using Service;

namespace ViewModel
{
    [ViewModel(typeof(View.UnlockView))]
    public class UnlockVM : BaseVM
    {
        public string featureId
        {
            get { return _featureId; }
            set
            {
                SetProperty(ref _featureId, value, () => featureId);
            }
        }

        public UITutorialHint.Hint hintTag
        {
            get { return _hintTag; }
            set
            {
                SetProperty(ref _hintTag, value, () => hintTag);
            }
        }

        public bool active
        {
            get { return _active; }
            set
            {
                SetProperty(ref _active, value, () => active);
            }
        }

        public bool showEffect
        {
            get { return _showEffect; }
            set
            {
                SetProperty(ref _showEffect, value, () => showEffect);
            }
        }

        public UnlockVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            // Subscribing handles later logins, and the loginDone check handles a login that
            // finished first.
            GameAccountService.onLoginDone += OnLoginDone;
            if (GameAccountService.loginDone)
            {
                OnLoginDone();
            }
        }

        public override void Dispose()
        {
            GameAccountService.onLoginDone -= OnLoginDone;
            base.Dispose();
        }

        /// <summary>
        /// Rebinds to the freshly fetched account so that changes to featureUnlocked, hintDict or
        /// tutorialSkipped rerun the check, then checks once immediately.
        /// </summary>
        void OnLoginDone()
        {
            ClearBindings();
            acc = GameAccountService.GetUsrGameAccount();
            Bind(acc, g => g.featureUnlocked, CheckFeatureUnlocked);
            Bind(acc, g => g.hintDict, CheckFeatureUnlocked);
            Bind(acc, g => g.tutorialSkipped, CheckFeatureUnlocked);

            CheckFeatureUnlocked();
        }

        void CheckFeatureUnlocked()
        {
            // The element is unlocked when the tutorial was skipped, the feature id is in
            // featureUnlocked, or a hint other than None has been recorded in hintDict.
            active = (acc.tutorialSkipped == 1 || acc.featureUnlocked.ContainsKey(featureId) || (hintTag != UITutorialHint.Hint.None && acc.hintDict.ContainsKey(hintTag)));

            // The effect fires only on a locked-to-unlocked change. locked starts false, so a
            // first check that finds the element open shows no effect. A check that finds it
            // closed sets locked, and a later open check then sets showEffect. Nothing in this
            // class resets showEffect.
            if (locked && active)
            {
                showEffect = true;
            }

            locked = !active;
        }

        public class Parameters
        {
            public string featureId;
            public UITutorialHint.Hint hintTag;
        }

        public void UpdateContent(Parameters parameters)
        {
            featureId = parameters.featureId;
            hintTag = parameters.hintTag;
        }

        bool locked = false;
        string _featureId = string.Empty;
        UITutorialHint.Hint _hintTag;
        bool _active = false;
        bool _showEffect = false;
        UsrGameAccount acc = null;
    }
}
