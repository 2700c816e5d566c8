/*
 * Holds a serialized array mixing one string with seven integers.
 */
using UnityEngine;

[System.Serializable]
public class varEne:MonoBehaviour {
public UnityScript.Lang.Array insecto = new UnityScript.Lang.Array(){ "insecto", 4, 5, 3, 6, 4, 3, 3 };
}
