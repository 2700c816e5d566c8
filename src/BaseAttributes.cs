/*
 * Holds the per-instance stat fields shared by player and enemy components, and spawns floating
 * damage or heal numbers. Subclasses seed these fields in Start. Each frame they compare
 * m_nLastLife with current life to decide which number to show and in which colour.
 */
using UnityEngine;
using UnityEngine.UI;
public class BaseAttributes : MonoBehaviour {

     protected int m_nCurrentEXP;
     protected int m_nLifeLimit = 10000;
     protected int m_nEnergyLimit = 500;
     protected int m_nCurrentLife = 1000;
     protected int m_nCurrentEnergy = 500;
     /// <summary>
     /// Life at the previous check. Subclasses show the difference from current life as a number,
     /// then copy current life into it.
     /// </summary>
     protected int m_nLastLife = 1000;
     protected int m_nAttack = 100;
     protected int m_nDefence = 80;
     protected int m_nLevel = 1;
     protected int m_nEXPLimit = 100;

     /// <summary>
     /// Expects the prefab's first child to carry a TextMesh. A type not matched below keeps the
     /// prefab's own text colour.
     /// </summary>
     protected void CreateShowHarm(GameObject pHarmPrefab,int nHarmnum,Vector3 pos,HARM_TYPE pType)
     {
               GameObject pHarm = Instantiate(pHarmPrefab,pos,Quaternion.identity) as GameObject;
               TextMesh pText = pHarm.transform.GetChild(0).GetComponent<TextMesh>();
               pText.text = System.Convert.ToString(nHarmnum);
               switch(pType)
               {
               case HARM_TYPE.pAddLife :
                    pText.color = Color.green;
                    break;
               case HARM_TYPE.pReduceLIfe :
                    pText.color = Color.red;
                    break;
               case HARM_TYPE.eAddLife :
                    pText.color = Color.blue;
                    break;
               case HARM_TYPE.eReduceLife :
                    pText.color = Color.yellow;
                    break;
               }
     }
}
