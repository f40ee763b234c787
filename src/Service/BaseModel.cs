/*
 * Declares a change-notification delegate that carries a sender and a message string.
 */
namespace Service {
    public delegate void ChangedEventHandler(object sender, string message);
}

namespace System.Collections.Specialized {
    /// <summary>
    /// Types for reporting collection changes: an event interface, an action enum and the delegate
    /// that the event uses.
    /// </summary>
    public interface INotifyCollectionChanged {
        event NotifyCollectionChangedEventHandler CollectionChanged;
    }

    public enum NotifyCollectionChangedAction {
        Add = 0,
        Remove = 1,
        Replace = 2,
        Move = 3,
        Reset = 4
    }

    public delegate void NotifyCollectionChangedEventHandler(
        object sender,
        NotifyCollectionChangedEventArgs e);
}
