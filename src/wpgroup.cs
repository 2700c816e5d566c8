/*
 * Holds the weapon prefabs as Transforms; wpcontrol picks them by index.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class wpgroup : MonoBehaviour
{
	public Transform[] weapons;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
