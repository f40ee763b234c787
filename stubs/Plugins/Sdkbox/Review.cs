// Stands in for SDKBOX's Review plugin (store rating prompt): showing it prints that it was asked for.
using UnityEngine;

namespace Sdkbox
{
    /// <summary>Asks the player to rate the game in the store; there is no store here.</summary>
    public class Review : MonoBehaviour
    {
        public void Show(bool force)
        {
            Debug.Log("Sdkbox.Review: rating prompt" + (force ? " (forced)" : string.Empty));
        }
    }
}
