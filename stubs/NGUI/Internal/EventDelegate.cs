// Stand-in for NGUI's EventDelegate: a callback kept in a List<EventDelegate> and run by Execute.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;
    MonoBehaviour mTarget;
    string mMethodName;

    /// <summary>Removed from its list after it has run once.</summary>
    public bool oneShot;

    public EventDelegate() { }
    public EventDelegate(Callback call) { Set(call); }

    /// <summary>False once the callback is gone or its target object was destroyed.</summary>
    public bool isValid
    {
        get
        {
            if (mCallback == null) return false;
            var obj = mCallback.Target as UnityEngine.Object;
            return (object)obj == null || obj != null;
        }
    }

    public void Set(Callback call)
    {
        mCallback = call;
        mTarget = call != null ? call.Target as MonoBehaviour : null;
        mMethodName = call != null ? call.Method.Name : null;
    }

    /// <summary>Runs the callback; false when there was nothing valid to run.</summary>
    public bool Execute()
    {
        if (!isValid) return false;
        mCallback();
        return true;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return mCallback == null;
        var cb = obj as Callback;
        if (cb != null) return mCallback != null && mCallback.Equals(cb);
        var del = obj as EventDelegate;
        if (del != null) return ReferenceEquals(this, del) || (mCallback != null && mCallback.Equals(del.mCallback));
        return false;
    }

    public override int GetHashCode() { return mCallback != null ? mCallback.GetHashCode() : 0; }

    public override string ToString()
    {
        if (mCallback == null) return "[delegate]";
        string typeName = mCallback.Method.DeclaringType != null ? mCallback.Method.DeclaringType.Name : "?";
        return typeName + "/" + mCallback.Method.Name;
    }

    // ---- list helpers ----

    /// <summary>
    /// Runs every delegate in the list in order. A delegate that throws is reported through
    /// Debug.LogError and the rest still run, as in a player build. One-shot delegates are
    /// removed after running.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                try
                {
                    del.Execute();
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.ToString());
                }
                if (i >= list.Count) break;
                if (list[i] != del) continue;
                if (del.oneShot)
                {
                    list.RemoveAt(i);
                    continue;
                }
            }
            ++i;
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list == null) return false;
        foreach (var del in list)
            if (del != null && del.isValid) return true;
        return false;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    /// <summary>Adds the callback unless the list already holds it; returns the list's entry for it.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        foreach (var existing in list)
            if (existing != null && existing.Equals(callback)) return existing;
        var del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null || ev == null) return;
        foreach (var existing in list)
            if (existing != null && existing.Equals(ev)) return;
        var copy = new EventDelegate();
        copy.mCallback = ev.mCallback;
        copy.mTarget = ev.mTarget;
        copy.mMethodName = ev.mMethodName;
        copy.oneShot = oneShot;
        list.Add(copy);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; ++i)
        {
            var del = list[i];
            if (del != null && del.Equals(callback))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
