using UnityEngine;

/// <summary>
/// A button that opens and closes a group of objects (a choice list): a click toggles them,
/// Toggle does the same from code and Hide closes them.
/// </summary>
public class UIButtonToggle : MonoBehaviour
{
    [SerializeField]
    private GameObject[] targets = new GameObject[0];

    [SerializeField]
    private bool shown;

    void Start()
    {
        Apply();
    }

    void OnClick()
    {
        Toggle();
    }

    public void Toggle()
    {
        shown = !shown;
        Apply();
    }

    public void Hide()
    {
        shown = false;
        Apply();
    }

    private void Apply()
    {
        foreach (var target in targets)
        {
            if (target != null)
            {
                target.SetActive(shown);
            }
        }
    }
}
