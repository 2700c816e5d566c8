/*
 * Editor-only debug label that shows the animation with the most weight, along with the
 * character's horizontal speed and full velocity. Start caches the components. OnGUI then scans
 * AnimationSpeed's animationTarget on every GUI pass. Outside the editor the script removes
 * itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[RequireComponent(typeof(AnimationSpeed))]
public class AnimationDebug : MonoBehaviour
{
	private AnimationSpeed animationController;

	private CharacterController character;

	public AnimationDebug()
	{
	}

	public virtual void Start()
	{
		character = (CharacterController)GetComponent(typeof(CharacterController));
		animationController = (AnimationSpeed)GetComponent(typeof(AnimationSpeed));
		if (!Application.isEditor)
		{
			// Destroy on a component removes only this script; the GameObject and its other
			// components stay.
			Destroy(this);
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin.font = null;
		float topWeight = 0f;
		AnimationState animationState = null;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(animationController.animationTarget);
		while (enumerator.MoveNext())
		{
			AnimationState state = (AnimationState)enumerator.Current;
			// The strict comparison starting from 0 skips zero-weight states and keeps the first
			// of several equal weights.
			if (topWeight < state.weight)
			{
				topWeight = state.weight;
				animationState = state;
			}
		}
		Vector3 velocity = character.velocity;
		Vector3 groundVelocity = velocity;
		// Zeroing y leaves horizontal speed: a velocity of (3, 5, 4) gives a magnitude of 5.
		groundVelocity.y = 0f;
		float magnitude = groundVelocity.magnitude;
		if (animationState)
		{
			GUI.Label(new Rect(10f, 70f, 400f, 60f), string.Format("Vel: {5}  Speed: {0:0.000}\nAnimation: {1}\n  * weight {2:0.00}  speed {3:0.00} time {4:0.00}", magnitude, animationState.name, animationState.weight, animationState.speed, animationState.normalizedTime, velocity));
		}
	}

	public virtual void Main()
	{
	}
}
