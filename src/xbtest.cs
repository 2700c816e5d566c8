using UnityEngine;

public class xbtest : MonoBehaviour {
    
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Logs a fixed line, so it can confirm that a UI event reaches this object.
    /// </summary>
    public void XBTest() {
        Debug.Log("I'm alive!");
    }
}
