// Stand-in for NGUI's UIRoot: top of a UI hierarchy; turns its virtual height into the root's scale.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling { Flexible, Constrained, ConstrainedOnMobiles }

    public static List<UIRoot> list = new List<UIRoot>();

    public Scaling scalingStyle = Scaling.Flexible;
    public int manualWidth = 1280;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;
    public bool fitWidth = false;
    public bool fitHeight = true;

    /// <summary>Height of the UI in virtual pixels.</summary>
    public int activeHeight
    {
        get
        {
            if (scalingStyle == Scaling.Flexible)
            {
                int h = Screen.height;
                if (h < minimumHeight) return minimumHeight;
                if (h > maximumHeight) return maximumHeight;
                return h;
            }
            if (fitWidth && !fitHeight && Screen.width > 0)
                return Mathf.RoundToInt(manualWidth * (float)Screen.height / Screen.width);
            return manualHeight;
        }
    }

    protected virtual void Awake() { }

    protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }

    protected virtual void OnDisable() { list.Remove(this); }

    protected virtual void Start() { UpdateScale(); }

    protected virtual void Update() { UpdateScale(); }

    /// <summary>Scales the root so that activeHeight virtual pixels span two world units.</summary>
    public void UpdateScale()
    {
        int h = activeHeight;
        if (h <= 0) return;
        float size = 2f / h;
        Vector3 ls = transform.localScale;
        if (Mathf.Abs(ls.x - size) > float.Epsilon || Mathf.Abs(ls.y - size) > float.Epsilon || Mathf.Abs(ls.z - size) > float.Epsilon)
            transform.localScale = new Vector3(size, size, size);
    }
}
