/*
 * Spawns boss attack effects from prefabs that Start loads out of Resources. BuileTishi records
 * the player's current position and shows a marker there for 1.5 seconds. SkeletonChui later
 * strikes that recorded position, so it must follow BuileTishi or it lands near the world origin.
 * SkeletonFeng spawns at the boss with a random yaw.
 */
using UnityEngine;

public class BossBuild : MonoBehaviour {

     private GameObject m_pAtk3;
     private GameObject m_pAtk4;
     private GameObject m_pBuileTishi;
     private GameObject m_pTIshi;
     /// <summary>
     /// Target point shared between BuileTishi, which sets it, and SkeletonChui, which reads it.
     /// </summary>
     private Vector3 m_vtPos = Vector3.zero;
	void Start () 
     {
          if(null == m_pAtk3)
          {
               m_pAtk3 = Resources.Load<GameObject>("Prefabs/BossSkeleton/feng");
          }
          if(null == m_pAtk4)
          {
               m_pAtk4 = Resources.Load<GameObject>("Prefabs/BossSkeleton/SkeletonBigAtk1");
          }
          if(null == m_pBuileTishi)
          {
               m_pBuileTishi = Resources.Load<GameObject>("Prefabs/MediumFanwei");
          }
	}
	
	void Update () {
	
	}

     private void BuileTishi()
     {
          if(null != m_pBuileTishi)
          {
               m_vtPos = GameObject.Find("Player").transform.position;
               GameObject pGameTishi = Instantiate(m_pBuileTishi,new Vector3(m_vtPos.x,m_vtPos.y+0.2f,m_vtPos.z),Quaternion.identity) as GameObject;
               Destroy(pGameTishi,1.5f);
          }
     }

     private void SkeletonChui()//目前设置中间 偏上
     {
          if(null !=m_pAtk4)
          {
               GameObject pGameChui = Instantiate(m_pAtk4,new Vector3(m_vtPos.x,m_vtPos.y+0.2f,m_vtPos.z),Quaternion.identity) as GameObject;
          }
     }

     private void SkeletonFeng()
     {
          if(null != m_pAtk3)
          {
               // Random rotation around Y only, from 0 to 360 degrees.
               GameObject pGameTisFeng = Instantiate(m_pAtk3,transform.position,Quaternion.Euler(new Vector3(0,Random.Range(0f,360f),0))) as GameObject;
          }
     }
}
