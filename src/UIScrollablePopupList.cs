/// <summary>
/// A popup list whose drop-down scrolls, for long lists. While its onChange callbacks run,
/// current is the list that raised them.
/// </summary>
public class UIScrollablePopupList : UIPopupList
{
    public static new UIScrollablePopupList current
    {
        get { return UIPopupList.current as UIScrollablePopupList; }
    }
}
