/*
 * Declares a MonoBehaviour whose Start and Update hooks are both empty.
 */
using UnityEngine;
using ViewModel;

public class SingleLineDisplay : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
