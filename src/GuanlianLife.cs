/*
 * Drives a single shared enemy health panel from the EnemyAttribures on the same object. Start
 * fetches three panel Images, one per enemy type, from a StaticEnemyLife found by the LifeData
 * tag. It then picks the life bar and name label under the panel that matches this enemy's type.
 * Update works only while the enemy's isDiaoxue flag is set: it shows that panel, hides the other
 * two, writes the name and fill, then clears the flag. Because all enemies share these panels, the
 * bar shows whichever enemy lost life most recently.
 */
using UnityEngine;
using UnityEngine.UI;
public class GuanlianLife : MonoBehaviour {
     private Image m_pXiaoguai;
     private Image m_pJinying;
     private Image m_pBoss;
     private StaticEnemyLife m_pLifeData;
     private Image m_pLife;
     private Text m_pName;
     private EnemyAttribures m_pENemyAttributes;
     /// <summary>
     /// Default label, replaced in Start by the text for this enemy's type.
     /// </summary>
     private string m_strName = "骷髅兵";

	void Start () {
          if(null == m_pLifeData)
          {
               // Throws if no object tagged LifeData exists, since the null result is
               // dereferenced.
               m_pLifeData = GameObject.FindGameObjectWithTag("LifeData").GetComponent<StaticEnemyLife>();
          }
          if(null == m_pXiaoguai)
          {
               m_pXiaoguai = m_pLifeData.m_pXiaoguai;
               Debug.Log(m_pXiaoguai.name);
          }
          if(null == m_pJinying)
          {
               m_pJinying = m_pLifeData.m_pJinying;
          }
          if(null == m_pBoss)
          {
               m_pBoss = m_pLifeData.m_pBoss;
          }

          if(null == m_pENemyAttributes)
          {
               // Start needs an EnemyAttribures on this object, and every later step reads its
               // type and life.
               m_pENemyAttributes = GetComponent<EnemyAttribures>();
          }

          // Each branch searches a different panel, so the enemy type must be set before Start
          // runs.
          if(m_pENemyAttributes.m_pEnemyType == ENEMY_TYPE.xiaoguai)
          {
               m_strName = "骷髅兵";
               if(null == m_pLife)
               {

                    // Matches children by exact name. If several share a name the last one wins;
                    // if none match, the field stays null and Update skips it.
                    for(int i =0;i<m_pXiaoguai.transform.childCount;i++)
                    {
                         if(m_pXiaoguai.transform.GetChild(i).name =="life")
                         {
                              m_pLife = m_pXiaoguai.transform.GetChild(i).GetComponent<Image>();
                         }else if(m_pXiaoguai.transform.GetChild(i).name == "name")
                         {
                              m_pName = m_pXiaoguai.transform.GetChild(i).GetComponent<Text>();

                         }
                    }
               }
          }
          else if(m_pENemyAttributes.m_pEnemyType == ENEMY_TYPE.jinying)
          {
               m_strName = "骷髅将军";
               if(null == m_pLife)
               {

                    for(int i =0;i<m_pJinying.transform.childCount;i++)
                    {
                         if(m_pJinying.transform.GetChild(i).name =="life")
                         {
                              m_pLife = m_pJinying.transform.GetChild(i).GetComponent<Image>();
                         }else if(m_pJinying.transform.GetChild(i).name == "name")
                         {
                              m_pName = m_pJinying.transform.GetChild(i).GetComponent<Text>();
                              
                         }
                    }
               }
          }
          else if(m_pENemyAttributes.m_pEnemyType ==  ENEMY_TYPE.Boss)
          {
               m_strName = "骷髅首领";
               if(null == m_pLife)
               {
                    
                    for(int i =0;i<m_pBoss.transform.childCount;i++)
                    {
                         if(m_pBoss.transform.GetChild(i).name =="life")
                         {
                              m_pLife = m_pBoss.transform.GetChild(i).GetComponent<Image>();
                         }else if(m_pBoss.transform.GetChild(i).name == "name")
                         {
                              m_pName = m_pBoss.transform.GetChild(i).GetComponent<Text>();
                              
                         }
                    }
               }
          }
	}
	
	void Update () {
    
          // All three panels must exist, so one missing panel stops updates for every enemy type.
          if(null!=m_pJinying && null!= m_pBoss && null!=m_pXiaoguai && m_pENemyAttributes.isDiaoxue)
          {

               if(m_pENemyAttributes.m_pEnemyType == ENEMY_TYPE.xiaoguai)
               {
                    // Panels switch only when this type's panel is hidden, so repeated hits on the
                    // same type skip the toggling.
                    if(!m_pXiaoguai.gameObject.activeSelf)
                    {
                         m_pXiaoguai.gameObject.SetActive(true);
                         m_pJinying.gameObject.SetActive(false);
                         m_pBoss.gameObject.SetActive(false);
                    }
               }else if(m_pENemyAttributes.m_pEnemyType == ENEMY_TYPE.jinying)
               {
                    if(!m_pJinying.gameObject.activeSelf)
                    {
                         m_pJinying.gameObject.SetActive(true);
                         m_pBoss.gameObject.SetActive(false);
                         m_pXiaoguai.gameObject.SetActive(false);
                    }
                  
               }else if(m_pENemyAttributes.m_pEnemyType == ENEMY_TYPE.Boss)
               {
                    if(!m_pBoss.gameObject.activeSelf)
                    {
                         m_pBoss.gameObject.SetActive(true);
                         m_pXiaoguai.gameObject.SetActive(false);
                         m_pJinying.gameObject.SetActive(false);
                    }
               }
               if(null!=m_pName)
               {
                    m_pName.text = m_strName;
               }
               if(null != m_pLife)
               {
                    // For example, 255000 of 510000 life gives a fill of 0.5.
                    m_pLife.fillAmount = ((float)m_pENemyAttributes.CurrentLife)/(float)(m_pENemyAttributes.Life);
                    // The flag is cleared only here, so without a life Image it stays set and this
                    // block reruns every frame.
                    m_pENemyAttributes.isDiaoxue = false;
               }
               // On death the panel is hidden. It shows again only when some enemy of that type
               // loses life.
               if(m_pENemyAttributes.CurrentLife<=0)
               {
                    if(m_pENemyAttributes.m_pEnemyType == ENEMY_TYPE.xiaoguai)
                    {
                         m_pXiaoguai.gameObject.SetActive(false);
                    }else if(m_pENemyAttributes.m_pEnemyType == ENEMY_TYPE.jinying)
                    {
                         m_pJinying.gameObject.SetActive(false);
                    }else if(m_pENemyAttributes.m_pEnemyType == ENEMY_TYPE.Boss)
                    {
                         m_pBoss.gameObject.SetActive(false);
                    }
               }
          }
	}
}
