/*
 * Replaces one named clip in a game object's Animator. It unwraps any chain of override
 * controllers down to the base controller, wraps that base in a new AnimatorOverrideController
 * with the clip swapped, and assigns the result. Overrides made by earlier wrappers are not
 * carried into the new one.
 */
using System.Security.Cryptography;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.UI;

public class SetupAnimatorOverrideController 
{
	public RuntimeAnimatorController GetEffectiveController(Animator animator)
	{
		RuntimeAnimatorController controller = animator.runtimeAnimatorController;

		AnimatorOverrideController overrideController = controller as AnimatorOverrideController;
		// Override controllers can wrap other override controllers, so this loop follows
		// runtimeAnimatorController until it reaches a plain controller.
		while (overrideController != null)
		{
			controller = overrideController.runtimeAnimatorController;
			overrideController = controller as AnimatorOverrideController;
		}

		return controller;
	}

	public void OverrideAnimationClip(string _name, GameObject _go, AnimationClip _clip)
	{

		Animator overrider = _go.GetComponent<Animator>();

		AnimatorOverrideController overrideController = new AnimatorOverrideController();
		overrideController.runtimeAnimatorController = GetEffectiveController(overrider);

		overrideController[_name] = _clip;

		overrider.runtimeAnimatorController = overrideController;
	}


}
