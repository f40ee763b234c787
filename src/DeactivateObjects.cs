/*
 * Deactivate switches off the GameObject of every Transform listed in the inspector array,
 * skipping empty slots.
 */
using UnityEngine;

public class DeactivateObjects : MonoBehaviour {
    [SerializeField]
    Transform[] objectsToDeactivate;

    public DeactivateObjects()
    {
    }
    public void Deactivate()
    {
        foreach (Transform tran in this.objectsToDeactivate)
        {
            if (tran != null)
            {
                tran.gameObject.SetActive(false);
            }
        }
    }
}
