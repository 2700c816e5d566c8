/*
 * Destroys its own object, checked every half second from 0.5 s after start. It is removed once
 * the object named "Player" comes within 1.1 units, or once the PlayerMove target has moved away
 * from it; any reference still missing is looked up again at the next check.
 */
using UnityEngine;

public class DestroyPointlizi : MonoBehaviour
{
    GameObject m_pPlayer;
    PlayerMove m_pPlayerMove;
    // Use this for initialization
    void Start ()
    {
	    if(null == m_pPlayer)
        {
            m_pPlayer = GameObject.Find("Player");
        }

        if(null == m_pPlayerMove)
        {
           
            m_pPlayerMove = m_pPlayer.GetComponent<PlayerMove>();
        }

        InvokeRepeating("DestroyMyself", 0.5f, 0.5f);
    }

    void DestroyMyself()
    {
        if(null != m_pPlayer)
        {
            if(Vector3.Distance(m_pPlayer.transform.position,transform.position) <= 1.1f)
            {
                Destroy(gameObject);
            }
            if (null != m_pPlayerMove)
            {
                // The marker is spawned 0.1 above TargetPos, so it survives until TargetPos moves
                // 0.4 or more away from it.
                if (Vector3.Distance(transform.position, m_pPlayerMove.TargetPos) >= 0.4f)
                    Destroy(gameObject);
            }
            else
            {
                m_pPlayerMove = m_pPlayer.GetComponent<PlayerMove>();
            }
        }
        else
        {
            m_pPlayer = GameObject.Find("Player");
        }
    }

}
