/*
 * Applies an enemy's melee hit to the player partway through its attack animation. Once Atk1 or
 * Atk2 passes halfway, SetEnemyAtk returns true and clears m_isFinish, and GetAtkControl then
 * deals damage if the player is within reach. m_isFinish returns to true only when the Animator is
 * back in Idle, so each swing can hit once. When the enemy's state reads Death, one energy effect
 * is spawned, and a xiaoguai also grants experience and scenario progress. Which state component
 * is read depends on m_pEnemyType.
 */
using UnityEngine;

/// <summary>
/// 敌人播放动画脚本
/// </summary>
public class EnemyAtkCont : MonoBehaviour {

    //敌人动作机
    private Animator m_pEnemyAnimator;
    //玩家
    private Transform m_pPlayer;
    //武器播放动画完成标识符
    private bool m_isFinish = true;
    //敌人的状态获取
    private EnemyControl m_pState;
    //boss的状态获取
    private BossSetState m_pBossState;
    //回魔效果
    private GameObject m_pEnegyEffect;
    //回魔
    private GameObject m_pEnegy;
    //获取敌人属性
    private EnemyAttribures m_pEnemyAttributes;
    //回魔标识符
    private bool isEnegy;
    //获得经验计时器
    private float m_fEXPTime = 60;
    

	// Use this for initialization
	void Start ()
    {
        if (null == m_pEnemyAttributes)
        {
            m_pEnemyAttributes = GetComponent<EnemyAttribures>();
        }
        if (null == m_pEnemyAnimator)
        {
            m_pEnemyAnimator = GetComponent<Animator>();
        }
        if (null == m_pPlayer)
        {
            m_pPlayer = GameObject.Find("Player").transform;
        }
        if (null == m_pEnegyEffect)
        {
            // If this load yields null, the death effect and the xiaoguai reward inside the null
            // check are both skipped.
            m_pEnegyEffect = Resources.Load<GameObject>("Prefabs/EnegyEffect");
        }

        //如果是近战
        if (m_pEnemyAttributes.m_pEnemyType == ENEMY_TYPE.xiaoguai)
        {
            // Only the state component matching the type is fetched, and Update reads only that
            // one; types other than xiaoguai and Boss do nothing in Update.
            if (null == m_pState)
            {
                m_pState = GetComponent<EnemyControl>();
            }
        }
        //如果是boss
        else if (m_pEnemyAttributes.m_pEnemyType == ENEMY_TYPE.Boss)
        {
            if (null == m_pBossState)
            {
                m_pBossState = GetComponent<BossSetState>();
            }
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        //是否为近战
        if(m_pEnemyAttributes.m_pEnemyType == ENEMY_TYPE.xiaoguai)
        {
            //播放动画的变量如果为true
            if (m_isFinish)
            {
                //让方法调用动画播放开始器返回的bool值
                GetAtkControl(SetEnemyAtk(m_pEnemyAnimator, ref m_isFinish), m_pPlayer, m_pEnemyAttributes.m_pEnemyType);
            }
            else
            { 
                //如果当前没有播放下一个动画
                if (!m_pEnemyAnimator.IsInTransition(0))
                {
                    // Returning to Idle re-arms the hit for the next swing.
                    if (m_pEnemyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                    {
                        m_isFinish = true;
                    }
                }
            }

            //敌人消失时播放魔力特效
            if (m_pState.EnemyState == ENEMY_NEWSTATE.Death)
            {
                // m_pEnegy is non-null after the first spawn, so the effect and the reward happen
                // only once per death.
                if (null != m_pEnegyEffect && null == m_pEnegy)
                {
                    m_pEnegy = Instantiate(m_pEnegyEffect, transform.position, Quaternion.identity) as GameObject;
                    // m_fEXPTime starts at 60 and is only ever set to 0 in this class, so each
                    // enemy grants the reward at most once.
                    if (m_fEXPTime >= 60)
                    {
                        m_fEXPTime = 0;
                        // These statics are shared by the player and the scenario: 100 experience
                        // and 4 progress per defeated xiaoguai.
                        BasePlayerAttributes.m_nCurrentEXP += 100;
                        ScenarioProgress.m_fCurrentProgress += 4f;
                        Debug.Log("我进来一下了" + ScenarioProgress.m_fCurrentProgress.ToString());
                    }
                }
            }
        }
        //如果敌人是boss
        else if(m_pEnemyAttributes.m_pEnemyType == ENEMY_TYPE.Boss)
        {
            //播放动画的变量如果为true
            if (m_isFinish)
            {
                //让方法调用动画播放开始器返回的bool值
                GetAtkControl(SetEnemyAtk(m_pEnemyAnimator, ref m_isFinish), m_pPlayer, m_pEnemyAttributes.m_pEnemyType);
            }
            else
            {
                //如果当前没有播放下一个动画
                if (!m_pEnemyAnimator.IsInTransition(0))
                {
                    if (m_pEnemyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                    {
                        m_isFinish = true;
                    }
                }
            }

            //boss消失时播放魔力特效
            if (m_pBossState.BossState == BOSS_STATE.Death)
            {
                if (null != m_pEnegyEffect && null == m_pEnegy)
                {
                    // A boss gets only the effect here; its progress reset is done in
                    // BossGetStateControl.
                    m_pEnegy = Instantiate(m_pEnegyEffect, transform.position, Quaternion.identity) as GameObject;
                }
            }
        }
	}

    /// <summary>
    /// 敌人播放动画开始
    /// </summary>
    /// <returns><c>true</c>,完成播放动作并且不是空闲状态, <c>false</c>, 没有完成播放动作.</returns>
    /// <param name="pAni">动画.</param>
    /// <param name="isFinish">是否播放动作标识符.</param>
    private bool SetEnemyAtk(Animator pAni, ref bool isFinish)
    {
        //返回的bool值
        bool pRetun = false;
        //如果此时动画器为空,返回bool值为false
        if (null == pAni)
        {
            // Without an Animator no hit is reported, and m_isFinish stays true.
            return pRetun;
        }
        //如果此时没有播放下一个动画，并且动画器当前为Atk1或Atk2，
        else if (!pAni.IsInTransition(0) && pAni.GetCurrentAnimatorStateInfo(0).IsName("Atk1") || pAni.GetCurrentAnimatorStateInfo(0).IsName("Atk2"))
        {
            //动作的执行进度大于50%，bool值给true
            if (pAni.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.5f)
            {
                //返回bool值true
                pRetun = true;
                //标识符置为false
                isFinish = false;
            }
        }

        // This is called only while m_isFinish is true and clears it when returning true, so it
        // returns true once per swing. For a 1-second clip, that happens about 0.5 seconds in.
        return pRetun;
    }

    
    /// <summary>
    /// 监听Tag为播放动作的物体范围与敌人之间的距离
    /// </summary>
    /// <param name="isAtk">if set to <c>true</c> is atk.</param>
    /// <param name="pTarget">Target.</param>
    /// <param name="pType">类型</param>
    private void GetAtkControl(bool isAtk, Transform pTarget, ENEMY_TYPE pType)
    {
        //如果bool值为true
        if (isAtk)
        {
            // The reach stays 0 for types without a branch, which would require standing at the
            // player's exact position.
            float fDis = 0;
            //如果敌人种类是近战
            if (pType == ENEMY_TYPE.xiaoguai)
            {
                // Reach is 2 for xiaoguai and 3 for jinying or Boss; any other type keeps 0.
                fDis = 2f;
            }
            //如果敌人种类是jinying或boss
            else if (pType == ENEMY_TYPE.jinying || pType == ENEMY_TYPE.Boss)
            {
                fDis = 3f;
            }

            // The distance is full 3D, so a difference in height also counts against the reach.
            if (Vector3.Distance(transform.position, pTarget.position) <= fDis)
            {
                EnemyAttribures pEnemyJinzhan = GetComponent<EnemyAttribures>();
                PlayerAttribures pPlayerAttributes = pTarget.GetComponent<PlayerAttribures>();
                // The base damage is Attack minus Defence, floored at 1, and the dealt damage is
                // base + (int)(base × r) with r from 0.5 to 1.2. For example, Attack 20 and
                // Defence 12 give base 8, and r = 0.75 adds 6, for 14. A floored base of 1 adds 0
                // unless r reaches 1.2.
                int nAttack = pEnemyJinzhan.Attack - pPlayerAttributes.Defence;
                if (nAttack <= 1)
                {
                    nAttack = 1;
                }
                // The damage is subtracted from the static BasePlayerAttributes life, while
                // Defence is read from the player's PlayerAttribures component.
                BasePlayerAttributes.m_nCurrentLife -= nAttack + (int)(nAttack* Random.Range(0.5f, 1.2f));
            }
        }
    }
}
