/*
 * Recomputes the boss's state every frame from its distance to the player and its current life,
 * and exposes it through BossState for BossGetStateControl and EnemyAtkCont. Death overrides any
 * result based on distance.
 */
using UnityEngine;

/// <summary>
/// boss状态的切换
/// </summary>
public class BossSetState : MonoBehaviour {

    //获取玩家的transform
    private Transform m_pPlayer;
    //动画器
    private Animator m_pAnimator;
    //属性数据的获取
    private EnemyAttribures m_pEnemyAttributes;
    //boss距离玩家的距离
    private float m_fToTargetDistance;

    private BOSS_STATE m_pBossState;

    /// <summary>
    /// Anything written through the setter lasts only until the next Update, which overwrites the
    /// state.
    /// </summary>
    public BOSS_STATE BossState
    {
        get
        {
            return m_pBossState;
        }
        set
        {
            m_pBossState = value;
        }
    }

    // Use this for initialization
    void Start ()
    {
        if (null == m_pPlayer)
        {
            m_pPlayer = GameObject.Find("Player").transform;
        }
        if (null == m_pAnimator)
        {
            m_pAnimator = GetComponent<Animator>();
        }
        if (null == m_pEnemyAttributes)
        {
            m_pEnemyAttributes = GetComponent<EnemyAttribures>();
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        m_fToTargetDistance = Vector3.Distance(transform.position, m_pPlayer.position); 

        m_pBossState = SetState(m_fToTargetDistance, m_pEnemyAttributes.CurrentLife);
        Debug.Log(m_pBossState.ToString());
	}

    /// <summary>
    /// The distance bands are: up to 3 gives Atk, more than 3 up to 15 gives Pause, and beyond 15
    /// gives Idle. For example, a distance of exactly 3 gives Atk and exactly 15 gives Pause.
    /// </summary>
    private BOSS_STATE SetState(float fDis, int nLife)
    {
        BOSS_STATE pRenState = BOSS_STATE.None;
        //当距离大于3小于等于15时，当前状态为暂停
        if (fDis > 3 && fDis <= 15)
        {
            pRenState = BOSS_STATE.Pause;
        }
        //当距离小于3时，当前状态为攻击
        else if (fDis <= 3)
        {
            pRenState = BOSS_STATE.Atk;
        }
        //当距离大于15时，当前状态为空闲
        else if (fDis > 15)
        {
            pRenState = BOSS_STATE.Idle;
        }
        //如果boss生命为零，那么当前状态为死亡
        if (nLife <= 0)
        {
            // This check runs last so that zero or negative life wins over any distance band.
            pRenState = BOSS_STATE.Death;
        }

        //返回值
        return pRenState;
    }
}
