/*
 * Scales an enemy's stats by its type in Start and keeps life and energy within their limits each
 * frame. Every life change becomes a floating number, and a loss also raises isDiaoxue so the
 * health-bar code redraws. GuanlianLife reads CurrentLife, Life and isDiaoxue, while damage code
 * writes CurrentLife.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyAttribures : BaseAttributes {
     private GameObject m_pHarm;
     /// <summary>
     /// Set here when life drops, and cleared by the health-bar updater after it redraws.
     /// </summary>
     public bool isDiaoxue{get;set;}
     public int CurrentLife
     {
          get{
               return m_nCurrentLife;
          }
          set{
               m_nCurrentLife = value;
          }
     }
     public int Life
     {
          get{
               return m_nLifeLimit;
          }
     }
     public int Attack
     {
          get{
               return m_nAttack;
          }
     }
     public int Defence
     {
          get{
               return m_nDefence;
          }
     }

     public Transform m_pHarmpos;
     public ENEMY_TYPE m_pEnemyType;
	void Start () 
     {
          if(m_pEnemyType == ENEMY_TYPE.xiaoguai)
          {
               // xiaoguai and Boss scale by the player's static level, while jinying scales by
               // this enemy's own m_nLevel. At player level 1 a xiaoguai gets 10000+1*10000*50 =
               // 510000 life, 750 energy, 100 attack and 80 defence.
               m_nLifeLimit = m_nLifeLimit+BasePlayerAttributes.m_nLevel*m_nLifeLimit*50;
               m_nCurrentLife = m_nLifeLimit;
               m_nLastLife = m_nCurrentLife;
               m_nEnergyLimit = m_nEnergyLimit+m_nLevel*m_nEnergyLimit/2;
               m_nCurrentEnergy = m_nEnergyLimit;
               m_nAttack = BasePlayerAttributes.m_nLevel*m_nAttack;
               m_nDefence =  BasePlayerAttributes.m_nLevel*m_nDefence;
          }else if(m_pEnemyType == ENEMY_TYPE.jinying)
          {
               m_nLifeLimit = m_nLifeLimit+m_nLevel*m_nLifeLimit*10*5;
               m_nCurrentLife = m_nLifeLimit;
               m_nLastLife = m_nCurrentLife;
               m_nEnergyLimit = m_nEnergyLimit+m_nLevel*m_nEnergyLimit/2;
               m_nCurrentEnergy = m_nEnergyLimit;
               m_nAttack = m_nLevel*m_nAttack*2;
               m_nDefence = m_nLevel*m_nDefence*3;
          }else if(m_pEnemyType == ENEMY_TYPE.Boss)
          {
               m_nLifeLimit = m_nLifeLimit+BasePlayerAttributes.m_nLevel*m_nLifeLimit*10*10;
               m_nCurrentLife = m_nLifeLimit;
               m_nLastLife = m_nCurrentLife;
               // Evaluated left to right in integers, so level 1 gives 500 + (1*500/2)*5 = 1750.
               m_nEnergyLimit = m_nEnergyLimit+BasePlayerAttributes.m_nLevel*m_nEnergyLimit/2*5;
               m_nCurrentEnergy = m_nEnergyLimit;
               m_nAttack = BasePlayerAttributes.m_nLevel*m_nAttack*3;
               m_nDefence = BasePlayerAttributes.m_nLevel*m_nDefence*5;
          }

          if(null == m_pHarm)
          {
               m_pHarm = Resources.Load<GameObject>("Prefabs/Harm");
          }

	}
	
	void Update () {
          // Clamping also resets m_nLastLife, so a gain that overshoots the limit shows no heal
          // number.
          if(m_nCurrentLife>=m_nLifeLimit)
          {
               m_nCurrentLife = m_nLastLife = m_nLifeLimit;
          }
          if(m_nCurrentEnergy >= m_nEnergyLimit)
          {
               m_nCurrentEnergy = m_nEnergyLimit;
          }
          


          // The floating number is spawned at m_pHarmpos, which must be assigned.
          if(m_nLastLife !=m_nCurrentLife && m_nCurrentLife<m_nLastLife)
          {
               isDiaoxue = true;
               CreateShowHarm(m_pHarm,m_nLastLife-m_nCurrentLife,m_pHarmpos.position,HARM_TYPE.eReduceLife);
               Debug.Log("last"+m_nLastLife+" current"+m_nCurrentLife);
               m_nLastLife = m_nCurrentLife;
          }
          else if(m_nLastLife !=m_nCurrentLife && m_nCurrentLife>m_nLastLife)
          {
               CreateShowHarm(m_pHarm,m_nCurrentLife-m_nLastLife,m_pHarmpos.position,HARM_TYPE.eAddLife);
               m_nLastLife = m_nCurrentLife;
          }

          if(Input.GetKeyDown(KeyCode.I))
          {
               // Debug heal. It lands after this frame's checks, so its number appears on the next
               // frame, or not at all if it pushes life past the limit.
               m_nCurrentLife+=20;
          }

	}

     private void GuanlianLife(Image pimage,int num,int numlimit)
     {
          if(null !=pimage)
          {
               pimage.fillAmount = (float)num/(float)numlimit;
          }
     }
}
