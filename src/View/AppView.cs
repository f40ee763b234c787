using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using ViewModel;

namespace View
{
    /// <summary>
    /// The persistent application view behind the static AppVM facade: scene loading with its
    /// fades, delayed calls, garbage collection and the analytics sinks. It creates and binds its
    /// AppVM in Awake, so AppVM works before any other Start has run.
    /// </summary>
    public class AppView : BaseView
    {
        /// <summary>
        /// Raised before a scene change; persistent views detach themselves and survive it.
        /// </summary>
        public static event Action onLoadSceneStart;

        /// <summary>
        /// Raised once the new scene is loaded; persistent UI views go back under its UIRoot.
        /// </summary>
        public static event Action onLoadSceneEnd;

        public new AppVM viewModel
        {
            get { return (AppVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        private void Awake()
        {
            uiDontDestroyOnLoad = true;
            DontDestroyOnLoad(gameObject);

            if (base.viewModel == null)
            {
                var vm = new AppVM(null);
                BindVM(vm);
                vm.view = this;
            }
        }

        public void GarbageCollect()
        {
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }

        /// <summary>
        /// Loads a scene. With fadeOut the screen is faded to black first; with fadeIn it fades
        /// back once the new scene is up. keepVM is accepted from the callers and changes nothing
        /// here: view models live as long as their views do. garbageCollect unloads unused assets
        /// after the load.
        /// </summary>
        public void LoadLevel(string levelName, bool fadeOut, bool fadeIn, bool keepVM = false, bool garbageCollect = false)
        {
            StartCoroutine(LoadLevelAsync(levelName, fadeOut, fadeIn, garbageCollect));
        }

        IEnumerator LoadLevelAsync(string levelName, bool fadeOut, bool fadeIn, bool garbageCollect)
        {
            float fadeOutTime = 0.15f;
            float fadeInTime = 0.4f;

            if (fadeOut)
            {
                // As in BaseView.CallWithFade: CreateFadeIn covers the screen.
                PanelFadeVM.CreateFadeIn(fadeOutTime);
                yield return new WaitForSeconds(fadeOutTime + 0.15f);
            }

            if (onLoadSceneStart != null)
            {
                onLoadSceneStart();
            }

            SceneManager.LoadScene(levelName);

            // The scene is loaded at the end of this frame; its objects are up in the next one.
            yield return null;

            if (onLoadSceneEnd != null)
            {
                onLoadSceneEnd();
            }

            if (garbageCollect)
            {
                GarbageCollect();
            }

            if (fadeIn)
            {
                PanelFadeVM.CreateFadeOut(fadeInTime);
            }
        }

        /// <summary>
        /// Calls the callback after delay seconds (at the next frame for no delay).
        /// </summary>
        public void Call(EventDelegate.Callback callback, float delay)
        {
            StartCoroutine(CallAsync(callback, delay));
        }

        IEnumerator CallAsync(EventDelegate.Callback callback, float delay)
        {
            if (delay > 0f)
            {
                yield return new WaitForSeconds(delay);
            }
            else
            {
                yield return null;
            }

            if (callback != null)
            {
                callback();
            }
        }

        public void OnGAEvent(string category, string action, string label, long value)
        {
            Debug.Log(string.Format("GA event: category={0} action={1} label={2} value={3}", category, action, label, value));
        }

        public void OnGATransaction(string transId, string packageName, double revenue, double tax, double shipping, string currencyCode)
        {
            Debug.Log(string.Format("GA transaction: id={0} package={1} revenue={2} tax={3} shipping={4} currency={5}", transId, packageName, revenue, tax, shipping, currencyCode));
        }
    }
}
