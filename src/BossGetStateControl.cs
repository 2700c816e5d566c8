/*
 * Drives the boss each frame from the state that BossSetState computes. While no attack animation
 * is pending, it passes the state, the health fraction and the agent to GetStateControl, which
 * chases the player, turns and picks a random attack, or plays death. After an attack is
 * triggered, m_isFinish stays false until the Animator rests in Idle outside a transition.
 * Separately, at half health or below, a timer places a warning marker at the player's position
 * every 6 seconds and spawns the summon prefab at that remembered spot 2 seconds later. Start must
 * run first to cache the components, the two prefabs and the object named "Player".
 */
using UnityEngine;

/// <summary>
/// boss状态管理器
/// </summary>
public class BossGetStateControl : MonoBehaviour {

    //武器播放动画完成标识符
    private bool m_isFinish = true;
    //攻击计时器
    private float m_fCurrentTime;
    //导航器
    private NavMeshAgent m_pNavMesh;
    //获得玩家transform
    private Transform m_pPlayerTarget;
    //boss属性VM
    private EnemyAttribures m_pBossAttributes; 
    //boss状态
    private BossSetState m_pBossState;
    //动画器
    private Animator m_pAnimator;
    //场景范围物体
    private GameObject m_pBuildRange;
    //召唤
    private float m_fBuildCurrentTime;
    //技能范围
    private GameObject m_pFanweiTIshi;
    //技能等待时间
    private float m_fWaitTime;
    //范围碰撞体数据
    private GameObject m_pFanweiData;
    //攻击标识符
    private bool isAtkkulou;
    //技能范围生成位置
    private Vector3 m_vtPos = Vector3.zero;
    //召唤物产生范围数据
    private GameObject m_pBuildData;

    // Use this for initialization
    void Start ()
    {
        if (null == m_pBossAttributes)
        {
            m_pBossAttributes = GetComponent<EnemyAttribures>();
        }
        if (null == m_pBossState)
        {
            m_pBossState = GetComponent<BossSetState>();
        }
        if (null == m_pNavMesh)
        {
            m_pNavMesh = GetComponent<NavMeshAgent>();
        }
        if (null == m_pAnimator)
        {
            m_pAnimator = GetComponent<Animator>();
        }
        if (null == m_pBuildRange)
        {
            // These are templates for Instantiate: BossAtk4 is what SetRanBuild spawns, and
            // FanweiTishi is the warning marker.
            m_pBuildRange = Resources.Load<GameObject>("Prefabs/BossSkeleton/BossAtk4");
        }
        if (null == m_pFanweiTIshi)
        {
            m_pFanweiTIshi = Resources.Load<GameObject>("Prefabs/FanweiTishi");
        }
        if (null == m_pPlayerTarget)
        {
            // GameObject.Find returns null when no object has this name, and reading transform on
            // it then throws, so the scene must contain "Player" when this Start runs.
            m_pPlayerTarget = GameObject.Find("Player").transform;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        //如果动作一播放完成，才开始执行下面的状态机
        if (m_isFinish)
        {
            //执行boss状态，传入：（boss状态，动画器，boss血量，AI）
            GetStateControl(m_pBossState.BossState, m_pAnimator, (float)m_pBossAttributes.CurrentLife / m_pBossAttributes.Life, m_pNavMesh);
        }
        //如果动作未播放完成
        else
        {
            //设置动画机的参数为0
            m_pAnimator.SetInteger("Atk", 0);
            //判断是否还有下一个动作在播放
            if (!m_pAnimator.IsInTransition(0))
            {
                //判断动作机的动作是否是Idle,如果是，设置武器播放动画完成标识符为true
                if (m_pAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                {
                    // The Atk integer is held at 0 until this point, so the attack state is not
                    // re-entered before the animation returns to Idle.
                    m_isFinish = true;
                }
            }
        }

        //boss召唤物
        if (m_pBossState.BossState != BOSS_STATE.Death)
        {
            // The float cast keeps the division fractional; for example, 40 of 100 life gives 0.4,
            // which passes the half-health test.
            if ((float)m_pBossAttributes.CurrentLife / m_pBossAttributes.Life <= .5f)
            {
                // The timer only advances while health is at half or below, so the first marker
                // appears about 6 seconds after the threshold is crossed.
                if (m_fBuildCurrentTime >= 6)
                {
                    isAtkkulou = true;
                    // The position is captured here, so the summon later lands where the player
                    // stood when warned, not where the player is 2 seconds later.
                    m_vtPos = m_pPlayerTarget.position;
                    m_fBuildCurrentTime = 0f;
                    // The marker is raised 0.5 above the captured point, and m_pFanweiData keeps
                    // only the latest marker.
                    m_pFanweiData = Instantiate(m_pFanweiTIshi, new Vector3(m_vtPos.x, m_vtPos.y + .5f, m_vtPos.z), Quaternion.identity) as GameObject;
                }
                else
                {
                    m_fBuildCurrentTime += Time.deltaTime;
                }
            }

            // m_fWaitTime accumulates only while isAtkkulou is set and is reset when the summon
            // spawns; at 60 fps that is about 120 frames after the marker appears.
            if (isAtkkulou)
            {
                if (m_fWaitTime >= 2)
                {
                    m_fWaitTime = 0f;
                    // The marker stays for one more second after the summon appears at the same
                    // spot.
                    Destroy(m_pFanweiData, 1f);
                    SetRanBuild(m_vtPos, m_pBuildRange);
                    isAtkkulou = false;
                }
                else
                {
                    m_fWaitTime += Time.deltaTime;
                }
            }
        }
        else
        {
            // While dead, the agent is halted here every frame, in addition to the death handling
            // in GetStateControl.
            m_pNavMesh.Stop();
        }
        
    }

    /// <summary>
    /// 获得boss状态管理
    /// </summary>
    private void GetStateControl(BOSS_STATE pState, Animator pAnimator, float fLife, NavMeshAgent pNav)
    {
        //当前状态为死亡
        if (pState == BOSS_STATE.Death)
        {
            //调用动画器，播放死亡动画
            pAnimator.SetBool("Death", true);
            
            //把进度标识符改成true
            ScenarioProgress.m_isFinish = true;
            // These are static fields on ScenarioProgress, so the scenario sees the boss's death
            // without holding a reference to it.
            ScenarioProgress.m_fCurrentProgress = 0f;
            //延时3秒让后把boss删掉
            Destroy(gameObject, 3f);
        }
        //如果当前状态为暂停
        else if (pState == BOSS_STATE.Pause)
        {
            //让导航器计算路径，方便往目标点移动
            pAnimator.SetBool("Run", true);
            // In Pause, the destination is reset to the player's current position on every frame,
            // so the chase follows a moving target.
            pNav.SetDestination(GameObject.Find("Player").transform.position);
        }
        //如果当前状态为攻击
        else if (pState == BOSS_STATE.Atk)
        {
            //让导航器停下来，调动转身方法，执行攻击
            pAnimator.SetBool("Run", false);

            int nRandom = 0;
            // The boss's own height is used so that LookRotation yields a turn about the vertical
            // axis only.
            Vector3 vtPlayPos = new Vector3(m_pPlayerTarget.position.x, transform.position.y, m_pPlayerTarget.position.z);
            // Slerp with factor 5·deltaTime closes a share of the remaining angle each frame,
            // about 8% at 60 fps, so the turn eases in rather than snapping.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vtPlayPos - transform.position), 5 * Time.deltaTime);

            //攻击计时器计时
            if (m_fCurrentTime >= 3)
            {
                //如果boss血量大于总血量的75%，那么调用随机取得方法，取得[1,3）
                if (fLife > 0.75f)
                {
                    // The integer Random.Range excludes its upper bound, so above 75% health the
                    // result is 1 or 2.
                    nRandom = Random.Range(1, 3);
                }
                //如果boss血量小于总血量的30%，那么调用随机取得方法，取得[1,5）
                else if (fLife <= 0.3f)
                {
                    // At or below 30% health the result is 1 to 4; in between, for example at 0.5,
                    // the last branch gives 1, 2 or 3.
                    nRandom = Random.Range(1, 5);
                }
                //如果以上情况都不满足，调用随机取得方法，取得[1,4)
                else
                {
                    nRandom = Random.Range(1, 4);
                }
                //计时器置零
                m_fCurrentTime = 0;
                //把最终取得的随机数给动画机参数
                pAnimator.SetInteger("Atk", nRandom);
                //动作标识符置为false
                m_isFinish = false;
            }
            //如果计时器没有计时完成，计数器开始计时
            else
            {
                //动作参数赋值为0
                pAnimator.SetInteger("Atk", 0);
                // The timer advances only in Atk frames between attacks, so the first attack comes
                // 3 seconds after the boss enters range.
                m_fCurrentTime += Time.deltaTime;
            }
        }
        //如果状态不是以上，让动画器参数归零，并且让导航器停下来
        else
        {
            pAnimator.SetBool("Run", false);
            // Idle, None and any other state stop the agent and clear the run animation.
            pNav.Stop();
        }
    }

    //生成boss召唤物
    private void SetRanBuild(Vector3 pTarget, GameObject pBuild)
    {
        // m_pBuildData keeps only the most recent summon; earlier ones are not tracked here.
        m_pBuildData = Instantiate(pBuild, pTarget, Quaternion.identity) as GameObject;
    }
}
