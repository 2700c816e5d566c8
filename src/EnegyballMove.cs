/*
 * Makes an object wait four seconds, then glide toward a point one unit above the object named
 * Player, and destroy itself once it is within 0.5 units of that point.
 */
using UnityEngine;

public class EnegyballMove : MonoBehaviour {
     private Transform m_pPlayer;
     private float m_pCurrentTime;
     private Vector3 m_pPos = Vector3.zero;
	void Start () 
     {
          if(null == m_pPlayer)
          {
               m_pPlayer = GameObject.Find("Player").transform;
          }
	}
	
	void Update () 
     {
          if(m_pCurrentTime >= 4)
          {
               m_pPos = new Vector3(m_pPlayer.position.x,m_pPlayer.position.y+1,m_pPlayer.position.z);

               // Each frame it covers 7*deltaTime of the remaining gap, so it slows as it nears
               // the point and relies on the 0.5 threshold to finish.
               transform.position = Vector3.Lerp(transform.position,m_pPos,7*Time.deltaTime);
               if(Vector3.Distance(transform.position,m_pPos)<=0.5)
               {
                    Destroy(this.gameObject);
               }
          }else
          {
               m_pCurrentTime+=Time.deltaTime;
          }
     }
}
