using System;
using System.Collections.Generic;
using Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using ZeroFormatter;

namespace DataContext
{
    public class MFDataContext : IDataContext
    {
        #region Singleton
        private static MFDataContext _instance = null;

        private static object tokenLock = new object();
        private static Dictionary<string, int> crq;
        private static Dictionary<string, int> crr;
        protected static int _token = 0;
        #region token
        public int token
        {
            get
            {
                int t = _token;
                lock (tokenLock)
                {
                    _token++;
                    t = _token;
                }
                return t;
            }
        }
        #endregion
        public delegate void ChangedEventHandler(object sender, string message);

        public MFDataContext()
        {
        }
    	public static MFDataContext Instance
    	{
    		get
    		{
				if (_instance == null) 
				{
					_instance = new MFDataContext ();
				}

    			return _instance;
    		}
    	}
        #endregion

        public  Dictionary<string, T> LoadConfigData<T>() where T: CbDocument, new()
        {
            if (typeof(CbDocument).IsAssignableFrom(typeof(T)) ||
                typeof(UsrDoc).IsAssignableFrom(typeof(T)))
            {
                Dictionary<string, T> result2 = new Dictionary<string, T>();
                try
                {
                    string dataBundlePath = Application.persistentDataPath + "/" + typeof(T).Name + ".dat";
                    string version = PlayerPrefs.GetString(typeof(T).Name + " version", string.Empty);

                    if (!System.IO.File.Exists(dataBundlePath) || version == string.Empty || string.Compare(version, "2018-12-18 00:00:00Z") < 0)
                    {
                        var o = Resources.Load("08_DataBin/" + typeof(T).Name) as TextAsset;
                        if (o != null)
                        {
                            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/" + typeof(T).Name + ".dat", o.bytes);
                            PlayerPrefs.SetString(typeof(T).Name + " version", "2018-12-18 00:00:00Z");
                            PlayerPrefs.SetString(typeof(T).FullName, "2018-12-18 00:00:00Z");
                        }
                    }

                    if (System.IO.File.Exists(dataBundlePath))
                    {
                        DateTime b4 = DateTime.Now;
                        byte[] fileData = System.IO.File.ReadAllBytes(dataBundlePath);
                        result2 = ZeroFormatterSerializer.Deserialize<Dictionary<string, T>>(fileData);
                        foreach (KeyValuePair<string, T> item in result2)
                        {

                            if (typeof(CfgBaseDoc).IsAssignableFrom(typeof(T)) || typeof(UsrBaseDoc).IsAssignableFrom(typeof(T)))
                            {
                                for (System.Type t = typeof(T).BaseType; t != null && t != typeof(CfgBaseDoc) && t != typeof(UsrBaseDoc); t = t.BaseType)
                                {
                                    System.Type[] typeArgs = { t };

                                    System.Type genericType = typeof(RepositoryDao<>);
                                    System.Type genericRepository = genericType.MakeGenericType(typeArgs);

                                    genericRepository.InvokeMember(
                                        "AddToRepository",
                                        System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public,
                                        null,
                                        null,
                                        new object[] { item.Key, item.Value }
                                    );
                                }
                            }

                        }
                    }
                }
                catch
                {
                }
                return result2;
            }

            return new Dictionary<string, T>();
        }
		public void RequestConfigData<T>(Action<bool> callback, Action<int,int> perInstructionCallback) where T: CbDocument, new()
		{
			Action<bool> c = delegate (bool bSuccess){
				if (bSuccess)
                {
                    if (typeof(CfgDoc).IsAssignableFrom(typeof(T)) ||
                        typeof(UsrDoc).IsAssignableFrom(typeof(T)))
                    {
                        RepositoryDao<T>.Save();
                    }
				}
				
				if (callback != null) {
					callback (bSuccess);
				}

			};
			Connector.Instance.GetObjects<T> ("by_ver", "1", c, perInstructionCallback);
		}

		public void RequestConfigDataUpdate<T>(string lastUpdatedAt, Action<bool> callback, Action<int,int> perInstructionCallback) where T: CbDocument, new()
		{
			Action<bool> c = delegate (bool bSuccess){
				if (bSuccess){
					RepositoryDao<T>.Save ();
				}
				
				if (callback != null) {
					callback (bSuccess);
				}

			};
			Connector.Instance.GetObjects<T> ("by_updated_at", "1", lastUpdatedAt, c, perInstructionCallback);
		}

        protected void Request(Dictionary<string, string> parms)
		{
		}

		protected T Request<T>(Dictionary<string, string> parms) where T: class
		{
            return null;
		}

        public event Action NotifyChanges;

        #region Public Methods
        public JArray SplitInstructions(JObject jObject)
		{
			JToken instructions = null;

			if (jObject.TryGetValue ("instructions", out instructions)) 
			{
				
				JArray instructionsQueue = (JArray)instructions;
				return instructionsQueue;
					
			}
			return null;
		}


		public void ProcessSingleIntruction(JObject instruction)
		{
            DateTime start = DateTime.Now;
				string action = instruction.Value<string>("action").ToLower();

				foreach (KeyValuePair<string, JToken> pair in instruction) {

					if (pair.Key != "action")
					{
						Type t = null;
						
                        string s = pair.Key.Replace("::", ".");
						t = Type.GetType(s);

						if (t == null) //instruction could be malformed
						{
							return;
						}

						JObject changeSet = instruction.Value<JObject>(pair.Key);
                        System.Type[] typeArgs = { t };

                        System.Type genericType = typeof(RepositoryDao<>);
                        System.Type genericRepository = genericType.MakeGenericType(typeArgs);

                        switch (action)
						{
							case "rd":
                                genericRepository.InvokeMember(
                                    "Delete",
                                    System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public, 
                                    null, 
                                    null, 
                                    new object[] { changeSet, true }
                                );
							break;

							case "d":
								genericRepository.InvokeMember(
                                    "Delete",
                                    System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public,
                                    null, 
                                    null,
                                    new object[] { changeSet, false } 
                                );
							break;

							case "c":
							case "a":
								genericRepository.InvokeMember(
                                    "Create",
                                    System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public,
                                    null, 
                                    null,
                                    new object[] { changeSet }
                                );
							break;

							case "u":
							case "m":
							case "t":
								genericRepository.InvokeMember(
								        "Modify",
                                        System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public,
                                    null, 
                                    null,
                                    new object[] { changeSet }
                                );
							break;

							case "wo":
								genericRepository.InvokeMember(
                                    "WholeObject",
                                    System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public,
                                    null, 
                                    null,
                                    new object[] { changeSet }
                                );
							break;

							default:
							break;
						}
                        if(NotifyChanges != null)
                            NotifyChanges();
                    }
				}

                double diffInSec = (DateTime.Now - start).TotalSeconds;
                 #if UNITY_EDITOR
                if (diffInSec > 0.1f) {
                    Debug.Log( "request intruction parsed and created new object. time taken = " + diffInSec );
                }
                 #endif
        }

		public void ProcessIntructions(JObject jObject)
        {
            DateTime start = DateTime.Now;
			JToken instructions = null;

			if (jObject.TryGetValue ("instructions", out instructions)) 
			{
				
				JArray instructionsQueue = (JArray)instructions;
					
			for (int iis = 0; iis < instructionsQueue.Count; iis++) 
				{
							
					var instruction = (JObject)instructionsQueue[iis];
						string action = instruction.Value<string>("action").ToLower();

					foreach (KeyValuePair<string, JToken> pair in instruction) {

						if (pair.Key != "action")
						{
							Type t = null;

                            string s = pair.Key.Replace("::", ".");
                            t = Type.GetType(s);

							if (t == null) //instruction could be malformed
							{
								return;
							}

							JObject changeSet = instruction.Value<JObject>(pair.Key);
                            System.Type[] typeArgs = { t };

                            System.Type genericType = typeof(RepositoryDao<>);
                            System.Type genericRepository = genericType.MakeGenericType(typeArgs);

                            switch (action)
							{
							case "rd":
                                    genericRepository.InvokeMember(
                                        "Delete",
                                        System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public,
                                        null,
                                        null,
                                        new object[] { changeSet, true }
                                    );
								break;

							case "d":
                                    genericRepository.InvokeMember(
                                        "Delete",
                                        System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public,
                                        null,
                                        null,
                                        new object[] { changeSet, false }
                                    );
								break;

							case "c":
							case "a":
                                    genericRepository.InvokeMember(
                                        "Create",
                                        System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public,
                                        null,
                                        null,
                                        new object[] { changeSet }
                                    );
								break;

							case "u":
							case "m":
							case "t":
                                    genericRepository.InvokeMember(
                                        "Modify",
                                        System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public,
                                        null,
                                        null,
                                        new object[] { changeSet }
                                    );
								break;

							case "wo":
                                    genericRepository.InvokeMember(
                                        "WholeObject",
                                        System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public,
                                        null,
                                        null,
                                        new object[] { changeSet }
                                    );
								break;

							default:
								break;
							}
                            if (NotifyChanges != null)
                                NotifyChanges();
                        }
					}
				}
			}
         }
		#endregion
    }
}
