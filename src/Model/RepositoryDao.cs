/*
 * Keeps an in-memory, per-type cache of CbDocument entities keyed by repo id, loaded lazily from
 * the data context and persisted with ZeroFormatter. Incoming JSON changes reach it through
 * Create, Modify, Delete and Merge, which use reflection to convert each field and to route nested
 * documents into the RepositoryDao of their own type, so one instance can sit in several
 * repositories. Changes are not announced at once: they set a flag and wait for the data context's
 * NotifyChanges, which raises RepositoryChanged a single time. CheckUpdate compares the server's
 * stamp for the type with the one Save stores in PlayerPrefs to decide whether to request new
 * data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using WebSocketSharp;
using DataContext;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using ZeroFormatter;


namespace Model
{
    /// <summary>
    /// Every static field below exists once per closed type, so RepositoryDao&lt;A&gt; and
    /// RepositoryDao&lt;B&gt; hold separate caches, flags and stamps and only meet through the
    /// reflective calls below.
    /// </summary>
    public static class RepositoryDao<T> where T : CbDocument, new()
    {
        /// <summary>
        /// True while a RepositoryChanged notification is pending. It keeps OnRepositoryChanged
        /// from subscribing to NotifyChanges more than once.
        /// </summary>
        private static bool changed = false;
        /// <summary>
        /// Server stamp for T in the sortable "u" format. CheckUpdate and Save set it, and it is
        /// compared with lastUpdatedAtLocal.
        /// </summary>
        private static string lastUpdateFromServer = null;
        /// <summary>
        /// Stamp that Save last stored in PlayerPrefs under the type's full name.
        /// </summary>
        private static string lastUpdatedAtLocal = null;
        [JsonIgnore]
        private static int dummy;
        /// <summary>
        /// Each access reads MFDataContext.Instance, so the repository has no data context of its
        /// own.
        /// </summary>
        public static IDataContext dataContext { get { return MFDataContext.Instance; } }

        /// <summary>
        /// Raised only through UpdateRepositoryDao. Nothing else in this class invokes it.
        /// </summary>
        public static event Action<bool, JObject> DCUpdateEventHandler;
        public static void UpdateRepositoryDao(bool b, JObject jObject)
        {
            // The null check avoids invoking an event that has no subscribers.
            if (DCUpdateEventHandler != null) DCUpdateEventHandler(b, jObject);
        }

        /// <summary>
        /// Backing delegate for RepositoryChanged. The explicit accessors below let
        /// SubscribeRepositoryChanged invoke it directly.
        /// </summary>
        private static Action _repositoryChanged = null;
        public static event Action RepositoryChanged
        {
            add { _repositoryChanged += value; }
            remove { _repositoryChanged -= value; }
        }

        /// <summary>
        /// Null until first use. The entityDict getter fills it through Load.
        /// </summary>
        static Dictionary<string, T> _entityDict = null;
        /// <summary>
        /// Lazy accessor that every other member uses. The first read calls Load, which asks the
        /// data context for stored config data. If LoadConfigData returns null, the getter keeps
        /// calling Load on later reads.
        /// </summary>
        private static Dictionary<string, T> entityDict
        {
            get
            {
                if (_entityDict == null) Load();
                return _entityDict;
            }
        }

        /// <summary>
        /// Batches change notifications. The first change after a notification sets changed and
        /// hooks NotifyChanges, and later changes only see the flag. For example, three
        /// AddToRepository calls before the next NotifyChanges produce one RepositoryChanged.
        /// </summary>
        private static void OnRepositoryChanged()
        {
            if (!changed)
            {
                changed = true;
                dataContext.NotifyChanges += SubscribeRepositoryChanged;
            }
        }
        
        /// <summary>
        /// Runs when the data context raises NotifyChanges. It calls listeners, unhooks itself and
        /// clears the flag, so the next change arms the notification again.
        /// </summary>
        private static void SubscribeRepositoryChanged()
        {
            if (_repositoryChanged != null) _repositoryChanged();
            dataContext.NotifyChanges -= SubscribeRepositoryChanged;
            changed = false;
        }

        /// <summary>
        /// An empty cache always asks for the full data set. Otherwise a delta update is requested
        /// only when the server stamp for T is newer than the local one, and if neither applies the
        /// callback gets true at once.
        /// </summary>
        public static void CheckUpdate(Action<bool> callback, Action<int, int> perInstructionCallback)
        {
            if (entityDict.Count <= 0)
            {
                dataContext.RequestConfigData<T>(callback, perInstructionCallback);
                return;
            }
            // This takes the first ConfigDataVersion entry. FirstOrDefault on an empty dictionary
            // gives a default pair whose Value is null, and the stamp lookup below then uses the
            // fallback string.
            ConfigDataVersion configDataVersion = RepositoryDao<ConfigDataVersion>.GetAll().FirstOrDefault().Value;

            string typeName = typeof(T).FullName;
            // The "u" format has fixed-width fields from year down to second, so a later time
            // compares greater as a string. The fallback stamp is used when no version entry or no
            // entry for this type exists.
            lastUpdateFromServer = configDataVersion != null && configDataVersion.timeStamps.ContainsKey(typeName) ? configDataVersion.timeStamps[typeName].ToString("u") : "2018-12-18 00:00:00Z";
            // The same fallback stamp is used when Save has never written a stamp for this type,
            // so in that case the two values compare equal and no update is requested.
            lastUpdatedAtLocal = PlayerPrefs.GetString(typeName, "2018-12-18 00:00:00Z");

            // A result above zero means the server stamp sorts after the local one. An equal or
            // older server stamp skips the request.
            bool NeedUpdate = string.Compare(RepositoryDao<T>.lastUpdateFromServer, RepositoryDao<T>.lastUpdatedAtLocal, true) > 0;
            if (NeedUpdate)
            {
                dataContext.RequestConfigDataUpdate<T>(lastUpdatedAtLocal, callback, perInstructionCallback);
                return;
            }
            if (callback != null) callback(true);
        }

        /// <summary>
        /// Replaces the whole cache with what the data context loads. Entries held by earlier
        /// callers stay in their own references.
        /// </summary>
        public static void Load()
        {
            _entityDict = dataContext.LoadConfigData<T>();
        }

        /// <summary>
        /// Returns true when the entity was removed or when the JSON carries no id at all, and
        /// false when the id is unknown or PurgeFields reports that only dictionary entries were
        /// purged.
        /// </summary>
        public static bool Delete(JObject jObj, bool recursive)
        {
            // For CfgDoc types only dataId is read. Other types fall back to id when dataId is
            // missing or empty.
            bool isCfgDoc = typeof(CfgDoc).IsAssignableFrom(typeof(T));
            string repo_id;
            if (isCfgDoc)
            {
                repo_id = jObj.Value<string>("dataId");
            }
            else
            {
                repo_id = jObj.Value<string>("dataId");
                if (repo_id == null || repo_id == string.Empty) repo_id = jObj.Value<string>("id");
            }
            if (repo_id == null)
                return true;
            T entity = null;
            if (!entityDict.ContainsKey(repo_id))
            {
                return false;
            }
            entityDict.TryGetValue(repo_id, out entity);
            // PurgeFields returns false when the purge JSON names every non-null, non-JsonIgnore
            // property, or when it names no dictionary property. In either case the whole entity
            // goes.
            if (!PurgeFields(ref entity, jObj, recursive))
            {
                // A recursive delete first removes child documents held in dictionary properties
                // from their own repositories, and then removes this entity.
                if (recursive)
                    RecursiveDelete(entity);
                else
                {
                    // RemoveFromDict also removes the key from the repositories of the base types.
                    RemoveFromDict(repo_id);
                    OnRepositoryChanged();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the entity fresh from JSON rather than merging it into an existing one.
        /// </summary>
        public static T Create(JObject jObj)
        {
            string repo_id = "-1";
            bool isCfgDoc = typeof(CfgDoc).IsAssignableFrom(typeof(T));
            if (isCfgDoc)
            {
                repo_id = jObj.Value<string>("dataId");
            }
            else
            {
                repo_id = jObj.Value<string>("dataId");
                if (repo_id == null || repo_id == string.Empty) repo_id = jObj.Value<string>("id");
            }
            // Removing the old entry first makes AddOrMerge take its new-object branch instead of
            // copying properties onto the old instance.
            if (entityDict.ContainsKey(repo_id))
                entityDict.Remove(repo_id);
            WholeObject(jObj);
            // Reads the entry back by the JSON id. This depends on UpdateRepository having stored
            // the new object under that same key.
            return entityDict[repo_id];
        }

        /// <summary>
        /// Deserializes the full JSON into a new T and passes it to AddOrMerge, so a missing key
        /// leaves the matching property null and the merge does not overwrite it.
        /// </summary>
        public static void WholeObject(JObject jObj)
        {
            var jsonStr = jObj.ToString();
            var s = System.DateTime.Now;
            T newObj = JsonConvert.DeserializeObject<T>(jsonStr);
            AddOrMerge(newObj);
        }

        /// <summary>
        /// For an unknown repoId the new object registers itself through UpdateRepository. For a
        /// known one its non-null public properties are copied onto the cached instance, which
        /// keeps its identity for anyone holding it.
        /// </summary>
        public static void AddOrMerge(T obj)
        {
            var newObj = obj as T;
            string repoId = obj.repoId;
            if (!entityDict.ContainsKey(repoId))
            {
                obj.UpdateRepository();
                return;
            }
            var oldObj = entityDict[repoId];
            // FlattenHierarchy together with Instance returns inherited public properties as well
            // as those declared on T.
            var properties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy);
            foreach (var p in properties)
            {
                if (p.Name == "repoId") continue; //repoId는 고정된다.
                var val = typeof(T).GetProperty(p.Name).GetValue(newObj, null);
                // Only non-null values overwrite, so a property absent from the source JSON keeps
                // its cached value.
                if (val != null)
                {
                    var t = p.PropertyType;
                    // Nested documents are first merged into the repository of their own type,
                    // whether they are held directly, as dictionary values or as list items.
                    if (typeof(CbDocument).IsAssignableFrom(t))
                    {
                        AddOrMergeReflected(t, val);
                    }
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                    {
                        var gt = t.GetGenericArguments()[1];
                        if (typeof(CbDocument).IsAssignableFrom(gt))
                        {
                            var dict = val as System.Collections.IDictionary;
                            foreach (System.Collections.DictionaryEntry attr in dict)
                            {
                                AddOrMergeReflected(gt, attr.Value);
                            }
                        }
                    }
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var gt = t.GetGenericArguments()[0];
                        if (typeof(CbDocument).IsAssignableFrom(gt))
                        {
                            var list = val as System.Collections.IList;
                            foreach (var i in list)
                            {
                                AddOrMergeReflected(gt, i);
                            }
                        }
                    }
                    // Properties without a public setter still have their nested documents merged
                    // above, but the cached instance keeps its old reference.
                    var info = p.GetSetMethod(false);
                    if (info != null && info.IsPublic)
                        p.SetValue(oldObj, val, null);
                }
            }
        }

        /// <summary>
        /// Closes RepositoryDao over a runtime type and calls its static AddOrMerge. InvokeMember
        /// with a null target binds to the static method.
        /// </summary>
        public static void AddOrMergeReflected(Type t, object val)
        {
            Type[] typeArgs = { t };
            Type func = typeof(RepositoryDao<>);
            Type genericType = func.MakeGenericType(typeArgs);

            genericType.InvokeMember("AddOrMerge", BindingFlags.InvokeMethod, null, null, new object[] { val });
        }

        /// <summary>
        /// Unlike Create, keeps an existing instance and merges only the fields present in the
        /// JSON. An unknown id gets a new, empty T that is registered before the merge.
        /// </summary>
        public static T Modify(JObject jObj)
        {
            string repo_id = "-1";
            bool isCfgDoc = typeof(CfgDoc).IsAssignableFrom(typeof(T));
            if (isCfgDoc)
            {
                repo_id = jObj.Value<string>("dataId");
            }
            else
            {
                repo_id = jObj.Value<string>("dataId");
                if (repo_id == null || repo_id == string.Empty) repo_id = jObj.Value<string>("id");
            }

            T obj = null;
            if (!entityDict.ContainsKey(repo_id))
            {
                obj = new T();
                entityDict.Add(repo_id, obj);
                // The new instance is also registered in the repository of each base type between
                // T and CfgBaseDoc or UsrBaseDoc. For T deriving from B deriving from CfgBaseDoc,
                // it goes into RepositoryDao<B> under the same key.
                if (typeof(CfgBaseDoc).IsAssignableFrom(typeof(T)) || typeof(UsrBaseDoc).IsAssignableFrom(typeof(T)))
                {
                    // The walk stops at CfgBaseDoc, UsrBaseDoc or the top of the hierarchy, so
                    // those two roots never get entries.
                    for (var t = typeof(T).BaseType; t != null && t != typeof(CfgBaseDoc) && t != typeof(UsrBaseDoc); t = t.BaseType)
                    {
                        Type[] typeArgs = { t };
                        Type func = typeof(RepositoryDao<>);
                        Type genericType = func.MakeGenericType(typeArgs);

                        genericType.InvokeMember("AddToRepository", BindingFlags.InvokeMethod, null, null, new object[] { repo_id, obj });
                    }
                }
                // Only a newly created entity counts as a repository change here. Field merges
                // report through OnFieldChanged instead.
                OnRepositoryChanged();
            }
            entityDict.TryGetValue(repo_id, out obj);

            MergeFields(ref obj, jObj);
            return entityDict[repo_id];
        }

        /// <summary>
        /// Walks the JSON keys, not T's properties. A key with no public property of that exact
        /// name is skipped, and each handled key ends with OnFieldChanged for that property name.
        /// </summary>
        public static void MergeFields(ref T objectData, JObject modifyDataJObj)
        {
            foreach (var orison in modifyDataJObj)
            {
                PropertyInfo p = null;
                try
                {
                    p = typeof(T).GetProperty(orison.Key);
                    if (p == null)
                    {
                        continue;
                    }
                    JToken token = orison.Value;
                    if (token != null)
                    {
                        Type t = p.PropertyType;
                        object val = null;
                        // A token that is not a string value falls back to an empty string.
                        if (t == typeof(string) || t == typeof(string))
                        {
                            try
                            {
                                val = token.Value<string>();
                            }
                            catch
                            {
                                val = string.Empty;
                            }
                        }
                        else if (t == typeof(DateTime))
                        {
                            try
                            {
                                val = token.Value<DateTime>();
                            }
                            catch
                            {
                                val = default(DateTime);
                            }
                        }
                        else if (t == typeof(TimeSpan))
                        {
                            try
                            {
                                // TimeSpan tokens are parsed from their text, such as "01:30:00",
                                // and unreadable text gives a zero span.
                                val = TimeSpan.Parse(token.ToString());
                            }
                            catch
                            {
                                val = default(TimeSpan);
                            }
                        }
                        else if (t == typeof(Boolean) || t == typeof(bool))
                        {
                            // Accepts numbers as well as words. A token of 2 gives true and 0
                            // gives false. "True" fails the integer parse and goes to bool.Parse,
                            // and any other text ends as false.
                            var valInt = token.ToString();
                            int iVal = 0;
                            try
                            {
                                var b = int.TryParse(valInt, out iVal);
                                if (b)
                                    val = (iVal != 0);
                                else
                                    val = bool.Parse(token.ToString());
                            }
                            catch
                            {
                                val = false;
                            }
                        }
                        else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                        {
                            try
                            {
                                var gt = t.GetGenericArguments()[0];
                                var m = typeof(List<>);
                                Type[] lst = { gt };
                                var ll = m.MakeGenericType(lst);
                                // Builds a new List of the element type, so the incoming array
                                // replaces the old list and does not append to it.
                                val = Activator.CreateInstance(ll);
                                foreach (var li in (JArray)token)
                                {
                                    var str = li.ToString(Formatting.None, new Newtonsoft.Json.Converters.StringEnumConverter());
                                    object resultObj = null;
                                    // A JSON null element is added as a null entry.
                                    // StringEnumConverter lets enum elements arrive as names.
                                    if(str != "null") resultObj = JsonConvert.DeserializeObject(str, gt, new Newtonsoft.Json.Converters.StringEnumConverter());
                                    ((MethodInfo)val.GetType().GetMethod("Add")).Invoke(val, new object[] { resultObj });
                                }
                            }
                            catch
                            {
                                // A list that cannot be read leaves val null, so the property
                                // keeps its current value.
                                val = null;
                            }
                        }
                        else
                        {
                            // Any other type goes through Json.NET. A literal null token leaves
                            // val null.
                            var str = token.ToString(Formatting.None, new Newtonsoft.Json.Converters.StringEnumConverter());
                            if (str != "null") val = JsonConvert.DeserializeObject(str, t, new Newtonsoft.Json.Converters.StringEnumConverter());
                        }
                        // Dictionaries are merged into the existing one and not replaced, so keys
                        // missing from the JSON survive.
                        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                        {
                            var gt = t.GetGenericArguments();
                            // Document-valued dictionaries go to RepositoryDao<V>.Merge. That call
                            // runs Modify for each entry, so the stored values are repository
                            // instances shared with that type's cache.
                            if (typeof(CfgDoc).IsAssignableFrom(gt[1]) || typeof(UsrDoc).IsAssignableFrom(gt[1]))
                            {
                                Type[] gt1Type = { gt[1] };
                                Type func = typeof(RepositoryDao<>);
                                Type genericType = func.MakeGenericType(gt1Type);
                                var oVal = p.GetValue(objectData, null);
                                if (oVal == null)
                                {
                                    var constructorInfo = t.GetConstructor(new System.Type[0]);
                                    oVal = constructorInfo.Invoke(null);
                                }
                                if(token.ToString() != string.Empty)
                                {
                                    object[] args3 = { oVal, (JObject)token };
                                    // Merge takes its argument as a JObject, so the token is cast
                                    // before the reflective call.
                                    genericType.InvokeMember("Merge", BindingFlags.InvokeMethod, null, null, args3);
                                }
                                // Setting the property back is needed when a fresh dictionary was
                                // built because the old value was null.
                                p.SetValue(objectData, oVal, null);
                            }
                            else
                            {
                                var str = token.ToString(Formatting.None, new Newtonsoft.Json.Converters.StringEnumConverter());
                                if (str != "null") val = JsonConvert.DeserializeObject(str, t, new Newtonsoft.Json.Converters.StringEnumConverter());
                                var oVal = p.GetValue(objectData, null);
                                if (oVal == null)
                                {
                                    p.SetValue(objectData, val, null);
                                }
                                else
                                {
                                    // MergeDictionary overwrites or adds each incoming key, and
                                    // keys absent from the JSON keep their values.
                                    var func = typeof(RepositoryDao<T>);
                                    var method = func.GetMethod("MergeDictionary");
                                    var genericMethod = method.MakeGenericMethod(gt);
                                    genericMethod.Invoke(null, new object[] { oVal, val });
                                }
                            
                            }
                        }
                        else if (val != null)
                        {
                            // Document values are merged field by field into the current object,
                            // which is created first when null, instead of being replaced.
                            if (typeof(Document).IsAssignableFrom(t))
                            {
                                //JSON 오브젝트를 나타낸다.
                                object oVal = p.GetValue(objectData, null);
                                if (oVal == null)
                                {
                                    var constructorInfo = t.GetConstructor(new System.Type[0]);
                                    var args = constructorInfo.Invoke(null);
                                    p.SetValue(objectData, args, null);
                                    oVal = args;
                                }
                                object[] args3 = { oVal, token };
                                // MergeNonCbObject does not depend on T, so it is reached through
                                // RepositoryDao<CbDocument> and closed over the property's type.
                                var func = typeof(RepositoryDao<CbDocument>);
                                var method = func.GetMethod("MergeNonCbObject");
                                var genericMethod = method.MakeGenericMethod(t);
                                try
                                {
                                    genericMethod.Invoke(null, args3);
                                }
                                catch (Exception e)
                                {
                                    throw e;
                                }
                            }
                            else
                                p.SetValue(objectData, val, null);
                        }
                        // Runs for every matched key with a token, including a null JSON value
                        // that left the property untouched.
                        objectData.OnFieldChanged(p.Name);
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Each JSON key names an entry. Modify merges the entry into this repository, and the
        /// returned instance is placed in the caller's dictionary under that key.
        /// </summary>
        public static void Merge(Dictionary<string, T> propertyDict, JObject updateDictJObj)
        {
            foreach (var orison in updateDictJObj)
            {
                // A second, separate instance is deserialized here. It is used only for its repoId
                // check below.
                T obj = JsonConvert.DeserializeObject<T>(orison.Value.ToString(Formatting.None, new Newtonsoft.Json.Converters.StringEnumConverter()), new DictionaryConverter(), new Newtonsoft.Json.Converters.StringEnumConverter());
                string repoId = orison.Key;

                if (!propertyDict.ContainsKey(repoId))
                {
                    propertyDict.Add(repoId, Modify((JObject)orison.Value));
                }
                else
                {
                    propertyDict[repoId] = Modify((JObject)orison.Value);
                }

                // The deserialized copy enters the cache only when no entry has its repoId yet.
                if (!entityDict.ContainsKey(obj.repoId))
                {
                    entityDict.Add(obj.repoId, obj);
                    OnRepositoryChanged();
                }
            }
        }

        /// <summary>
        /// Shallow merge: each source key overwrites or adds. Keys only in dictionaryTo stay, and
        /// values are assigned without copying.
        /// </summary>
        public static void MergeDictionary<Type1, Type2>(Dictionary<Type1, Type2> dictionaryTo, Dictionary<Type1, Type2> dictionaryFrom)
        {
            foreach (var p in dictionaryFrom)
            {
                dictionaryTo[p.Key] = p.Value;
            }
        }
        /// <summary>
        /// Merges a JSON object into a dictionary whose values are not repository documents. Any
        /// exception ends the loop silently and keeps the entries done so far.
        /// </summary>
        public static void MergeNonCbDictionary<Type1, Type2>(Dictionary<Type1, Type2> dict, JToken updateDictJObj)
        {
            try
            {
                if (updateDictJObj.ToString() == string.Empty)
                    return;
                var updateDict = (JObject)updateDictJObj;
                foreach (var orison in updateDict)
                {
                    var lk = orison.Key;
                    var value = orison.Value;
                    bool isEnum = typeof(Type1).IsEnum;
                    // Enum keys are wrapped in quotes so StringEnumConverter reads them by name. A
                    // key Fire becomes "\"Fire\"". Other keys, such as 5 for an int, are parsed as
                    // bare JSON literals.
                    string key_str = (isEnum ? "\"" : string.Empty) + lk.ToString() + (isEnum ? "\"" : string.Empty);
                    Type1 k = JsonConvert.DeserializeObject<Type1>(key_str, new Newtonsoft.Json.Converters.StringEnumConverter());
                    // String values are wrapped in quotes so the raw text becomes a JSON string.
                    Type2 obj = JsonConvert.DeserializeObject<Type2>(typeof(Type2) == typeof(string) ? ("\"" + value.ToString() + "\"") : value.ToString(), new DictionaryConverter(), new Newtonsoft.Json.Converters.StringEnumConverter());
                    if (!dict.ContainsKey(k))
                    {
                        dict.Add(k, obj);
                    }
                    else
                    {
                        // Primitives and strings are replaced outright. Other values are merged
                        // field by field into the stored object.
                        if (typeof(Type2).IsPrimitive || typeof(Type2) == typeof(string))
                            dict[k] = obj;
                        else
                        {
                            object[] args = { dict[k], value };
                            var func = typeof(RepositoryDao<CbDocument>);
                            var method = func.GetMethod("MergeNonCbObject");
                            var genericMethod = method.MakeGenericMethod(typeof(Type2));
                            genericMethod.Invoke(null, BindingFlags.InvokeMethod, null, args, null);
                            // MergeNonCbObject takes its document by ref. Through reflection the
                            // updated value is written back into args, so it is read from there.
                            dict[k] = (Type2)args[0];
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The reverse of MergeFields: it walks the object's public properties and looks up JSON
        /// keys by exact name, ignoring keys that match no property. Any exception stops the merge
        /// silently, and the token must be a JSON object or nothing is merged.
        /// </summary>
        public static void MergeNonCbObject<NonCbObj>(ref NonCbObj doc, JToken modifyDataToken) where NonCbObj : class
        {
            try
            {
                var modifyDataJObj = (JObject)modifyDataToken;
                var properties = typeof(NonCbObj).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy);
                foreach (var p in properties)
                {
                    JToken token;
                    modifyDataJObj.TryGetValue(p.Name, out token);
                    if (token != null)
                    {
                        Type t = p.PropertyType;
                        object val = null;
                        if (t == typeof(string) || t == typeof(string))
                        {
                            try
                            {
                                val = token.Value<string>();
                            }
                            catch
                            {
                                val = string.Empty;
                            }
                        }
                        else if (t == typeof(DateTime))
                        {
                            try
                            {
                                val = token.Value<DateTime>();
                            }
                            catch
                            {
                                val = default(DateTime);
                            }
                        }
                        else if (t == typeof(TimeSpan))
                        {
                            try
                            {
                                val = TimeSpan.Parse(token.ToString());
                            }
                            catch
                            {
                                val = default(TimeSpan);
                            }
                        }
                        else if (t == typeof(Boolean) || t == typeof(bool))
                        {
                            var valInt = token.ToString();
                            int iVal = 0;
                            try
                            {
                                var b = int.TryParse(valInt, out iVal);
                                if (b)
                                    val = (iVal != 0);
                                else
                                    val = bool.Parse(token.ToString());
                            }
                            catch
                            {
                                val = false;
                            }
                        }
                        else
                        {
                            var str = token.ToString(Formatting.None, new Newtonsoft.Json.Converters.StringEnumConverter());
                            if (str != "null") val = JsonConvert.DeserializeObject(str, t, new Newtonsoft.Json.Converters.StringEnumConverter());
                        }
                        // Dictionary properties always go through MergeNonCbDictionary, even when
                        // val came out null, so a JSON null leaves the dictionary as it was.
                        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                        {
                            var gt = t.GetGenericArguments();
                            var func = typeof(RepositoryDao<CbDocument>);
                            var oVal = p.GetValue(doc, null);
                            if (oVal == null)
                            {
                                var constructorInfo = t.GetConstructor(new System.Type[0]);
                                oVal = constructorInfo.Invoke(null);
                            }
                            object[] args = { oVal, token };
                            var method = func.GetMethod("MergeNonCbDictionary");
                            var genericMethod = method.MakeGenericMethod(gt);
                            genericMethod.Invoke(null, args);
                            // Setting the property back keeps a dictionary that was created
                            // because the old value was null.
                            p.SetValue(doc, oVal, null);
                        }
                        else if (val != null)
                        {
                            // A nested Document is created when missing and then merged
                            // recursively with the same rules, so sibling fields not in the JSON
                            // survive.
                            if (typeof(Document).IsAssignableFrom(p.PropertyType))
                            {
                                object oVal = p.GetValue(doc, null);
                                if (oVal == null)
                                {
                                    var constructorInfo = p.PropertyType.GetConstructor(new System.Type[0]);
                                    var args = constructorInfo.Invoke(null);
                                    p.SetValue(doc, args, null);
                                }
                                object[] args3 = { p.GetValue(doc, null), token };
                                var func = typeof(RepositoryDao<CbDocument>);
                                var method = func.GetMethod("MergeNonCbObject");
                                var genericMethod = method.MakeGenericMethod(p.PropertyType);
                                genericMethod.Invoke(null, BindingFlags.InvokeMethod, null, args3, null);
                            }
                            else
                            {
                                p.SetValue(doc, val, null);
                            }
                        }

                    }

                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Removes the entity and, depth first, every document held as a value in its dictionary
        /// properties from the repository of that value's type. The dictionaries themselves are not
        /// cleared.
        /// </summary>
        public static void RecursiveDelete(T obj)
        {
            var propertys = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy);

            foreach (var p in propertys)
            {
                var t = p.PropertyType;
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                {
                    var val = p.GetValue(obj, null);
                    if (val != null)
                    {
                        var gt = t.GetGenericArguments();
                        if (typeof(CbDocument).IsAssignableFrom(gt[1]))
                        {
                            object[] args = { val };
                            Type[] typeArgs = { gt[1] };
                            Type func = typeof(RepositoryDao<>);
                            Type genericType = func.MakeGenericType(typeArgs);
                            // Found by name with an object[] argument array. RecursiveDictDelete
                            // takes any dictionary, so it binds whatever the key type.
                            var result = genericType.InvokeMember("RecursiveDictDelete", BindingFlags.InvokeMethod, null, null, args);
                            if ((bool)result)
                            {
                                // Fires only when the child dictionary had entries.
                                obj.OnFieldChanged(p.Name);
                            }
                        }
                    }
                }
            }
            // Self-removal comes after the children, so base-type repositories lose the key
            // through RemoveFromDict as well.
            RemoveFromDict(obj.repoId);
            OnRepositoryChanged();
        }
        /// <summary>
        /// Casts each value to T, so the dictionary must hold only this repository's type. Returns
        /// whether it had any entries, which RecursiveDelete uses to decide on OnFieldChanged.
        /// </summary>
        public static bool RecursiveDictDelete(System.Collections.IDictionary dict)
        {
            foreach (T obj in dict.Values)
            {
                RecursiveDelete(obj);
            }
            return dict.Count > 0;
        }
        /// <summary>
        /// Returns false when the JSON covers the whole entity, meaning the caller should delete
        /// it, or when it named no dictionary property. Otherwise it removes the listed entries
        /// from each named dictionary and returns true.
        /// </summary>
        private static bool PurgeFields(ref T source, JObject purgeDataJObj, bool recursive)
        {
            bool deletedProperty = false;

            var propDict = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy);

            // Stays true only if every property with a non-null value is named in the purge JSON
            // or carries JsonIgnore. Null properties never block a full purge.
            bool purgeAllProperties = true;
            foreach (PropertyInfo p in propDict)
            {
                JToken purgeFieldToken;
                purgeDataJObj.TryGetValue(p.Name, out purgeFieldToken);

                var va = p.GetValue(source, null);
                if (purgeFieldToken == null && va != null)
                {
                    var attr = p.GetCustomAttributes(typeof(JsonIgnoreAttribute), true);
                    if (attr.Length == 0)
                    {
                        purgeAllProperties = false;
                        break;
                    }
                }
            }
            if (purgeAllProperties) return false;

            foreach (PropertyInfo p in propDict)
            {
                var t = p.PropertyType;
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                {
                    var gt = t.GetGenericArguments();
                    JToken purgeFieldToken;
                    purgeDataJObj.TryGetValue(p.Name, out purgeFieldToken);
                    if (purgeFieldToken != null)
                    {
                        // A dictionary property counts as purged once the JSON names it, even if
                        // its current value is null.
                        deletedProperty = true;
                        var val = p.GetValue(source, null);
                        if (val != null)
                        {
                            object[] args = { val, purgeFieldToken, recursive };
                            // Document-valued dictionaries go through Reduce, which also deletes
                            // each named entry from its own repository. Other dictionaries only
                            // drop keys.
                            if (typeof(CbDocument).IsAssignableFrom(gt[1]))
                            {
                                Type[] typeArgs = { gt[1] };
                                Type func = typeof(RepositoryDao<>);
                                Type genericType = func.MakeGenericType(typeArgs);
                                var result = genericType.InvokeMember("Reduce", BindingFlags.InvokeMethod, null, null, args);
                                if ((bool)result)
                                {
                                    deletedProperty = true;
                                    source.OnFieldChanged(p.Name);
                                }
                            }
                            else
                            {
                                Type func = typeof(RepositoryDao<T>);
                                var method = func.GetMethod("DeleteDictionary");
                                var genericMethod = method.MakeGenericMethod(gt);
                                genericMethod.Invoke(null, args);
                                source.OnFieldChanged(p.Name);
                            }
                        }
                    }
                }
            }

            return deletedProperty;
        }

        /// <summary>
        /// PurgeFields passes the same three-element array it gives Reduce, so the third argument
        /// arrives here too. Only enum and string keys are handled, and dictionaries with other key
        /// types are left as they are.
        /// </summary>
        public static void DeleteDictionary<Type1, Type2>(Dictionary<Type1, Type2> propertyDict, JObject purgeDictJObj = null, bool dummy = false)
        {
            foreach (var orison in purgeDictJObj)
            {
                if (typeof(Type1).IsEnum)
                {
                    // Enum names are parsed ignoring case, so "fire" removes the key Fire. A name
                    // that is not defined makes Enum.Parse throw.
                    Type1 k = (Type1)Enum.Parse(typeof(Type1), orison.Key, true);
                    if (propertyDict.ContainsKey(k))
                    {
                        propertyDict.Remove(k);
                    }
                }
                else if (typeof(Type1) == typeof(string))
                {
                    Type1 keyVal = (Type1)Convert.ChangeType(orison.Key, typeof(Type1));

                    if (propertyDict.ContainsKey(keyVal))
                    {
                        propertyDict.Remove(keyVal);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when at least one entry left propertyDict. A JSON null value drops the key
        /// directly, while an object value first deletes the referenced entity from this
        /// repository.
        /// </summary>
        public static bool Reduce(Dictionary<string, T> propertyDict, JObject purgeDictJObj, bool recursive)
        {

            var deleted = false;
            foreach (var orison in purgeDictJObj)
            {
                T obj = JsonConvert.DeserializeObject<T>(orison.Value.ToString());
                if (obj == null)
                {
                    propertyDict.Remove(orison.Key);
                    deleted = true;
                }
                else
                {
                    // Delete also returns true when the value has no id. Then the match below runs
                    // against the deserialized repoId.
                    if (Delete((JObject)orison.Value, recursive))
                    {
                        foreach (var item in propertyDict)
                        {
                            if (item.Value.repoId == obj.repoId)
                            {
                                propertyDict.Remove(item.Key);
                                deleted = true;
                                // The break is required: removing from a dictionary while
                                // enumerating it would make the next step of the loop throw.
                                break;
                            }
                        }
                    }
                }
            }
            return deleted;
        }

        /// <summary>
        /// Only CfgDoc and UsrDoc types are written. FileMode.Create replaces the previous file for
        /// the type.
        /// </summary>
        public static void Save()
        {
            if (entityDict != null)
            {
                bool isConfigOrUserDoc = typeof(CfgDoc).IsAssignableFrom(typeof(T)) || typeof(UsrDoc).IsAssignableFrom(typeof(T));
                if (isConfigOrUserDoc)
                {
                    // One file per type, named after the short type name, so two types with the
                    // same name in different namespaces would share a file.
                    string __path__ = Application.persistentDataPath + "/" + typeof(T).Name + ".dat";
                    byte[] data = ZeroFormatterSerializer.Serialize(entityDict);
                    using (BinaryWriter writer = new BinaryWriter(File.Open(__path__, FileMode.Create, FileAccess.Write)))
                    {
                        writer.Write(data);
                        ConfigDataVersion configDataVersion = RepositoryDao<ConfigDataVersion>.GetAll().FirstOrDefault().Value;

                        if (configDataVersion != null)
                        {
                            string typeName = typeof(T).FullName;
                            // Stores the current server stamp as the local one, so the next
                            // CheckUpdate sees equal stamps and requests nothing.
                            lastUpdateFromServer = configDataVersion.timeStamps.ContainsKey(typeName) ? configDataVersion.timeStamps[typeName].ToString("u") : "2018-12-18 00:00:00Z";
                            PlayerPrefs.SetString(typeName, lastUpdateFromServer);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds only new keys and returns false for a duplicate, without replacing the stored
        /// value. Modify uses it to register a shared instance in base-type repositories.
        /// </summary>
        public static bool AddToRepository(string key, T value)
        {
            if (!entityDict.ContainsKey(key))
            {
                entityDict.Add(key, value);
                OnRepositoryChanged();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Removes only from this type's repository. RemoveFromDict also climbs to the base types.
        /// </summary>
        public static bool RemoveFromRepository(string key)
        {
            if (entityDict.ContainsKey(key))
            {
                entityDict.Remove(key);
                OnRepositoryChanged();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Walks up one base type per call. Each RepositoryDao&lt;base&gt; then calls its own
        /// RemoveFromDict, so the key is removed along the chain up to CfgBaseDoc or UsrBaseDoc. It
        /// does not raise a change notification itself.
        /// </summary>
        public static void RemoveFromDict(string key)
        {
            entityDict.Remove(key);
            if (typeof(CfgBaseDoc).IsAssignableFrom(typeof(T)) || typeof(UsrBaseDoc).IsAssignableFrom(typeof(T)))
            {
                var t = typeof(T).BaseType;
                if (t != null && t != typeof(CfgBaseDoc) && t != typeof(UsrBaseDoc))
                {
                    Type[] typeArgs = { t };
                    Type func = typeof(RepositoryDao<>);
                    Type genericType = func.MakeGenericType(typeArgs);
                    genericType.InvokeMember("RemoveFromDict", BindingFlags.InvokeMethod, null, null, new object[] { key });
                }
            }
        }

        /// <summary>
        /// The base-type repositories keep their entries.
        /// </summary>
        public static void ClearRepository()
        {
            entityDict.Clear();
            OnRepositoryChanged();
        }
        /// <summary>
        /// Returns a copy of the dictionary, so callers can add or remove keys without touching the
        /// cache. The entity objects are the same instances.
        /// </summary>
        public static Dictionary<string, T> GetAll()
        {
            return new Dictionary<string, T>(entityDict);
        }

        /// <summary>
        /// Returns null for an unknown key instead of throwing.
        /// </summary>
        public static T Get(string key)
        {
            if (entityDict.ContainsKey(key))
            {
                return entityDict[key];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Always asks for the full data set, while CheckUpdate first checks the stamps.
        /// </summary>
        public static void RequestData(Action<bool> callback, Action<int, int> perInstructionCallback)
        {
            dataContext.RequestConfigData<T>(callback, perInstructionCallback);
        }

        /// <summary>
        /// Keyed by the object's own repoId. An existing entry is kept and the argument is ignored.
        /// </summary>
        public static void AddIfNotExist(T obj)
        {
            if (!entityDict.ContainsKey(obj.repoId))
            {
                entityDict[obj.repoId] = obj;
                OnRepositoryChanged();
            }
        }
    }
}
