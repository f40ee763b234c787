/*
 * Implements INotifyPropertyChanged as a base class and adds helpers that connect change events
 * between instances. Setters call SetProperty, which stores a value and raises PropertyChanged
 * only when it differs. The expression overloads turn a lambda such as () => Name into the string
 * "Name". BindValue and the Bind overloads subscribe handlers on another ChangeNotifier, record
 * each notifier and handler pair in changeHandlers, and return the handler so it can later be
 * passed to Unbind. PercolateNotification instead re-raises another instance's events through this
 * one and records nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Reflection;

using ViewModel;

public abstract class ChangeNotifier : INotifyPropertyChanged
{
    protected ChangeNotifier()
    {
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Accepts only a lambda whose body is a plain member access. For example, () =&gt; Count
    /// yields "Count". A null lambda throws ArgumentNullException, and any other body, such as a
    /// method call, throws ArgumentException.
    /// </summary>
    protected void OnPropertyChanged<T>(Expression<Func<T>> selectorExpression)
    {
        if (selectorExpression == null)
        {
            throw new ArgumentNullException("selectorExpression");
        }
        MemberExpression body = selectorExpression.Body as MemberExpression;
        if (body == null)
        {
            throw new ArgumentException("The body must be a member expression");
        }
        OnPropertyChanged(body.Member.Name);
    }

    protected void OnPropertyChanged(String propertyName)
    {
        // Take a copy to prevent thread issues
        PropertyChangedEventHandler handler = this.PropertyChanged;
        if (handler != null)
        {
            // The sender is this instance, unlike PercolateNotification, which passes the original
            // sender on.
            handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Returns true and raises PropertyChanged only when value differs from storage. The compiler
    /// fills propertyName with the calling member's name, so a setter can call SetProperty(ref _x,
    /// value) without naming itself.
    /// </summary>
    protected bool SetProperty<T>(ref T storage, T value, [System.Runtime.CompilerServices.CallerMemberName] String propertyName = null)
    {
        // object.Equals treats two nulls as equal and otherwise calls the type's Equals. A
        // different array or list with the same contents therefore still counts as a change.
        if (object.Equals(storage, value))
        {
            return false;
        }

        storage = value;
        OnPropertyChanged(propertyName);

        return true;
    }

    /// <summary>
    /// Validates the lambda the same way as the expression overload of OnPropertyChanged, then
    /// defers to the string-name overload, so the return value means the same thing.
    /// </summary>
    protected bool SetProperty<T>(ref T property, T value, Expression<Func<T>> selectorExpression)
    {
        if (selectorExpression == null)
        {
            throw new ArgumentNullException("selectorExpression");
        }
        MemberExpression body = selectorExpression.Body as MemberExpression;
        if (body == null)
        {
            throw new ArgumentException("The body must be a member expression");
        }
        return SetProperty(ref property, value, body.Member.Name);
    }

    /// <summary>
    /// Holds one entry per subscription made through BindValue and the Bind overloads, pairing the
    /// source notifier with its handler. Unbind removes entries. The field is protected, so derived
    /// classes can read it.
    /// </summary>
    protected List<ViewModel.Tuple<ChangeNotifier, PropertyChangedEventHandler>> changeHandlers = new List<ViewModel.Tuple<ChangeNotifier, PropertyChangedEventHandler>>();
    
    /// <summary>
    /// The forwarding lambda is neither returned nor stored in changeHandlers. While the child
    /// holds it, the child keeps a reference to this instance.
    /// </summary>
    public void PercolateNotification(ChangeNotifier notifier)
    {
        if (notifier == null)
        {
            throw new ArgumentNullException("notifier");
        }
        
        notifier.PropertyChanged += (sender, e) =>
        {
            // The handler is read when the child's event fires, so listeners added to this
            // instance later still receive forwarded events.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        };
    }
    
    /// <summary>
    /// Copies a property on notifier into a property of this instance, one way only. For example,
    /// BindValue(src, s =&gt; s.Level, () =&gt; Level) sets this.Level from src.Level now, and
    /// again whenever src raises PropertyChanged for "Level". The source must be a property, not a
    /// field or a method.
    /// </summary>
    public PropertyChangedEventHandler BindValue<TChangeNotifier, TProperty>(TChangeNotifier notifier, Expression<Func<TChangeNotifier, TProperty>> propertyLambda, Expression<Func<TProperty>> targetExpression) where TChangeNotifier : ChangeNotifier
    {
        if (propertyLambda == null)
        {
            throw new ArgumentNullException("propertyLambda");
        }
        
        MemberExpression body = propertyLambda.Body as MemberExpression;
        if (body == null)
        {
            throw new ArgumentException(string.Format("Expression '{0}' refers to a method, not a property.", propertyLambda.ToString()));
        }
        PropertyInfo propInfo = body.Member as PropertyInfo;
        if (propInfo == null)
        {
            throw new ArgumentException(string.Format("Expression '{0}' refers to a field, not a property.", propertyLambda.ToString()));
        }

        MemberExpression executor = targetExpression.Body as MemberExpression;
        // Only the member name is taken from targetExpression. GetProperty looks it up on the
        // runtime type, so it must name a public instance property of this object.
        PropertyInfo targetProperty = GetType().GetProperty(executor.Member.Name);
        if (targetProperty == null)
        {
            throw new ArgumentException(string.Format("Expression '{0}' does not match any properties in class '{1}'", executor.Member.Name, GetType().Name));
        }

        PropertyChangedEventHandler handler = (sender, args) =>
        {
            // Uses an ordinal comparison, so an event whose PropertyName differs in case, or is
            // null, copies nothing.
            if (args.PropertyName == propInfo.Name)
            {
                TProperty newValue = (TProperty)propInfo.GetValue(notifier, null);
                targetProperty.SetValue(this, newValue, null);
            }
        };

        // The current value is copied once up front, so the target matches the source immediately
        // instead of waiting for the next change event.
        TProperty currentValue = (TProperty)propInfo.GetValue(notifier, null);

        notifier.PropertyChanged += handler;
        changeHandlers.Add(new ViewModel.Tuple<ChangeNotifier, PropertyChangedEventHandler>(notifier, handler));

        targetProperty.SetValue(this, currentValue, null);

        return handler;
    }

    // One-Direction Bindings
    public void Bind(ChangeNotifier notifier, PropertyChangedEventHandler handler)
    {
        // Subscribes the caller's handler unchanged, with no filtering by property, and records
        // the pair so Unbind can find it.
        if (notifier == null)
        {
            throw new ArgumentNullException("notifier");
        }

        if (handler == null)
        {
            throw new ArgumentNullException("handler");
        }
        
        notifier.PropertyChanged += handler;
        changeHandlers.Add(new ViewModel.Tuple<ChangeNotifier, PropertyChangedEventHandler>(notifier, handler));
    }

    /// <summary>
    /// Runs customCallback whenever notifier raises PropertyChanged with exactly this name. A null
    /// notifier fails at the subscription with NullReferenceException. A null callback fails only
    /// when a matching event arrives.
    /// </summary>
    public PropertyChangedEventHandler Bind<TChangeNotifier>(TChangeNotifier notifier, string property, EventDelegate.Callback customCallback) where TChangeNotifier : ChangeNotifier
    {
        PropertyChangedEventHandler handler = (sender, args) =>
        {
            if (args.PropertyName == property)
            {
                customCallback();
            }
        };

        notifier.PropertyChanged += handler;
        changeHandlers.Add(new ViewModel.Tuple<ChangeNotifier, PropertyChangedEventHandler>(notifier, handler));

        return handler;
    }

    /// <summary>
    /// Works like the string overload, but the name comes from a property lambda validated as in
    /// BindValue, so a misspelled property fails at compile time.
    /// </summary>
    public PropertyChangedEventHandler Bind<TChangeNotifier, TProperty>(TChangeNotifier notifier, Expression<Func<TChangeNotifier, TProperty>> propertyLambda, EventDelegate.Callback customCallback) where TChangeNotifier : ChangeNotifier
    {
        if (propertyLambda == null)
        {
            throw new ArgumentNullException("propertyLambda");
        }

        MemberExpression body = propertyLambda.Body as MemberExpression;
        if (body == null)
        {
            throw new ArgumentException(string.Format("Expression '{0}' refers to a method, not a property.", propertyLambda.ToString()));
        }
        PropertyInfo propInfo = body.Member as PropertyInfo;
        if (propInfo == null)
        {
            throw new ArgumentException(string.Format("Expression '{0}' refers to a field, not a property.", propertyLambda.ToString()));
        }
        
        PropertyChangedEventHandler handler = (sender, args) =>
        {
            if (args.PropertyName == propInfo.Name)
            {
                customCallback();
            }
        };

        notifier.PropertyChanged += handler;
        changeHandlers.Add(new ViewModel.Tuple<ChangeNotifier, PropertyChangedEventHandler>(notifier, handler));
        
        return handler;
    }

    /// <summary>
    /// Detaches handler from notifier and removes only the first matching entry from
    /// changeHandlers, so a handler bound twice needs two calls. Unbinding a pair that was never
    /// bound changes nothing.
    /// </summary>
    public void Unbind(ChangeNotifier notifier, PropertyChangedEventHandler handler)
    {
        if (notifier == null)
        {
            throw new ArgumentNullException("notifier");
        }

        if (handler == null)
        {
            throw new ArgumentNullException("handler");
        }

        notifier.PropertyChanged -= handler;
        foreach (var handsl in changeHandlers)
        {
            if (handsl.Item1 == notifier && handsl.Item2 == handler)
            {
                changeHandlers.Remove(handsl);
                // The loop must end right after Remove, because continuing a foreach over a List
                // that was just modified throws InvalidOperationException.
                break;
            }
        }
    }
}
