/*
 * Base class for UI views tied to a view model whose PropertyChanged events drive the view. Start
 * creates a view model by reflection when none was assigned, and destroys the view once the view
 * model's closed property changes. Each Bind overload records how to undo itself: view-model
 * handlers go into propertyChangedEventHandlers, and widget bindings add an undo action to
 * OnDispose. ClearAllBindings runs both. OnDestroy calls Dispose unless it already ran. Coroutine
 * helpers wrap callbacks in panel fades or a connecting panel, and views flagged
 * uiDontDestroyOnLoad reattach themselves across scene loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using ViewModel;
using UnityEngine;
using System.ComponentModel;
using System.Collections;


namespace View
{
    public abstract class BaseView : MonoBehaviour, IDisposable
    {
        /// <summary>
        /// Subclasses hide this with a typed `new` property, and Start's reflection looks for that
        /// property to decide which view model type to build.
        /// </summary>
        public BaseVM viewModel { get; set; }
        /// <summary>
        /// Set by Dispose so that OnDestroy does not dispose a second time.
        /// </summary>
        protected bool disposed = false;
        protected bool started = false;
        /// <summary>
        /// Only read in Start and OnDestroy, so it has to be set before Start runs for the
        /// scene-load handlers to be added and later removed.
        /// </summary>
        protected bool uiDontDestroyOnLoad = false;

        public static event Action onButtonClickAnimateStart;
        public static event Action onButtonClickAnimateEnded;

        /// <summary>
        /// Undo actions for widget bindings, added by the widget Bind overloads and run once, then
        /// cleared, by ClearAllBindings.
        /// </summary>
        private event Action OnDispose;

        /// <summary>
        /// Each pair holds a view model and a handler attached to its PropertyChanged, kept so
        /// UnBindPropertyChangedHandler can detach exactly these handlers.
        /// </summary>
        protected List<ViewModel.Tuple<BaseVM, PropertyChangedEventHandler>> propertyChangedEventHandlers = new List<ViewModel.Tuple<BaseVM, PropertyChangedEventHandler>>();

        protected virtual void Start()
        {
            if (uiDontDestroyOnLoad)
            {
                AppView.onLoadSceneStart += OnSceneLoadStart;
                AppView.onLoadSceneEnd += OnSceneLoadEnd;
            }

            // Example: for BattleBalanceTestView, nameWithoutView is "BattleBalanceTest".
            // GetProperties returns both the subclass's `new` viewModel, typed
            // BattleBalanceTestVM, and this BaseVM one, so the name check picks the subclass one.
            // A type name without "View" makes Substring throw, a missing match makes First throw,
            // and a type with no (VMBundle) constructor leaves ctor null.
            if (viewModel == null)
            {
                // view model이 없을 경우 생성해주는 로직
                string nameWithoutView = GetType().Name.Substring(0, GetType().Name.LastIndexOf("View"));

                var properties = GetType().GetProperties().Where(e => e.Name == "viewModel");
                var vmProperty = GetType().GetProperties().First(e => e.Name == "viewModel" && e.PropertyType.Name.Contains(nameWithoutView));
                var vmType = vmProperty.PropertyType;
                var ctor = vmType.GetConstructor(new[] { typeof(VMBundle) });
                var vm = (BaseVM)ctor.Invoke(new object[] { null });

                // BindVM stores the view model and binds hide; the back-reference to this view is
                // set only after that.
                BindVM(vm);
                viewModel.view = this;
            }

            foreach (Transform child in gameObject.transform.Cast<Transform>().ToList())
            {
                // Children tagged "Stage" are moved up to sit beside this view's root so they are
                // not destroyed or faded with the view. The children are copied to a list first,
                // so moving one does not change the collection being walked.
                if (child.tag == "Stage")
                {
                    // A transform's root has no parent, so this makes the child a top-level object
                    // in the scene.
                    child.parent = child.root.transform.parent;
                    // Changing parent keeps the world scale, so the scale is reset to one after
                    // the move.
                    child.localScale = Vector3.one;
                }
            }

            // Once the view model raises closed, Close destroys this GameObject, which leads to
            // OnDestroy and Dispose.
            Bind(viewModel, vm => vm.closed, Close);

            // A view model that was already closed before Start will raise no further change, so
            // the view closes here instead.
            if (viewModel != null && viewModel.closed)
            {
                Close();
            }

            started = true;
        }

        /// <summary>
        /// Each call adds another hide handler and keeps earlier ones; they are only removed by
        /// ClearAllBindings.
        /// </summary>
        public virtual void BindVM(BaseVM _vm)
        {
            viewModel = _vm;
            Bind(viewModel, vm => vm.hide, UpdateShowHide);
        }

        /// <summary>
        /// Bindings are cleared before viewModel.Close runs, so none of this view's handlers are
        /// still attached while the view model closes.
        /// </summary>
        public virtual void Dispose()
        {
            ClearAllBindings();
            if (viewModel != null)
                viewModel.Close();
            disposed = true;
        }

        /// <summary>
        /// OnDispose is a multicast delegate, so if one undo action throws, the ones after it in
        /// the chain do not run; the chain is still set to null afterwards.
        /// </summary>
        public void ClearAllBindings()
        {
            if (OnDispose != null)
            {
                try
                {
                    OnDispose();
                }
                catch (Exception)
                {
                    // 뷰 생성시 OnStart 함수 안에 exception이 걸릴 경우 OnDestroy는 호출 되나 Disposed는 호출 되지 않음
                    // 그래서 OnStart 함수 내에서 걸린 exception 들을 무시하는 작업을 해둠.
                }

                OnDispose = null;
            }

            // View-model handlers are detached even when OnDispose was null.
            UnBindPropertyChangedHandler();
        }

        /// <summary>
        /// Adds a closed binding for the current viewModel and leaves earlier bindings in place.
        /// </summary>
        public void VMChanged()
        {
            Bind(viewModel, vm => vm.closed, Close);
        }

        private void UnBindPropertyChangedHandler()
        {
            foreach (var propertyChangedEventHandler in propertyChangedEventHandlers)
            {
                propertyChangedEventHandler.Item1.PropertyChanged -= propertyChangedEventHandler.Item2;
            }
            // Clearing the list means a second call detaches nothing again.
            propertyChangedEventHandlers.Clear();
        }


        /// <summary>
        /// Scene-load handlers are removed here with the same condition that Start used to add
        /// them.
        /// </summary>
        protected virtual void OnDestroy()
        {
            if (uiDontDestroyOnLoad)
            {
                AppView.onLoadSceneStart -= OnSceneLoadStart;
                AppView.onLoadSceneEnd -= OnSceneLoadEnd;
            }

            if (disposed == false)
            {
                Dispose();
            }
        }

        /// <summary>
        /// The lambda must be a plain property access such as vm =&gt; vm.closed; method calls and
        /// fields are rejected up front. The callback runs when PropertyChanged reports that
        /// property's name; with updateRegardless it also runs once now, before any change.
        /// </summary>
        public void Bind<TViewModel, TProperty>(TViewModel viewModel, Expression<Func<TViewModel, TProperty>> propertyLambda, EventDelegate.Callback callback, bool updateRegardless = false) where TViewModel : BaseVM
        {
            if (propertyLambda == null)
            {
                throw new ArgumentNullException("propertyLambda");
            }

            var lambda = propertyLambda.Body as MemberExpression;
            if (lambda == null)
            {
                throw new ArgumentException(string.Format("Expression '{0}' refers to a method, not a property.", propertyLambda.ToString()));
            }

            PropertyInfo propInfo = lambda.Member as PropertyInfo;
            if (propInfo == null)
            {
                throw new ArgumentException(string.Format("Expression '{0}' refers to a field, not a property.", propertyLambda.ToString()));
            }

            // The handler compares only the property name, so any PropertyChanged with that name
            // triggers the callback, whatever its sender.
            var handler = new PropertyChangedEventHandler(
                    (sender, args) =>
                    {
                        if (args.PropertyName == propInfo.Name && callback != null)
                            callback();
                    });

            viewModel.PropertyChanged += handler;
            // Recorded so ClearAllBindings can detach it; the handler keeps viewModel and callback
            // alive until then.
            propertyChangedEventHandlers.Add(new ViewModel.Tuple<BaseVM, PropertyChangedEventHandler>(viewModel, handler));
            if (updateRegardless && callback != null)
                callback();
        }

        /// <summary>
        /// Same as the lambda overload, except the name string is not checked against any real
        /// property, so a wrong name never fires.
        /// </summary>
        public void Bind<TViewModel>(TViewModel viewModel, string property, EventDelegate.Callback callback) where TViewModel : BaseVM
        {
            var handler = new PropertyChangedEventHandler(
                    (sender, args) =>
                    {
                        if (args.PropertyName == property && callback != null)
                            callback();
                    });

            viewModel.PropertyChanged += handler;
            propertyChangedEventHandlers.Add(new ViewModel.Tuple<BaseVM, PropertyChangedEventHandler>(viewModel, handler));
        }

        /// <summary>
        /// Copies a view-model property into a field of this view, once right away and again on
        /// each change. For example, BindValue(vm, v =&gt; v.gold, () =&gt; gold) sets this view's
        /// gold field whenever "gold" changes. The target must be a field found on GetType(), so a
        /// property target throws ArgumentException.
        /// </summary>
        public void BindValue<TViewModel, TProperty>(TViewModel viewModel,
            Expression<Func<TViewModel, TProperty>> propertyLambda, Expression<Func<TProperty>> targetExpression)
            where TViewModel : BaseVM
        {
            if (propertyLambda == null)
            {
                throw new ArgumentNullException("propertyLambda");
            }

            var lambda = propertyLambda.Body as MemberExpression;
            if (lambda == null)
            {
                throw new ArgumentException(string.Format("Expression '{0}' refers to a method, not a property.", propertyLambda.ToString()));
            }
            PropertyInfo propInfo = lambda.Member as PropertyInfo;
            if (propInfo == null)
            {
                throw new ArgumentException(string.Format("Expression '{0}' refers to a field, not a property.", propertyLambda.ToString()));
            }

            MemberExpression memberExpression = targetExpression.Body as MemberExpression;
            // Looks the field up on the runtime type, so fields declared in the subclass are
            // found, public or not.
            FieldInfo targetField = GetType().GetField(memberExpression.Member.Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if ((object)targetField == null)
            {
                throw new ArgumentException(string.Format("Expression '{0}' does not match any fields in class '{1}'", memberExpression.Member.Name, GetType().Name));
            }

            var handler = new PropertyChangedEventHandler(
                    (sender, args) =>
                    {
                        if (args.PropertyName == propInfo.Name)
                        {
                            // The value is read back from the property at event time rather than
                            // taken from the event arguments.
                            TProperty t = (TProperty)propInfo.GetValue(viewModel, null);
                            targetField.SetValue(this, t);
                        }
                    });

            viewModel.PropertyChanged += handler;
            propertyChangedEventHandlers.Add(new ViewModel.Tuple<BaseVM, PropertyChangedEventHandler>(viewModel, handler));

            // The first copy is done after the handler is attached.
            var setValue = (TProperty)propInfo.GetValue(viewModel, null);
            targetField.SetValue(this, setValue);
        }


        /// <summary>
        /// An empty sfx skips sound setup. Otherwise an existing UIPlaySound is reused or one is
        /// added, and its clip is loaded from Resources by that path; if the load fails, the clip
        /// is null.
        /// </summary>
        public void Bind(UIButton btn, EventDelegate.Callback cb, string sfx = "07_sfx/sfx generic click")
        {
            if (btn == null)
                return;

            if (btn != null && sfx != string.Empty)
            {
                var playsfx = btn.GetComponent<UIPlaySound>();
                if (playsfx == null)
                {
                    playsfx = btn.gameObject.AddComponent<UIPlaySound>();
                }
                playsfx.audioClip = Resources.Load(sfx) as AudioClip;
            }

            btn.Bind(cb);
            // Unbind gets the same cb instance, so the callback is removed from the button by
            // reference.
            Action onDispose = () =>
            {
                btn.Unbind(cb);
            };

            OnDispose += onDispose;
        }

        /// <summary>
        /// The handler returned by the widget's BindEnable is kept so it can be detached from
        /// viewModel on dispose.
        /// </summary>
        public void BindEnable<TViewModel, TProperty>(UIButton btn, TViewModel viewModel, Expression<Func<TViewModel, TProperty>> propertyLambda) where TViewModel : BaseVM
        {
            var handler = btn.BindEnable(viewModel, propertyLambda);
            Action onDispose = () =>
            {
                viewModel.PropertyChanged -= handler;
            };

            OnDispose += onDispose;
        }

        /// <summary>
        /// The button runs a wrapper that calls CallWithFade, and the wrapper, not cb, is what gets
        /// unbound on dispose.
        /// </summary>
        public void BindWithFade(UIButton btn, EventDelegate.Callback cb, bool fadeOut, bool fadeIn, string sfx = "07_sfx/sfx generic click")
        {
            EventDelegate.Callback cbWithFade = () =>
            {
                CallWithFade(cb, fadeOut, fadeIn);
            };

            if (btn != null && sfx != string.Empty)
            {
                var playsfx = btn.GetComponent<UIPlaySound>();
                if (playsfx == null)
                {
                    playsfx = btn.gameObject.AddComponent<UIPlaySound>();
                }
                playsfx.audioClip = Resources.Load(sfx) as AudioClip;
            }

            btn.Bind(cbWithFade);
            Action onDispose = () =>
            {
                btn.Unbind(cbWithFade);
            };

            OnDispose += onDispose;
        }

        /// <summary>
        /// Clicks run cb inside CallWithLoading, which puts the connecting panel up around it.
        /// </summary>
        public void BindWithLoading(UIButton btn, EventDelegate.Callback cb)
        {
            EventDelegate.Callback cbWithLoading = () =>
            {
                CallWithLoading(cb);
            };
            btn.Bind(cbWithLoading);
            Action onDispose = () =>
            {
                btn.Unbind(cbWithLoading);
            };

            OnDispose += onDispose;
        }

        /// <summary>
        /// This and the label, text, sprite and texture overloads share one pattern: a null widget
        /// is ignored, the widget's own Bind returns a PropertyChanged handler, and an undo action
        /// detaching it is added to OnDispose.
        /// </summary>
        public void Bind<TViewModel, TProperty>(GameObject obj, TViewModel viewModel, Expression<Func<TViewModel, TProperty>> propertyLambda) where TViewModel : BaseVM
        {
            if (obj == null)
                return;

            var handler = obj.Bind(viewModel, propertyLambda);
            Action onDispose = () =>
            {
                viewModel.PropertyChanged -= handler;
            };

            OnDispose += onDispose;
        }

        public void Bind<TViewModel, TProperty>(UILabel label, TViewModel viewModel, Expression<Func<TViewModel, TProperty>> propertyLambda, bool localize = true, bool updateRegardless = false, bool usekeyPopTextWhenChange = false) where TViewModel : BaseVM
        {
            if (label == null)
                return;

            var handler = label.Bind(viewModel, propertyLambda, localize, updateRegardless, usekeyPopTextWhenChange);
            Action onDispose = () => { viewModel.PropertyChanged -= handler; };

            OnDispose += onDispose;
        }

        public void Bind<TViewModel, TProperty>(UnityEngine.UI.Text label, TViewModel viewModel, Expression<Func<TViewModel, TProperty>> propertyLambda, bool localize = true) where TViewModel : BaseVM
        {
            if (label == null)
                return;

            var handler = label.Bind(viewModel, propertyLambda, localize);
            Action onDispose = () => { viewModel.PropertyChanged -= handler; };

            OnDispose += onDispose;
        }

        public void Bind<TViewModel, TProperty>(UISprite sprite, TViewModel viewModel, Expression<Func<TViewModel, TProperty>> propertyLambda, bool updateRegardless = false) where TViewModel : BaseVM
        {
            // Delegates with no converter and no change callback.
            Bind(sprite, viewModel, propertyLambda, null, null, updateRegardless);
        }

        /// <summary>
        /// convert turns the value into the sprite name (null: the value's text, through
        /// Language); onChange runs after each update of the sprite.
        /// </summary>
        public void Bind<TViewModel, TProperty>(UISprite sprite, TViewModel viewModel, Expression<Func<TViewModel, TProperty>> propertyLambda, Func<TProperty, string> convert, EventDelegate.Callback onChange, bool updateRegardless = false) where TViewModel : BaseVM
        {
            if (sprite == null)
                return;

            var handler = sprite.Bind(viewModel, propertyLambda, updateRegardless, convert, onChange);
            Action onDispose = () => { viewModel.PropertyChanged -= handler; };

            OnDispose += onDispose;
        }

        public void Bind<TViewModel, TProperty>(UITexture texture, TViewModel viewModel, Expression<Func<TViewModel, TProperty>> propertyLambda) where TViewModel : BaseVM
        {
            if (texture == null)
                return;

            var handler = texture.Bind(viewModel, propertyLambda);
            Action onDispose = () => { viewModel.PropertyChanged -= handler; };

            OnDispose += onDispose;
        }

        /// <summary>
        /// Same sound setup as the button overload, with a different default clip path.
        /// </summary>
        public void Bind(UIToggle input, EventDelegate.Callback cb, string sfx = "07_sfx/click")
        {
            if (input != null && sfx != string.Empty)
            {
                var playsfx = input.GetComponent<UIPlaySound>();
                if (playsfx == null)
                {
                    playsfx = input.gameObject.AddComponent<UIPlaySound>();
                }
                playsfx.audioClip = Resources.Load(sfx) as AudioClip;
            }

            input.Bind(cb);
            Action onDispose = () =>
            {
                input.Unbind(cb);
            };

            OnDispose += onDispose;
        }

        /// <summary>
        /// The same str and cb pair is passed to Unbind on dispose.
        /// </summary>
        public void Bind(UIInput input, string str, EventDelegate.Callback cb)
        {
            input.Bind(str, cb);
            Action onDispose = () =>
            {
                input.Unbind(str, cb);
            };

            OnDispose += onDispose;
        }

        /// <summary>
        /// Binds the input to a string property of the view model; the action returned by BindInput
        /// is what gets unbound later.
        /// </summary>
        public void Bind<TViewModel>(UIInput input, string str, TViewModel viewModel, Expression<Func<TViewModel, string>> propertyLambda) where TViewModel : BaseVM
        {
            var bindAction = input.BindInput(str, viewModel, propertyLambda);
            Action onDispose = () =>
            {
                input.Unbind(str, bindAction);
            };

            OnDispose += onDispose;
        }

        /// <summary>
        /// convert and onChange go straight to the slider's own Bind; the action it returns is
        /// unbound on dispose.
        /// </summary>
        public void Bind<TViewModel>(UISliderCombo input, TViewModel viewModel, Expression<Func<TViewModel, int>> propertyLambda, Func<int, int> convert = null, EventDelegate.Callback onChange = null) where TViewModel : BaseVM
        {
            var bindAction = input.Bind(viewModel, propertyLambda, convert, onChange);
            Action onDispose = () =>
            {
                input.Unbind(bindAction);
            };

            OnDispose += onDispose;
        }

        /// <summary>
        /// Binds the map to a Vector2 property; the returned action is what gets unbound.
        /// </summary>
        public void Bind<TViewModel>(UIMap map, TViewModel viewModel, Expression<Func<TViewModel, Vector2>> propertyLambda) where TViewModel : BaseVM
        {
            var bindAction = map.Bind(viewModel, propertyLambda);
            Action onDisapose = () =>
            {
                map.Unbind(bindAction);
            };

            OnDispose += onDisapose;
        }

        /// <summary>
        /// The target is activated first, because GetComponentsInChildren skips inactive objects by
        /// default and would otherwise miss its panels. Every panel found reuses or gets a
        /// UIPanelFadeIn, and each one runs the chosen mode with the given times.
        /// </summary>
        public void AddFadeInToPanel(UIPanelFadeIn.Mode mode = UIPanelFadeIn.Mode.FadeIn, float _fadeOutTime = 0.15f, float _fadeInTime = 0.15f, GameObject target = null)
        {
            if(target == null)
            {
                target = this.gameObject;
            }

            target.SetActive(true);

            UIPanel[] panels = target.GetComponentsInChildren<UIPanel>();
            for (int i = 0; i < panels.Length; i++)
            {
                UIPanelFadeIn fade = panels[i].gameObject.GetComponent<UIPanelFadeIn>();
                if (fade == null)
                {
                    fade = panels[i].gameObject.AddComponent<UIPanelFadeIn>();
                }

                switch (mode)
                {
                    case UIPanelFadeIn.Mode.FadeIn:
                    {
                        fade.FadeIn(_fadeInTime);
                    } break;
                    case UIPanelFadeIn.Mode.FadeOut:
                    {
                        fade.FadeOut(_fadeOutTime);
                    } break;
                    case UIPanelFadeIn.Mode.FadeOutIn:
                    {
                        fade.FadeOutIn(_fadeOutTime, _fadeInTime);
                    } break;
                }
            }
        }

        /// <summary>
        /// Destroying the GameObject triggers OnDestroy, which disposes the view if that has not
        /// happened yet.
        /// </summary>
        void Close()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// Enabling or disabling the component only affects this script's per-frame callbacks; the
        /// GameObject stays active.
        /// </summary>
        public void Activate()
        {
            enabled = true;
        }

        public void Deactivate()
        {
            enabled = false;
        }

        /// <summary>
        /// DontDestroyOnLoad only applies to root objects, so the view is detached from its parent
        /// first.
        /// </summary>
        void OnSceneLoadStart()
        {
            gameObject.transform.parent = null;
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// Only views on the "NGUI" layer are reparented, and only if an object tagged "UIRoot"
        /// exists after the load.
        /// </summary>
        void OnSceneLoadEnd()
        {
            if (LayerMask.LayerToName(gameObject.layer) == "NGUI")
            {
                var uiRoot = GameObject.FindWithTag("UIRoot");
                if (uiRoot != null)
                {
                    Helpers.SetParent(transform, uiRoot.transform, true, true, true, true);
                }
            }
        }

        public void CallWithFadeOut(EventDelegate.Callback callback)
        {
            StartCoroutine(CallbackWithFadeOut(callback));
        }

        /// <summary>
        /// With the default time, panels fade for 0.15s and the callback runs after 0.3s, which
        /// leaves an extra 0.15s after the fade.
        /// </summary>
        IEnumerator CallbackWithFadeOut(EventDelegate.Callback callback)
        {
            float fadeOutTime = 0.15f;
            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeOut, fadeOutTime);
            yield return new WaitForSeconds(fadeOutTime + 0.15f);
            callback();
        }

        public void CallWithFade(EventDelegate.Callback callback, bool fadeOut = true, bool fadeIn = true, float fadeOutTime = 0.15f, float fadeInTime = 0.4f)
        {
            StartCoroutine(CallbackWithFade(callback, fadeOut, fadeIn, fadeOutTime, fadeInTime));
        }

        /// <summary>
        /// With the defaults: one fixed-update wait, then CreateFadeIn(0.15) and a 0.3s wait, then
        /// the callback, then CreateFadeOut(0.4) and a 0.4s wait. A skipped phase is replaced by
        /// one fixed-update wait.
        /// </summary>
        IEnumerator CallbackWithFade(EventDelegate.Callback callback, bool fadeOut, bool fadeIn, float fadeOutTime = 0.15f, float fadeInTime = 0.4f)
        {
            yield return new WaitForFixedUpdate();

            if (fadeOut)
            {
                PanelFadeVM.CreateFadeIn(fadeOutTime);
                yield return new WaitForSeconds(fadeOutTime + 0.15f);
            }
            else
                yield return new WaitForFixedUpdate();
    
            callback();

            if (fadeIn)
            {
                PanelFadeVM.CreateFadeOut(fadeInTime);
                yield return new WaitForSeconds(fadeInTime);
            }
            else
                yield return new WaitForFixedUpdate();
        }

        public void CallWithLoading(EventDelegate.Callback callback)
        {
            StartCoroutine(CallbackWithLoading(callback));
        }

        /// <summary>
        /// The connecting panel is shown one fixed-update step before the callback runs, and it is
        /// hidden as soon as the callback returns.
        /// </summary>
        IEnumerator CallbackWithLoading(EventDelegate.Callback callback)
        {
            ViewModel.BaseVM.Instance<PanelConnectingVM>().Show();
            yield return new WaitForFixedUpdate();

            callback();
                        ViewModel.BaseVM.Instance<PanelConnectingVM>().Hide();
        }


        /// <summary>
        /// Deactivating the GameObject also stops any coroutines running on this view, such as a
        /// pending CallWithFade.
        /// </summary>
        protected void UpdateShowHide()
        {
            gameObject.SetActive(!viewModel.hide);
        }

        /// <summary>
        /// Passes the quit to the view model, if there is one.
        /// </summary>
        private void OnApplicationQuit()
        {
            if (viewModel != null)
            {
                viewModel.ApplicationQuits();
            }
        }
    }
}
