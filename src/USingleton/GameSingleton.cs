/*
 * Two MonoBehaviour base classes keep one static instance per derived type: GameSingleton builds
 * its own GameObject in CreateInstance and keeps it across scene loads, while SceneSingleton looks
 * up an existing scene object on first Instance access. Both clear the reference in OnDestroy.
 */
using UnityEngine;

namespace USingleton {
	/// <summary>
	/// Generic version of GameSingleton<T>.
	/// This class displays the behaviour of a singleton in our projects. 
	/// </summary>
	public class GameSingleton<T> :MonoBehaviour where T : GameSingleton<T>
	{
		static T instance;
		public static T Instance { get { return instance; } }

		public static T CreateInstance()
		{
			// Repeat calls return the existing instance, so OnCreated runs only once for it.
			if (instance != null)
				return instance;

			var g = new GameObject(typeof(T).Name);
			instance = g.AddComponent<T>();
			instance.OnCreated();
			DontDestroyOnLoad (g);
			return instance;
		}

		protected virtual void OnDestroy() {
			instance = null;
		}

		protected virtual void OnCreated() {

		}

	}

	public class SceneSingleton<T> : MonoBehaviour where T : SceneSingleton<T>
	{
		static T instance;
		public static T Instance {
			get {
				// Null again after OnDestroy, so the next access searches the scene anew.
				if (instance == null)
					instance = GameObject.FindObjectOfType<T> ();
				return instance;
			}
		}

		protected virtual void OnDestroy() {
			instance = null;
		}
	}
}
