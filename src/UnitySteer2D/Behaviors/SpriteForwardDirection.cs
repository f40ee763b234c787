using UnityEngine;


namespace UnitySteer2D.Behaviors
{
  /// <summary>
  /// Values are implicit, so Up is 0 and is what an unset field holds.
  /// </summary>
  public enum SpriteForwardDirection
  {
    /// <summary>
    /// The sprite faces up.
    /// </summary>
    Up,
      
    /// <summary>
    /// The sprite faces down.
    /// </summary>
    Down,
      
    /// <summary>
    /// The sprite faces right.
    /// </summary>
    Right,
      
    /// <summary>
    /// The sprite faces left.
    /// </summary>
    Left
  }
}
