/*
 * Base class for the ZeroFormatter-serialized model documents that defers property-change notices.
 * A setter stores the value and queues the property name. The first queued name subscribes a
 * handler to MFDataContext.Instance.NotifyChanges. When that event fires, the handler
 * unsubscribes, clears the flag and raises OnPropertyChanged for each queued name, so listeners
 * hear of a change only then, not at assignment.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Linq;
using ZeroFormatter;
using DataContext;

namespace Model {
    [ZeroFormattable]
    public abstract class Document : ChangeNotifier {
        public  delegate void FieldChangedEventHashHandler(object sender, HashSet<string> changedEventArgsHash);
        public event FieldChangedEventHashHandler FieldChanged;
        /// <summary>
        /// True while the handler is subscribed to NotifyChanges, that is, from the first queued
        /// name until the event fires.
        /// </summary>
        bool changed = false;
        HashSet<String> _changedEventArgsHash;
        /// <summary>
        /// Created on first read, so the getter never returns null; assigning null makes the next
        /// read start a new empty set.
        /// </summary>
        HashSet<String> changedEventArgsHash {
            get {
                if (_changedEventArgsHash == null) {
                    _changedEventArgsHash = new HashSet<String>();
                }
                return _changedEventArgsHash;
            }
            set {_changedEventArgsHash = value;}
        }
        /// <summary>
        /// Takes and empties the queue, then raises OnPropertyChanged once per taken name; a name
        /// set several times in one batch is reported only once, and a name queued meanwhile waits
        /// for the next batch.
        /// </summary>
        protected void CallDelayedPropertyChanged() {
            if (changedEventArgsHash.Count > 0) {
                // Copying before clearing lets OnPropertyChanged handlers queue new names without
                // altering the set being iterated.
                var pending = changedEventArgsHash.ToList();
                changedEventArgsHash.Clear();
                foreach(var tmp in pending) {
                    OnPropertyChanged(tmp);
                }
            }
        }

        /// <summary>
        /// Adds the name and, only for the first name of a batch, subscribes the handler; later
        /// calls in the same batch just add to the set.
        /// </summary>
        protected void OnDelayedPropertyChanged (string fieldName) {
            if (!changedEventArgsHash.Contains(fieldName)) changedEventArgsHash.Add(fieldName);
            if (!changed) {
                changed = true;
                MFDataContext.Instance.NotifyChanges += SubsribeOnDelayedPropertyChanged;
            }
        }

        /// <summary>
        /// Runs on NotifyChanges: unsubscribes and resets the flag, then raises the queued names,
        /// so a change made meanwhile starts a new batch.
        /// </summary>
        void SubsribeOnDelayedPropertyChanged() {
            MFDataContext.Instance.NotifyChanges -= SubsribeOnDelayedPropertyChanged;
            changed = false;
            CallDelayedPropertyChanged();
        }

        /// <summary>
        /// Same queueing, but the name comes from a lambda such as () =&gt; attackerId, whose body
        /// must be a plain member access; any other body throws ArgumentException before anything
        /// is queued.
        /// </summary>
        protected void OnDelayedPropertyChanged<T> (Expression<Func<T>> selectorExpression) {
            if (selectorExpression == null) throw new ArgumentNullException("selectorExpression");
            MemberExpression body = selectorExpression.Body as MemberExpression;
            if (body == null) throw new ArgumentException("The body must be a member expression");
            changedEventArgsHash.Add(body.Member.Name);
            if (!changed) {
                changed = true;
                MFDataContext.Instance.NotifyChanges += SubsribeOnDelayedPropertyChanged;
            }
        }

        /// <summary>Установка свойства без вызова событий.</summary>
        private bool SetPropertySilence<T>(ref T storage, T value, String propertyName) {
            if (Object.Equals(storage, value)) return false;
            storage = value;
            return true;
        }
        /// <summary>Сеттер свойства, с уведомлением его имени.</summary>
        protected bool SetDelayedProperty<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] String propertyName = null) {
            // Returns false and queues nothing when the default comparer finds the values equal;
            // for lists and arrays that is reference equality, so editing one in place raises no
            // notice.
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            if (SetPropertySilence(ref field, value, propertyName)) {
                OnDelayedPropertyChanged(propertyName);
            }
            return true;
        }
        /// <summary>Сеттер свойства, с уведомлением через селектор.</summary>
        protected bool SetDelayedProperty<T>(ref T field, T value, Expression<Func<T>> selectorExpression) {
            // The equality check runs before the selector is validated, so an unchanged value
            // returns false even with a null or non-member selector.
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            if (selectorExpression == null) throw new ArgumentNullException("selectorExpression");
            MemberExpression body = selectorExpression.Body as MemberExpression;
            if (body == null) throw new ArgumentException("The body must be a member expression");
            if (SetPropertySilence(ref field, value, body.Member.Name)) {
                OnDelayedPropertyChanged(selectorExpression);
            }
            return true;
        }

        public virtual void OnFieldChanged(string fieldName) {
            OnDelayedPropertyChanged(fieldName);
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy: the clone shares reference fields, including the
        /// pending-name set, and starts with the same FieldChanged subscribers and changed flag.
        /// </summary>
        public object Clone() {
            return MemberwiseClone();
        }
    }
}
