// Stands in for UBootstrap's SpriteCollection and SpriteCollectionManager: named sprite sets loaded from resource prefabs and kept by one manager.
using System.Collections.Generic;
using UnityEngine;

namespace UBootstrap
{
    /// <summary>A set of sprites found by name; a prefab holds it with its sprites.</summary>
    public class SpriteCollection : MonoBehaviour
    {
        public Sprite[] sprites = new Sprite[0];

        Dictionary<string, Sprite> byName;

        /// <summary>The sprite of that name, or null when the collection has none.</summary>
        public Sprite GetSprite(string spriteName)
        {
            if (byName == null)
            {
                byName = new Dictionary<string, Sprite>();
                foreach (var sprite in sprites)
                {
                    if (sprite != null)
                    {
                        byName[sprite.name] = sprite;
                    }
                }
            }
            Sprite found;
            byName.TryGetValue(spriteName ?? string.Empty, out found);
            return found;
        }
    }

    /// <summary>Loads each collection once by its resource path and keeps it until DestroyCollection.</summary>
    public class SpriteCollectionManager : MonoBehaviour
    {
        static SpriteCollectionManager instance;

        readonly Dictionary<string, SpriteCollection> collections = new Dictionary<string, SpriteCollection>();
        readonly HashSet<string> made = new HashSet<string>();

        public static SpriteCollectionManager Instance { get { return instance; } }

        /// <summary>Makes the one manager (kept across scenes) if there is none yet.</summary>
        public static SpriteCollectionManager CreateInstance()
        {
            if (instance != null)
            {
                return instance;
            }
            var go = new GameObject(typeof(SpriteCollectionManager).Name);
            instance = go.AddComponent<SpriteCollectionManager>();
            DontDestroyOnLoad(go);
            return instance;
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        /// <summary>
        /// The collection held by the prefab at a Resources path. A prefab found without a
        /// collection on it gives an empty collection under this manager; a missing prefab gives null.
        /// </summary>
        public SpriteCollection GetCollection(string path)
        {
            SpriteCollection collection;
            if (collections.TryGetValue(path, out collection) && collection != null)
            {
                return collection;
            }
            var prefab = Resources.Load<GameObject>(path);
            if (prefab == null)
            {
                Debug.LogWarning("SpriteCollectionManager: no collection at " + path);
                return null;
            }
            collection = prefab.GetComponent<SpriteCollection>();
            if (collection == null)
            {
                var go = new GameObject(prefab.name);
                go.transform.SetParent(transform, false);
                collection = go.AddComponent<SpriteCollection>();
                made.Add(path);
            }
            collections[path] = collection;
            return collection;
        }

        public void DestroyCollection(string path)
        {
            SpriteCollection collection;
            if (!collections.TryGetValue(path, out collection))
            {
                return;
            }
            collections.Remove(path);
            if (made.Remove(path) && collection != null)
            {
                Destroy(collection.gameObject);
            }
        }
    }
}
