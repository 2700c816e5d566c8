/*
 * Serializable pair of strings, label and controlScene, editable inside other components.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ControllerScene
{
	public string label;
	public string controlScene;
}
