/*
 * Applies periodic skill effects. TornadoHarm fires every 5.5 seconds, starting on its first
 * frame, and routes its BUILE_NUMBER to one of three base-class helpers. CalculateHarm hits tagged
 * enemies around this object, CalculateFanweiHarm hits them around a given point, and
 * CalculateZhiliao heals the player. Damage is the player's Attack times a per-skill factor, less
 * the target's Defence, written into EnemyAttribures.CurrentLife, where the floating number and
 * health bar pick it up.
 */
using UnityEngine;

public class BaseBuileHarm : MonoBehaviour {
     public BUILE_NUMBER m_pBuilenum;

     protected void CalculateHarm(Collider[] pCollider,float fFanwei,BUILE_NUMBER pBuild)
     {
          // The result replaces only the local parameter, and the caller's array is left
          // unchanged.
          pCollider = Physics.OverlapSphere(transform.position,fFanwei);
          if(pCollider.Length >=1)
          {
               for(int i =0;i<pCollider.Length;i++)
               {
                    // Each matching collider takes a hit, so an enemy with two tagged colliders in
                    // range is hit twice.
                    if(pCollider[i].gameObject.tag == "Enemy" || pCollider[i].gameObject.tag == "Boss" || pCollider[i].gameObject.tag == "Jinying")
                    {
                         EnemyAttribures pEnemyAttributes = pCollider[i].gameObject.GetComponent<EnemyAttribures>();
                         int nHarmnum = GameObject.Find("Player").GetComponent<PlayerAttribures>().Attack;
                         switch(pBuild)
                         {
                         case BUILE_NUMBER.jiaocai:
                              // Example: a base Attack of 10000 doubles to 20000, and after a
                              // defence of 80 it removes 19920 life.
                              nHarmnum = nHarmnum*2;
                              break;
                         case BUILE_NUMBER.jiaoti:
                              nHarmnum = nHarmnum*5;
                              break;
                         case BUILE_NUMBER.xuanfeng:
                              nHarmnum = nHarmnum*4;
                              break;
                         case BUILE_NUMBER.shandian:
                              nHarmnum = nHarmnum*4;
                              break;
                         }
                         // When Defence exceeds the damage, the enemy's life stays as it is.
                         pEnemyAttributes.CurrentLife -= Mathf.Max(0, nHarmnum-pEnemyAttributes.Defence);
                    }
               }
          }
     }

     protected void CalculateFanweiHarm(Collider[] pCollider,Vector3 pBuildpos,float fFanwei,BUILE_NUMBER pBuild)
     {
          pCollider = Physics.OverlapSphere(pBuildpos,fFanwei);
          if(pCollider.Length >=1)
          {
               for(int i =0;i<pCollider.Length;i++)
               {
                    if(pCollider[i].gameObject.tag == "Enemy" || pCollider[i].gameObject.tag == "Boss" || pCollider[i].gameObject.tag == "Jinying")
                    {
                         EnemyAttribures pEnemyAttributes = pCollider[i].gameObject.GetComponent<EnemyAttribures>();
                         int nHarmnum = GameObject.Find("Player").GetComponent<PlayerAttribures>().Attack;

                         switch(pBuild)
                         {
                         // Only shandian is scaled here. TornadoHarm sends shandian to this
                         // method, so it deals twice Attack rather than the four times set in
                         // CalculateHarm.
                         case BUILE_NUMBER.shandian:
                              nHarmnum = nHarmnum*2;
                              break;

                         }
                         pEnemyAttributes.CurrentLife -= Mathf.Max(0, nHarmnum-pEnemyAttributes.Defence);
                    }
               }
          }
     }

     protected void CalculateZhiliao(BUILE_NUMBER pBuild)
     {
          PlayerAttribures pPlayerAttributes = GameObject.Find("Player").GetComponent<PlayerAttribures>();
          // The heal is based on the player's Defence: 90 times 5 gives 450 life, which
          // PlayerAttribures caps at the life limit.
          int nAttack = pPlayerAttributes.Defence;
          switch(pBuild)
          {
          case BUILE_NUMBER.zhiliao:
               nAttack = nAttack *5;
               break;
          }
          pPlayerAttributes.CurrentLife +=nAttack;


     }

}

public class TornadoHarm : BaseBuileHarm {

     private Collider[] m_pCollider;
     private PlayerAttribures m_pPlayerAttributes;
     private EnemyAttribures m_pEnemyAttributes;
     private float m_fExplosionRadius =2.0f;
     /// <summary>
     /// Starts at the interval so the first Update fires at once.
     /// </summary>
     private float m_fCurrentAtkTime = 5.5f;
     private Transform m_pPlayer;

	void Start () {
         
          if(null == m_pPlayerAttributes)
          {
               m_pPlayerAttributes = GameObject.Find("Player").GetComponent<PlayerAttribures>();
          }

          if(null == m_pPlayer)
          {
               m_pPlayer = GameObject.Find("Player").transform;
          }
	}
	
	void Update ()
 {
          if(m_fCurrentAtkTime>=5.5f)
          {
               // The radius is set per case: 4 for jiaocai, 2 for jiaoti and xuanfeng, and 5
               // around the player for shandian; zhiliao uses none.
               switch (m_pBuilenum)
               {
               case BUILE_NUMBER.jiaocai:
                    {
                         m_fExplosionRadius = 4;
                         CalculateHarm(m_pCollider,m_fExplosionRadius,m_pBuilenum);
                    }break;
               case BUILE_NUMBER.jiaoti:
                    {
                         m_fExplosionRadius = 2;
                         CalculateHarm(m_pCollider,m_fExplosionRadius,m_pBuilenum);
                    }break;
               case BUILE_NUMBER.xuanfeng:
                    {
                         m_fExplosionRadius = 2;
                         CalculateHarm(m_pCollider,m_fExplosionRadius,m_pBuilenum);
                    }break;
               case BUILE_NUMBER.shandian:
                    {
                         m_fExplosionRadius = 5;
                         CalculateFanweiHarm(m_pCollider,m_pPlayer.position,m_fExplosionRadius,m_pBuilenum);
                    }break;
               case BUILE_NUMBER.zhiliao:
                    {
                         CalculateZhiliao(m_pBuilenum);
                    }break;
               }
               // Resetting to zero discards any overshoot, and the firing frame adds no time, so
               // each hit comes about one frame later than the 5.5-second mark.
               m_fCurrentAtkTime = 0;
          }else
          {
               m_fCurrentAtkTime+=Time.deltaTime;
          }
     
	}
}
