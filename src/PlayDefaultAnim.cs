/*
 * Plays the named animator state each time this object is enabled.
 */
using UnityEngine;

public class PlayDefaultAnim : MonoBehaviour {

	public Animator anim;
	public string animClip;

	void OnEnable()
	{
		anim.Play(animClip);
	}
}
