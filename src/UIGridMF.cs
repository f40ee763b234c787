using UnityEngine;

/// <summary>
/// A UIGrid of fixed cells whose placement grid ends at boundBottomRight (the last column and
/// row, in cells); the fleet maps place and mirror their units with it.
/// </summary>
public class UIGridMF : UIGrid
{
    public Vector2 boundBottomRight;
}
