// Stand-in for NGUI's UIRoot: top of a UI hierarchy; the UI is as many virtual pixels high as the screen, and the root's
// scale makes them span two world units.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    // The game's UIResizer reads and sets these; the UI's height stays the screen's.
    public int manualHeight;
    public int minimumHeight;
    public int maximumHeight;

    /// <summary>Height of the UI in virtual pixels.</summary>
    public int activeHeight { get { return Screen.height; } }

    protected virtual void Start() { UpdateScale(); }

    protected virtual void Update() { UpdateScale(); }

    /// <summary>Scales the root so that activeHeight virtual pixels span two world units.</summary>
    public void UpdateScale()
    {
        float size = 2f / activeHeight;
        Vector3 scale = new Vector3(size, size, size);
        if (transform.localScale != scale) transform.localScale = scale;
    }
}
