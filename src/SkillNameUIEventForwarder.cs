/*
 * Forwards an animation-end callback upward as OnSkillNameAnimationEnded; no receiver required.
 */
using UnityEngine;

public class SkillNameUIEventForwarder : MonoBehaviour
{
	public void AnimationEnded()
	{
		this.SendMessageUpwards("OnSkillNameAnimationEnded", SendMessageOptions.DontRequireReceiver);	
	}
}
