/*
 * Faces the way the object named Player faces at start, then moves along its own forward at 3
 * units per second every frame.
 */
using UnityEngine;

public class FengMove : MonoBehaviour {

    private GameObject m_pPlayer;
    private float m_fSpeed = 3.0f;
    private Vector3 m_vtpos = Vector3.zero;
	// Use this for initialization
	void Start () {
        if(null == m_pPlayer)
        {
            m_pPlayer = GameObject.Find("Player");
        }
        this.transform.rotation = Quaternion.LookRotation(m_pPlayer.transform.forward);
	}
	
	// Update is called once per frame
	void Update () {
        this.transform.Translate(Vector3.forward * (m_fSpeed * Time.deltaTime));
	}
}
