namespace ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Reflection;
    using UnityEngine;
    using View;

    /// <summary>
    /// Base view model, registered with VMManager on construction and deregistered on the first
    /// Dispose.
    /// </summary>
    public abstract class BaseVM : ChangeNotifier, IDisposable
    {
        private bool _closed;

        public bool closed
        {
            get
            {
                return this._closed;
            }
            set
            {
                this.SetProperty(ref this._closed, value, () => this.closed);
            }
        }

        private bool _hide;

        public bool hide
        {
            get
            {
                return this._hide;
            }
            set
            {
                this.SetProperty(ref this._hide, value, () => this.hide);
            }
        }

        private bool disposed;

        private bool _applicationQuits;

        public bool applicationQuits
        {
            get
            {
                return this._applicationQuits;
            }
            set
            {
                this.SetProperty(ref this._applicationQuits, value, () => this.applicationQuits);
            }
        }

        protected Action eventRemoveHandler;

        /// <summary>
        /// A list that contains field changed and its handler
        /// </summary>
        protected List<Tuple<Model.CbDocument, Model.Document.FieldChangedEventHashHandler>> fieldHandlers
            = new List<Tuple<Model.CbDocument, Model.Document.FieldChangedEventHashHandler>>();

        /// <summary>
        /// A list that contains property changed and its handler
        /// </summary>
        protected List<Tuple<BaseVM, System.ComponentModel.PropertyChangedEventHandler>> propertyChangedEventHandlers
            = new List<Tuple<BaseVM, System.ComponentModel.PropertyChangedEventHandler>>();

        /// <summary>
        /// Class constructor.
        /// </summary>
        public BaseVM(VMBundle pParameterBundle = null)
        {
            VMManager.RegisterType(this, this.GetType());
        }

        #region [Method]
        public View.BaseView view;

        /// <summary>
        /// Subscribes the dispose event that will occurs at calling baseVM's dispose.
        /// </summary>
        /// <param name="e">The event that will be called at dispose</param>
        public void SubscribeDisposeEvent(Action e)
        {
            // A null action is rejected here at subscription, rather than failing later when the
            // actions run.
            if (e == null)
            {
                throw new ArgumentNullException("myEvent");
            }
            // Subscribed actions run once at the next ClearBindings and are then dropped.
            eventRemoveHandler += e;
        }

        /// <summary>
        /// Dispose this baseVM
        /// </summary>
        public virtual void Dispose()
        {
            // The flag makes repeat calls no-ops, so deregistering and clearing happen only once.
            if (!this.disposed)
            {
                VMManager.DeregisterType(this, this.GetType());
                this.ClearBindings();
                this.disposed = true;
            }
        }

        public void ClearBindings()
        {
            // Handlers are detached before the lists are cleared. Clearing first would leave
            // documents and notifiers calling into this model.
            foreach (Tuple<Model.CbDocument, Model.Document.FieldChangedEventHashHandler> tuple in this.fieldHandlers)
            {
                tuple.Item1.FieldChanged -= tuple.Item2;
            }

            this.fieldHandlers.Clear();

            foreach (Tuple<ChangeNotifier, System.ComponentModel.PropertyChangedEventHandler> tuple in this.changeHandlers)
            {
                tuple.Item1.PropertyChanged -= tuple.Item2;
            }

            this.changeHandlers.Clear();

            // Dispose actions run after the handlers are detached, and the delegate is reset so
            // each one runs only once.
            if (this.eventRemoveHandler != null)
            {
                this.eventRemoveHandler();
            }

            this.eventRemoveHandler = null;
        }

        /// <summary>
        /// Creates a view model of type T and a view model passed as a Bundle data (if provided).
        /// </summary>
        /// <typeparam name="T">Type of the view model to handle.</typeparam>
        /// <param name="parameterBundle">View model handled as a parameter.</param>
        /// <returns>Handled view model of type T.</returns>
        protected static T CreateViewModel<T>(VMBundle parameterBundle = null) where T : BaseVM
        {
            // T needs a public constructor taking a VMBundle. Otherwise GetConstructor returns
            // null and this line throws.
            T vm = (T)typeof(T).GetConstructor(new Type[] { typeof(VMBundle) }).Invoke(new object[] { parameterBundle });
            object[] attrs = typeof(T).GetCustomAttributes(typeof(ViewModelAttribute), false);

            // Returns null when T has no ViewModelAttribute, its view type has no ViewAttribute,
            // or the prefab root has no BaseView. A missing prefab throws instead.
            if (attrs == null || attrs.Length == 0)
            {
                return null;
            }

            if (attrs[0] == null)
            {
                return null;
            }

            ViewModelAttribute attr = (ViewModelAttribute)attrs[0];
            object[] uiAttrs = attr.viewType.GetCustomAttributes(typeof(View.ViewAttribute), false);
            if (uiAttrs == null || uiAttrs.Length == 0)
            {
                return null;
            }

            if (uiAttrs[0] == null)
            {
                return null;
            }

            View.ViewAttribute viewAttr = (View.ViewAttribute)uiAttrs[0];
            GameObject go = (GameObject)UnityEngine.Resources.Load(viewAttr.PrefabURL);
            if (go == null)
            {
                throw new NullReferenceException(string.Format("Couldn't find prefab at {0}", viewAttr.PrefabURL));
            }

            var v = (GameObject)GameObject.Instantiate(go, Vector3.zero, Quaternion.identity);
            // Only views on the layer named "NGUI" go under a UIRoot on that layer, keeping the
            // prefab's local transform. Others stay at the scene root.
            if (LayerMask.LayerToName(v.layer) == "NGUI")
            {
                UIRoot[] roots = GameObject.FindObjectsOfType<UIRoot>();
                foreach (var r in roots)
                {
                    if (r.gameObject.layer == v.layer)
                    {
                        v.transform.parent = r.transform;
                        v.transform.localPosition = go.transform.localPosition;
                        v.transform.localScale = go.transform.localScale;
                        v.transform.localRotation = go.transform.localRotation;
                        break;
                    }
                }
            }
            BaseView bv = v.GetComponent<BaseView>();
            if (bv != null)
            {
                vm.view = bv;
                // view is assigned first, so it is already set when BindVM runs.
                bv.BindVM(vm);
                return vm;
            }

            return null;
        }

        /// <summary>
        /// Moves the view under the first object with the tag and resets its local transform.
        /// Nothing happens if no object has the tag.
        /// </summary>
        public void AssignRoot(string tagOfUIRoot = "3DRoot")
        {
            GameObject v = this.view.gameObject;
            var uiRoot = GameObject.FindWithTag(tagOfUIRoot);
            if (uiRoot != null)
            {
                v.transform.parent = uiRoot.transform;
                v.transform.localPosition = Vector3.zero;
                v.transform.localScale = Vector3.one;
                v.transform.localRotation = Quaternion.identity;
            }
        }

        /// <summary>
        /// Static method that returns an instance to the requested view model.
        /// </summary>
        public static T Instance<T>(bool createIfNull = true) where T : BaseVM
        {
            // Closed view models are filtered out, so after Close a new instance is created. The
            // result is null when createIfNull is false and none is open, or when creation returns
            // null.
            T vm = VMManager.ResolveSingle<T>(e => !e.closed);
            if (vm == null && createIfNull)
            {
                vm = BaseVM.CreateViewModel<T>(null);
            }

            return vm;
        }

        /// <summary>
        /// Method to handle close view model.
        /// </summary>
        public virtual void Close()
        {
            if (!this.closed)
            {
                // closed is set while the bindings are still attached; Dispose then detaches them.
                this.closed = true;
                this.Dispose();
            }
        }

        public void FadeOutNClose()
        {
            // Close is handed to the view as the fade-out callback rather than called here.
            this.CallWithFadeOut(this.Close);
        }

        /// <summary>
        /// Method to handle updates on the view model.
        /// </summary>
        /// <param name="deltaTime">Difference between frames.</param>
        public virtual void Update(float deltaTime)
        {
        }

        /// <summary>
        /// Calls the passed action after fading out the view
        /// </summary>
        /// <param name="action">Action to call</param>
        public void CallWithFadeOut(Action action)
        {
            // A null action is ignored, and then no transition runs at all.
            if (action != null)
            {

                EventDelegate.Callback callback = () =>
                {
                    action();
                };
                this.view.CallWithFadeOut(callback);
            }
        }

        public void CallWithFade(Action action, bool fadeOut = true, bool fadeIn = true, float fadeOutTime = 0.15f, float fadeInTime = 0.4f)
        {
            // As with the fade-out, a null action skips the whole transition. The times are passed
            // to the view unchanged.
            if (action != null)
            {
                EventDelegate.Callback callback = () =>
                {
                    action();
                };
                this.view.CallWithFade(callback, fadeOut, fadeIn, fadeOutTime, fadeInTime);
            }
        }

        /// <summary>
        /// Calls the passed action through the view's loading transition
        /// </summary>
        /// <param name="action">Action to call</param>
        public void CallWithLoading(Action action)
        {
            if (action != null)
            {
                EventDelegate.Callback callback = () =>
                {
                    action();
                };
                this.view.CallWithLoading(callback);
            }
        }

        /// <summary>
        /// This triggers the show call of all tied BaseViews.
        /// </summary>
        public virtual void Show()
        {
            // Only the flag changes here; the actual showing is left to whatever observes hide.
            this.hide = false;
        }

        /// <summary>
        /// This triggers the hide call of all tied BaseViews.
        /// </summary>
        public virtual void Hide()
        {
            this.hide = true;
        }

        public void ApplicationQuits()
        {
            this.applicationQuits = true;
        }
        #endregion
    }
}
