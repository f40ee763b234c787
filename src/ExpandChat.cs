/*
 * Plays the chat window's appear or disappear animation. Expanding hides this object and shows the
 * expanded one; collapsing only shows the collapsed object.
 */
using UnityEngine;
using ViewModel;

public class ExpandChat : MonoBehaviour
{
    public GameObject expanded;
    public GameObject collapsed;

    public Animator anim;

    public void Expand()
    {
        anim.CrossFade("v1_gameshare_chatwindow_appear", 0.01f);
        gameObject.SetActive(false);
        expanded.gameObject.SetActive(true);
    }

    public void Collapse()
    {
        anim.CrossFade("v1_gameshare_chatwindow_disappear", 0.01f);
        collapsed.SetActive(true);
    }
}
