/*
 * Start applies the Inspector speed, default 1, to the state of animationTarget's default clip.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AnimationSpeed : MonoBehaviour
{
    public Animation animationTarget;

    public float speed;

    public AnimationSpeed()
    {
        speed = 1f;
    }

    public virtual void Start() => animationTarget[animationTarget.clip.name].speed = speed;
    public virtual void Main()
    {
    }
}
