/*
 * Binds the player's static stats to HUD bars and floating numbers. Start copies
 * BasePlayerAttributes into the inherited fields and refills life. Each Update redraws the bars
 * and level text, shows damage or heal numbers from the change since the last frame, and checks
 * for a level-up. CurrentLife, Attack and Defence read and write the static fields directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerAttribures : BaseAttributes {
     public Image m_pLife;
     public Image m_pEnegy;
     public Image m_pEXP;
     public Text  m_pLevel ;
     private GameObject m_pHarm;
     public Transform m_pHarmpos;
     public int CurrentLife
     {
          get{
               return BasePlayerAttributes.m_nCurrentLife;
          }set{
               BasePlayerAttributes.m_nCurrentLife = value;
          }
     }
     public int Attack
     {
          get{
               return BasePlayerAttributes.m_nAttack;
          }
     }
     public int Defence
     {
          get{
               return BasePlayerAttributes.m_nDefence;
          }
     }

	void Start () 
     {
          
          m_nLifeLimit = BasePlayerAttributes.m_nLifeLimit;
          // Starts at full life, overriding the static current life. It also matches m_nLastLife
          // so that no number shows on the first frame.
          CurrentLife = m_nLifeLimit;
          m_nLastLife = CurrentLife;
          m_nEnergyLimit = BasePlayerAttributes.m_nEnergyLimit;
          m_nCurrentEnergy = m_nEnergyLimit;
          m_nAttack = BasePlayerAttributes.m_nAttack;
          m_nDefence = BasePlayerAttributes.m_nDefence;
          m_nEXPLimit = BasePlayerAttributes.m_nEXPLimit;
          m_nCurrentEXP = BasePlayerAttributes.m_nCurrentEXP;
          Debug.Log("dangqian"+BasePlayerAttributes.m_nCurrentEXP+"zong"+BasePlayerAttributes.m_nEXPLimit);
          if(null == m_pHarm)
          {
               m_pHarm = Resources.Load<GameObject>("Prefabs/Harm");
          }
	}
	
	void Update () 
     {
          if(null != m_pEXP)
          {
               m_pEXP.fillAmount = (float)BasePlayerAttributes.m_nCurrentEXP/(float)(BasePlayerAttributes.m_nEXPLimit);
          }
			    if(null != m_pLevel)
               {
                    m_pLevel.text = System.Convert.ToString(BasePlayerAttributes.m_nLevel);
               }
               if(m_nCurrentEnergy >= m_nEnergyLimit)
               {
                    m_nCurrentEnergy = m_nEnergyLimit;
               }
               this.GuanlianLife(m_pLife,CurrentLife,m_nLifeLimit);
               this.GuanlianLife(m_pEnegy,m_nCurrentEnergy,m_nEnergyLimit);

               if(m_nLastLife !=CurrentLife && CurrentLife<m_nLastLife)
               {
                    CreateShowHarm(m_pHarm,m_nLastLife-CurrentLife,m_pHarmpos.position,HARM_TYPE.pReduceLIfe);
                    m_nLastLife = CurrentLife;
               }
               else if(m_nLastLife !=CurrentLife && CurrentLife>m_nLastLife)
               {
                    // Heals are capped at the limit, and the number shows only the part that fit.
                    // Life 900 healed by 450 with a limit of 1000 becomes 1000 and shows 100.
                    if(CurrentLife >=m_nLifeLimit)
                    {
                         CurrentLife = m_nLifeLimit;
                         CreateShowHarm(m_pHarm,m_nLifeLimit-m_nLastLife,m_pHarmpos.position,HARM_TYPE.pAddLife);
                    }else
                    {
                         CreateShowHarm(m_pHarm,CurrentLife-m_nLastLife,m_pHarmpos.position,HARM_TYPE.pAddLife);
                    }
                    
                    m_nLastLife = CurrentLife;
               }

               // Passes the static fields by reference so the new level and leftover EXP are
               // written back to them.
               PromoteLevel(ref BasePlayerAttributes.m_nCurrentEXP,BasePlayerAttributes.m_nEXPLimit,ref BasePlayerAttributes.m_nLevel);
	}

     private void ChangeShuxing()
     {
          // Limits compound because each level multiplies the already scaled static value. The
          // life limit of 1000 becomes 2000 at level 2 and 6000 at level 3, and the EXP limit of
          // 500 becomes 1000 and then 3000.
          m_nLifeLimit = BasePlayerAttributes.m_nLifeLimit  = BasePlayerAttributes.m_nLevel*BasePlayerAttributes.m_nLifeLimit;
          // A level-up refills life and syncs m_nLastLife, so the refill shows no heal number.
          CurrentLife = m_nLifeLimit;
          m_nLastLife = CurrentLife;
          // Energy is halved after multiplying: 2*500/2 = 500 at level 2, then 3*500/2 = 750 at
          // level 3.
          m_nEnergyLimit = BasePlayerAttributes.m_nEnergyLimit = BasePlayerAttributes.m_nLevel*BasePlayerAttributes.m_nEnergyLimit/2;
          m_nCurrentEnergy = m_nEnergyLimit;
          m_nAttack = BasePlayerAttributes.m_nAttack = BasePlayerAttributes.m_nAttack*BasePlayerAttributes.m_nLevel;
          m_nDefence = BasePlayerAttributes.m_nDefence = BasePlayerAttributes.m_nDefence*BasePlayerAttributes.m_nLevel;
          m_nEXPLimit = BasePlayerAttributes.m_nEXPLimit = BasePlayerAttributes.m_nLevel*BasePlayerAttributes.m_nEXPLimit;
          m_nCurrentEXP = BasePlayerAttributes.m_nCurrentEXP;
     }

     private void PromoteLevel(ref int nCurrentEXP,int nEXP,ref int nLevel)
     {

          // Gains at most one level per call and keeps the surplus. 620 EXP against a limit of 500
          // gives level 2, 120 EXP and a new limit of 1000.
          if(nCurrentEXP >= nEXP)
          {
               nLevel++;
               nCurrentEXP = nCurrentEXP-nEXP;
               ChangeShuxing();
               
          }
     }

     private void SaveData()
     {

     }

     private void GuanlianLife(Image pimage,int num,int numlimit)
     {
          if(null !=pimage)
          {
               pimage.fillAmount = (float)num/(float)numlimit;
          }
     }
}
