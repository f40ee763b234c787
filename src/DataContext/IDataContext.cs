/*
 * Contract for loading CbDocument configuration types, either in full or as an update since a
 * timestamp. It reports success and two-int progress through callbacks, and raises NotifyChanges.
 */
using Model;
using System;
using System.Collections.Generic;
namespace DataContext
{
    public interface IDataContext
    {
        event Action NotifyChanges;

        void RequestConfigData<T>(Action<bool> callback, Action<int, int> perInstructionCallback) where T : CbDocument, new();
        void RequestConfigDataUpdate<T>(string lastUpdatedAt, Action<bool> callback, Action<int, int> perInstructionCallback) where T : CbDocument, new();

        Dictionary<string, T> LoadConfigData<T>()
            where T : CbDocument, new();
    }
}
