/*
 * Marks one channel tab as selected. SwitchTab shows this object's bg_current child instead of bg
 * and tints its en title label, then resets every GameObject in tabs to bg with a darker title
 * colour. isEnabled stores the flag and also passes it to the UIButton on the same object.
 */
using UnityEngine;

public class ChannelSwitch : MonoBehaviour {

    public System.Collections.Generic.List<GameObject> tabs;
	public string channelTitle;
    private bool _isEnabled;


    public void SwitchTab()
    {
        transform.Find("bg").gameObject.SetActive(false);
        transform.Find("bg_current").gameObject.SetActive(true);
        var label_eng = transform.Find("label_title").Find("en").GetComponent<UILabel>();
        label_eng.color = new Color(0x67/255f, 0x55/255f, 0x3f/255f);
        // If tabs contains this object, this loop undoes the highlight set above.
        foreach(var tab in tabs)
        {
            tab.transform.Find("bg").gameObject.SetActive(true);
            tab.transform.Find("bg_current").gameObject.SetActive(false);
            var _label_eng = tab.transform.Find("label_title").Find("en").GetComponent<UILabel>();
            _label_eng.color = new Color(0x34/255f, 0x28/255f, 0x1a/255f);
        }
    }
    public bool isEnabled
    {
        get
        {
            return _isEnabled;
        }
        set
        {
            _isEnabled = value;
            GetComponent<UIButton>().isEnabled = _isEnabled;
        }
    }
}
