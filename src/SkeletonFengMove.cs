using UnityEngine;

/// <summary>
/// Moves the hazard forward at a fixed 3 units per second.
/// </summary>
public class SkeletonFengMove : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        //召唤物的移动
        transform.Translate(Vector3.forward * 3f * Time.deltaTime);
	}
}
