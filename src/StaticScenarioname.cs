/*
 * Maps the CHUANSONG choice to a scene name in Start.
 */
using UnityEngine;

public class StaticScenarioname : MonoBehaviour {
     public enum CHUANSONG
     {
          Initials,
          mudi
          
     };

     public CHUANSONG m_pChuansong;
     /// <summary>
     /// This public field hides the inherited Object.name, so only references typed as
     /// StaticScenarioname see this string.
     /// </summary>
     public string name = "Initials";
	void Start () 
     {
          if(m_pChuansong == CHUANSONG.Initials)
          {
               name = "Initials";
          }else if(m_pChuansong == CHUANSONG.mudi)
          {
               name = "Cemetery";
          }
	}
	

}
