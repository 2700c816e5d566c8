/*
 * Remembers the start position; each K press sends the NavMeshAgent to the target's current
 * position, and each R press snaps the transform back to the start.
 */
using UnityEngine;

public class TestNavigation : MonoBehaviour {

    public Transform m_pTarget;
    private NavMeshAgent m_pNavMesh;
    private Vector3 origin = Vector3.zero;
	// Use this for initialization
	void Start () {
        if(null == m_pNavMesh)
        {
            m_pNavMesh = GetComponent<NavMeshAgent>();
        }
        origin = this.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        if(Input.GetKeyDown(KeyCode.K))
        {
            m_pNavMesh.SetDestination(m_pTarget.position);
        }
        if(Input.GetKeyDown(KeyCode.R))
        {
            this.transform.position = origin;
        }
	}
}
