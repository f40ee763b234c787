// Stand-in for NGUI's NGUITools: hierarchy helpers (AddChild, SetActive, FindInParents, layers) and sound settings.
using UnityEngine;

public static class NGUITools
{
    static float mGlobalVolume = 1f;
    static bool mLoaded = false;

    /// <summary>Volume of UI sounds (kept in PlayerPrefs under "Sound").</summary>
    public static float soundVolume
    {
        get
        {
            if (!mLoaded)
            {
                mLoaded = true;
                mGlobalVolume = PlayerPrefs.GetFloat("Sound", 1f);
            }
            return mGlobalVolume;
        }
        set
        {
            if (mGlobalVolume == value && mLoaded) return;
            mLoaded = true;
            mGlobalVolume = value;
            PlayerPrefs.SetFloat("Sound", value);
        }
    }

    /// <summary>Plays a UI sound. There is no audio output here, so nothing plays and no source is returned.</summary>
    public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f, 1f); }
    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch) { return null; }

    /// <summary>A new empty child of parent, on parent's layer.</summary>
    public static GameObject AddChild(GameObject parent) { return AddChild(parent, true); }

    public static GameObject AddChild(GameObject parent, bool undo) { return Attach(parent, new GameObject()); }

    /// <summary>A copy of prefab as a child of parent, on parent's layer, at the parent's origin.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab) { return Attach(parent, Object.Instantiate(prefab)); }

    static GameObject Attach(GameObject parent, GameObject go)
    {
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>The component T on go or on the nearest parent that has one.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            Transform t = go.transform.parent;
            while (t != null && comp == null)
            {
                comp = t.gameObject.GetComponent<T>();
                t = t.parent;
            }
        }
        return comp;
    }

    public static void SetActive(GameObject go, bool state, bool compatibilityMode)
    {
        if (go == null) return;
        if (state) Activate(go.transform, compatibilityMode);
        else go.SetActive(false);
    }

    static void Activate(Transform t, bool compatibilityMode)
    {
        t.gameObject.SetActive(true);
        if (!compatibilityMode) return;
        for (int i = 0; i < t.childCount; ++i)
            if (t.GetChild(i).gameObject.activeSelf) return;
        for (int i = 0; i < t.childCount; ++i) Activate(t.GetChild(i), true);
    }

    public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }

    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

    /// <summary>Puts every descendant of t (not t itself) on the layer.</summary>
    public static void SetChildLayer(Transform t, int layer)
    {
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            child.gameObject.layer = layer;
            SetChildLayer(child, layer);
        }
    }

    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        if (obj is Transform)
        {
            Object.Destroy(((Transform)obj).gameObject);
            return;
        }
        if (obj is GameObject) ((GameObject)obj).transform.parent = null;
        Object.Destroy(obj);
    }

    /// <summary>"root/child/.../go": the names from the top of the hierarchy down to go.</summary>
    public static string GetHierarchy(GameObject obj)
    {
        if (obj == null) return "";
        string path = obj.name;
        Transform t = obj.transform.parent;
        while (t != null)
        {
            path = t.name + "/" + path;
            t = t.parent;
        }
        return path;
    }
}
