using UnityEngine;

/// <summary>
/// Has no fields and both callbacks are empty, so attaching it changes nothing.
/// </summary>
public class NewEnemyControl : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
