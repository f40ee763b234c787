// Stand-in for NGUI's UIAtlas, UISpriteData and BetterList: an atlas is a named list of sprite rectangles.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps sprites as a flat list looked up by name, and passes every call to the replacement atlas
/// when one is set; UISpriteData lacks NGUI's x, y and border fields, so a sprite here has no place
/// in the texture.
/// </summary>
public class UISpriteData
{
    public string name = "Sprite";
    public int width = 0;
    public int height = 0;
    public int paddingLeft = 0;
    public int paddingRight = 0;
    public int paddingTop = 0;
    public int paddingBottom = 0;
}

public class UIAtlas : MonoBehaviour
{
    [SerializeField] Material material;
    [SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
    [SerializeField] UIAtlas mReplacement;

    public Material spriteMaterial
    {
        get { return mReplacement != null ? mReplacement.spriteMaterial : material; }
        set { material = value; }
    }

    public Texture texture
    {
        get
        {
            Material m = spriteMaterial;
            return m != null ? m.mainTexture : null;
        }
    }

    /// <summary>The sprite with that name, or null.</summary>
    public UISpriteData GetSprite(string name)
    {
        if (mReplacement != null) return mReplacement.GetSprite(name);
        if (string.IsNullOrEmpty(name)) return null;
        foreach (var s in mSprites)
            if (s != null && s.name == name) return s;
        return null;
    }

    /// <summary>Names of all sprites, sorted.</summary>
    public BetterList<string> GetListOfSprites()
    {
        if (mReplacement != null) return mReplacement.GetListOfSprites();
        var names = new List<string>();
        foreach (var s in mSprites)
            if (s != null && !string.IsNullOrEmpty(s.name)) names.Add(s.name);
        names.Sort(string.CompareOrdinal);
        var list = new BetterList<string>();
        foreach (var n in names) list.Add(n);
        return list;
    }
}

/// <summary>NGUI's list type: a growable buffer with a public size.</summary>
public class BetterList<T> : IEnumerable<T>
{
    public T[] buffer;
    public int size = 0;

    public T this[int i]
    {
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    public IEnumerator<T> GetEnumerator()
    {
        for (int i = 0; i < size; ++i) yield return buffer[i];
    }

    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

    void AllocateMore()
    {
        T[] newList = buffer != null ? new T[Math.Max(buffer.Length << 1, 32)] : new T[32];
        if (buffer != null && size > 0) Array.Copy(buffer, newList, size);
        buffer = newList;
    }

    public void Add(T item)
    {
        if (buffer == null || size == buffer.Length) AllocateMore();
        buffer[size++] = item;
    }

    public bool Contains(T item)
    {
        if (buffer == null) return false;
        var cmp = EqualityComparer<T>.Default;
        for (int i = 0; i < size; ++i)
            if (cmp.Equals(buffer[i], item)) return true;
        return false;
    }

    public int IndexOf(T item)
    {
        if (buffer == null) return -1;
        var cmp = EqualityComparer<T>.Default;
        for (int i = 0; i < size; ++i)
            if (cmp.Equals(buffer[i], item)) return i;
        return -1;
    }

    public bool Remove(T item)
    {
        int index = IndexOf(item);
        if (index < 0) return false;
        RemoveAt(index);
        return true;
    }

    public void RemoveAt(int index)
    {
        if (buffer == null || index < 0 || index >= size) return;
        --size;
        for (int i = index; i < size; ++i) buffer[i] = buffer[i + 1];
        buffer[size] = default(T);
    }
}
