using UnityEngine;
using AnimationOrTween;

namespace AnimationOrTween
{
  /// <summary>
  /// Specify the tween method to use: forward, reverse, or toggle.
  /// </summary>

  public enum Direction
  {
        /// <summary>
        /// The sign picks the play direction: -1 plays backward, 1 plays forward, and 0 flips the
        /// current direction.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
  }

  /// <summary>
  /// Condition that must be met for the script to disable its object.
  /// </summary>

  public enum DisableCondition
  {
    /// <summary>
    /// The sign matches Direction, so the object is disabled after a play in the same-signed
    /// direction.
    /// </summary>
    DisableAfterReverse = -1,
    DoNotDisable = 0,
    DisableAfterForward = 1,
  }

  /// <summary>
  /// Conditions that must be met in order for the animation to happen.
  /// </summary>

  public enum EnableCondition
  {
    DoNothing = 0,
    EnableThenPlay = 1,
    IgnoreDisabledState = 2,
  }
}
