/*
 * Plays a clip loaded from Resources and sets its volume from an AudioVM and the saved on/off
 * setting for its channel. Start loads and plays the clip and ties the view model's play and
 * fadeOut flags to the mute and fade handlers. It subscribes to the channel's static toggle
 * handler, then either fades in or sets the level directly. The volume field is the shared target
 * level for both the fades and the toggle handlers.
 */
using System.Collections;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Audio/Audio")]
    public class AudioView : BaseView
    {
        #region Private Serialize Fields

        [SerializeField]
        private AudioSource audioSource;

        [SerializeField]
        private float fadeInTime = 5f;

        [SerializeField]
        private float fadeOutTime = 2f;

        [SerializeField]
        private string folder = "07_sfx/";

        [SerializeField]
        private float volume = 0.8f;

        [SerializeField]
        private float pitch = 1f;

        #endregion Private Serialize Fields

        #region Public Properties

        public new ViewModel.AudioVM viewModel
        {
            get { return (ViewModel.AudioVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion Public Properties

        #region Start / Update

        protected override void Start()
        {
            base.Start();
            audioSource = GetComponent<AudioSource>();
            audioSource.clip = Resources.Load<AudioClip>(folder + viewModel.bgm);
            audioSource.Play();

            Bind(viewModel, vm => vm.fadeOut, UpdateFadeOut);
            Bind(viewModel, vm => vm.play, UpdatePlay);

            UpdatePlay();

            // A stored 0 for the channel's key means off; a missing key reads as 1, so sound is
            // on.
            bool sfxMute = false;
            if (viewModel.isSfx)
            {
                sfxMute = PlayerPrefs.GetInt("sfx", 1) == 0;
                ViewModel.PanelAudioVM.sfxStatusHandler += OnSfxEnabled;
            }
            else
            {
                sfxMute = PlayerPrefs.GetInt("bgm", 1) == 0;
                ViewModel.PanelAudioVM.bgmStatusHandler += OnBgmEnabled;
            }

            // The view model's values replace the inspector defaults here.
            volume = viewModel.volume;
            fadeInTime = viewModel.fadeInTime;
            fadeOutTime = viewModel.fadeOutTime;
            pitch = viewModel.pitch;
            audioSource.pitch = pitch;
            // When muted the source starts silent; a positive fade-in time starts it at 0 and
            // ramps it up; otherwise the level is set directly.
            if (sfxMute) audioSource.volume = 0f;
            else if (fadeInTime > 0f)
            {
                audioSource.volume = 0f;
                StartCoroutine(FadeIn());
            }
            else audioSource.volume = volume;

            DontDestroyOnLoad(gameObject);
        }

        protected override void OnDestroy()
        {
            // Removes the handler that the same isSfx test chose in Start, so the static event
            // stops referencing this view.
            if (viewModel.isSfx)
            {
                ViewModel.PanelAudioVM.sfxStatusHandler -= OnSfxEnabled;
            }
            else
            {
                ViewModel.PanelAudioVM.bgmStatusHandler -= OnBgmEnabled;
            }
            base.OnDestroy();
        }

        /// <summary>
        /// Applies the change at once without fading, and also moves the level that FadeIn aims
        /// for.
        /// </summary>
        private void OnSfxEnabled(bool enable)
        {
            volume = enable ? viewModel.volume : 0f;
            audioSource.volume = volume;
        }

        private void OnBgmEnabled(bool enable)
        {
            volume = enable ? viewModel.volume : 0f;
            if (audioSource != null)
            {
                audioSource.volume = volume;
            }
        }

        #endregion Start / Update

        #region Update UI

        private void UpdatePlay()
        {
            if (viewModel.play)
            {
                audioSource.mute = false;
            }
            else
            {
                audioSource.mute = true;
            }
        }

        private void UpdateFadeOut()
        {
            // Stopping running fades first keeps a fade-in and a fade-out from changing the volume
            // together.
            StopAllCoroutines();

            if (viewModel.fadeOut)
            {
                // A non-positive fade-out time closes the view model straight away instead of
                // fading.
                if (fadeOutTime > 0) StartCoroutine(FadeOut());
                else viewModel.Close();
            }
            else
            {
                // Cancelling a fade-out resumes fading in only when the level is below the target.
                if (audioSource.volume < volume)
                {
                    StartCoroutine(FadeIn());
                }
            }
        }

        #endregion Update UI

        #region Public Methods

        public IEnumerator FadeIn()
        {
            // Adds volume/fadeInTime per second: 0.8 over 5 seconds is 0.16 per second, and the
            // line after the loop trims any overshoot.
            while (audioSource.volume < volume)
            {
                audioSource.volume += volume * Time.deltaTime / fadeInTime;
                yield return null;
            }

            audioSource.volume = volume;
        }

        public IEnumerator FadeOut()
        {
            var startVolume = audioSource.volume;
            // Falls linearly to 0 over fadeOutTime, e.g. from 0.8 over 2 seconds at 0.4 per
            // second; at a start level of 0 the loop is skipped and the view closes at once.
            while (audioSource.volume > 0)
            {
                audioSource.volume -= startVolume * Time.deltaTime / fadeOutTime;
                yield return null;
            }

            // The pre-fade level is restored after stopping and before the view model is closed.
            audioSource.Stop();
            audioSource.volume = startVolume;
            viewModel.Close();
        }

        #endregion Public Methods
    }
}
