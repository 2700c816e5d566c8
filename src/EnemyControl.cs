/*
 * Runs a melee enemy's AI. Each frame it applies gravity, derives a state from its distance to the
 * player and to its spawn point, then acts on that state by steering a NavMeshAgent, swapping it
 * with a NavMeshObstacle, setting Animator parameters and moving the CharacterController
 * vertically. After an attack is triggered, m_isFinishAni stops the state from being acted on
 * until the Animator returns to Idle, although the state is still recomputed. m_pLastEnemyState
 * carries history between frames, so transitions depend on the previous state. Once life reaches 0
 * the state stays Death, navigation and collision are disabled, and the object is destroyed after
 * the death clip nearly ends.
 */
using UnityEngine;

/// <summary>
/// 敌人状态脚本
/// </summary>
public class EnemyControl : MonoBehaviour {

    //敌人新状态
    private ENEMY_NEWSTATE m_pEnemyState = ENEMY_NEWSTATE.Idle;
    //玩家距离敌人距离
    private float m_fEneToPlayerDis;
    //攻击距离
    private float m_fAtkDis = 2f;
    //进入战斗距离
    private float m_fWarnAtkDis = 8f; 
    //跟踪距离
    private float m_fFollowDis = 15f;
    //玩家类型的transform
    private Transform m_pPlayerTarget;
    //这是存储上个状态的变量
    private ENEMY_NEWSTATE m_pLastEnemyState = ENEMY_NEWSTATE.Idle;
    //敌人初始点
    private Vector3 m_vtInitialPos = Vector3.zero;
    //敌人追击速度
    private float m_fMoveSpeed = 2f;
    //敌人巡逻速度
    private float m_fWalkSpeed = 1f;
    //敌人重力
    private float m_fGravity = 9.8f;
    //敌人的高度
    private float m_fheight;
    //该脚本挂载的物体移动的物体
    private CharacterController m_pCharacterController;
    //碰撞物体的设置
    private CollisionFlags m_pCollisionFlags;
    //敌人移动向量
    private Vector3 m_vtMove = Vector3.zero;
    //敌人播放动画的等待时间计时器
    private float m_fCurrentTime;
    //敌人播放动画的等待时间
    private float m_fWaitTime = 2f;

    //敌人的动画器
    private Animator m_pAnimator;
    //敌人属性
    private EnemyAttribures m_pEnemyAttributes;
    //导航器的获取
    private NavMeshAgent m_pNavmesh;


    //武器播放动画完成标识符
    private bool m_isFinishAni = true;
    //巡逻变量
    private Vector3 m_vtXunluopos = Vector3.zero;
    //导航障碍物
    private NavMeshObstacle m_pNavObs;


    /// <summary>
    /// EnemyAtkCont reads this state; a value set through the setter is replaced at the next Update
    /// unless the state is Death.
    /// </summary>
    public ENEMY_NEWSTATE EnemyState
    {
        get
        {
            return m_pEnemyState;
        }
        set
        {
            m_pEnemyState = value;
        }
    }

    //判断是否在地面
    public bool isGroud
    {
        get
        {
            // True when Below is among the flags, so touching a wall on the ground still counts
            // as grounded.
            return (m_pCollisionFlags & CollisionFlags.Below) != 0 ? true : false;
        }
    }

	// Use this for initialization
	void Start ()
    {
        //记录初始点位置
        m_vtInitialPos = transform.position;

        if (null == m_pNavmesh)
        {
            m_pNavmesh = GetComponent<NavMeshAgent>();
        }

        if (null == m_pPlayerTarget)
        {
            // This fails at Start if no object named "Player" exists.
            m_pPlayerTarget = GameObject.Find("Player").transform;
        }
        if(null == m_pCharacterController)
        {
            m_pCharacterController = GetComponent<CharacterController>();
        }

        if(null == m_pAnimator)
        {
            m_pAnimator = GetComponent<Animator>();
        }

        if(null == m_pEnemyAttributes)
        {
            m_pEnemyAttributes = GetComponent<EnemyAttribures>();
        }

        if (null == m_pNavObs)
        {
            m_pNavObs = GetComponent<NavMeshObstacle>();
        }

        // The patrol point starts at the spawn point, so the first Xunluo frame is already within
        // 2 and at once picks a random point.
        m_vtXunluopos = transform.position;
	}

	
	// Update is called once per frame
	void Update ()
    {
        // Gravity runs first, using the collision flags from the previous frame's Move.
        // SetEnemyState then checks, in order: more than 15 from spawn gives Goback; the player
        // within 2 gives Atk; after Atk, or at 8 or more after Pause, gives Pause; the player
        // between 2 and 8 gives Pause unless returning; beyond 8 gives Xunluo when the last state
        // was neither Goback nor Pause. For example, if the player steps from 1.5 to 2.5 away, a
        // last state of Atk yields Pause, so the enemy chases.
        SetGravityHight();
        //如果敌人血量为零
        if (m_pEnemyAttributes.CurrentLife <= 0)
        {
            //敌人状态为死亡
            m_pEnemyState = ENEMY_NEWSTATE.Death;
        }

        //如果敌人状态不是死亡
        if (m_pEnemyState != ENEMY_NEWSTATE.Death)
        {
            //执行敌人新状态机
            m_pEnemyState = SetEnemyState(ref m_pEnemyState, ref m_pLastEnemyState, ref m_fEneToPlayerDis);

            //如果武器播放动画完成的标识符为true
            if (m_isFinishAni)
            {
                //执行敌人状态控制台，传入地方状态变量
                GetStateControl(ref m_pEnemyState);
            }
                //如果武器没有播放完动画
            else
            {
                //如果当前不是是下一个动画播放状态，并且动画为Idle
                if (!m_pAnimator.IsInTransition(0) && m_pAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                {
                    Debug.Log("我完成动作了");
                    // The next frame's state is acted on again once the attack animation has
                    // settled in Idle.
                    m_isFinishAni = true;
                }
                    //如果动画器的动画状态机是Ack1 或Ack2
                else if (!m_pAnimator.IsInTransition(0) && m_pAnimator.GetCurrentAnimatorStateInfo(0).IsName("Atk1") || m_pAnimator.GetCurrentAnimatorStateInfo(0).IsName("Atk2"))
                {
                    //攻击动画参数记为0
                    m_pAnimator.SetInteger("Atk", 0);
                }
            }//如果之前的当前状态为死亡
        }
        else
        {
            //动画机死亡动作参数设置为true
            m_pAnimator.SetBool("Death", true);
            //将敌人的characterController关掉，不让其参与碰撞监听
            transform.GetComponent<CharacterController>().enabled = false;
            //将敌人的NavMeshAgent关掉，不反正参与碰撞监听
            m_pNavmesh.enabled = false;
            // While dead, all three are disabled every frame, so the body neither blocks nor
            // navigates.
            m_pNavObs.enabled = false;
            //如果当前没有播放下一个动作
            if (!m_pAnimator.IsInTransition(0))
            {
                //如果动画机的动作状态机为Death
                if (m_pAnimator.GetCurrentAnimatorStateInfo(0).IsName("Death"))
                {
                    //判断当前动作的时间是否大于0.95f
                    if (m_pAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.95f)
                    {
                        //延时两秒把敌人删除
                        Destroy(gameObject, 2f);
                    }
                }
            }
        }
	}


    /// <summary>
    /// 敌人的状态机(有AI)
    /// </summary>
    /// <returns>敌人的当前状态.</returns>
    /// <param name="pState">敌人现存状态.</param>
    /// <param name="pLastState">敌人前一个状态.</param>
    /// <param name="fEneToPlayerdis">玩家与敌人的距离.</param>
    private ENEMY_NEWSTATE SetEnemyState(ref ENEMY_NEWSTATE pState, ref ENEMY_NEWSTATE pLastState, ref float fEneToPlayerdis)
    {
        //玩家与敌人的距离
        fEneToPlayerdis = Vector3.Distance(transform.position, m_pPlayerTarget.position);
        //出生点与敌人的距离
        float fDis = Vector3.Distance(m_vtInitialPos, transform.position);
        //如果现存距离大于15
        if (fDis > m_fFollowDis)
        {
            //将现存状态为记录状态
            pLastState = pState;
            //再将现存状态改为返回状态
            pState = ENEMY_NEWSTATE.Goback;
        }
        //如果玩家与敌人的距离小于等于2
        else if (fEneToPlayerdis <= m_fAtkDis)
        {
            //将现存状态为记录状态
            pLastState = pState;
            //现存状态改为攻击状态
            pState = ENEMY_NEWSTATE.Atk;
        }
        //如果玩家与敌人的距离超过8并且前一个状态是暂停状态,或者前一个状态是攻击状态
        else if ((fEneToPlayerdis >= m_fWarnAtkDis && pLastState == ENEMY_NEWSTATE.Pause) ||(pLastState == ENEMY_NEWSTATE.Atk))
        {
            //将现存状态为记录状态
            pLastState = pState;
            //现存状态改为暂停状态
            pState = ENEMY_NEWSTATE.Pause;
        }

        //如果玩家与敌人的距离小于等于8，且敌人的距离大于2
        else if(fEneToPlayerdis <= m_fWarnAtkDis && fEneToPlayerdis > m_fAtkDis)
        {
            //如果当前状态或者前一个状态不是返回状态或者前一个状态是巡逻状态
            if ((pState != ENEMY_NEWSTATE.Goback) || (pLastState == ENEMY_NEWSTATE.Xunluo))
            {
                //将现存状态为记录状态
                pLastState = pState;
                //现存状态改为暂停状态
                pState = ENEMY_NEWSTATE.Pause;
            }
        }

        //如果距离大于8且，前一个状态不是返回状态或前一个状态不是暂停状态
        else if(fEneToPlayerdis > m_fWarnAtkDis && pLastState != ENEMY_NEWSTATE.Goback && pLastState != ENEMY_NEWSTATE.Pause)
        {
            //将现存状态为记录状态
            pLastState = pState;
            //现存状态改为巡逻状态
            pState = ENEMY_NEWSTATE.Xunluo;
        }

        //返回现存状态
        return pState;
    }

    /// <summary>
    /// 敌人的状态控制台
    /// </summary>
    /// <param name="pState">敌人的现存状态.</param>
    private void GetStateControl(ref ENEMY_NEWSTATE pState)
    {
        //如果敌人的当前状态为跑步
        if (pState == ENEMY_NEWSTATE.Run || pState == ENEMY_NEWSTATE.Pause)
        {
            // Run and Pause both chase the player through the agent, with the agent's destination
            // reset to the player each frame.
            if (pState != ENEMY_NEWSTATE.Atk)
            {
                //导航器打开
                if (!m_pNavmesh.enabled)
                {
                    // In every moving state the agent is on and the obstacle is off; only Atk
                    // reverses this. Both are kept from being enabled together.
                    m_pNavmesh.enabled =true;
                }

                if (m_pNavObs.enabled)
                {
                    m_pNavObs.enabled = false;
                }
                
                // Xunluo is cleared so that the walk and run animation flags are not set at once.
                m_pAnimator.SetBool("Xunluo", false);
                //将敌人的跑步动画变为true
                m_pAnimator.SetBool("Run", true);
                //画线，//起点为敌人transform，终点为玩家transform，颜色为红色
                Debug.DrawLine(transform.position, m_pPlayerTarget.position, Color.red);
                //创建二维向量，把玩家的transform.x， 敌人的transform.y， 玩家的transform.z的赋予二维向量
                Vector3 vtPlayTarget = new Vector3(m_pPlayerTarget.position.x, transform.position.y, m_pPlayerTarget.position.z);
                //把导航器的目标点设置为玩家的transform
                m_pNavmesh.SetDestination(m_pPlayerTarget.position);
            }
        }
        //如果敌人的当前状态为攻击状态
        else if (pState == ENEMY_NEWSTATE.Atk)
        {
            //导航器关掉
            if (m_pNavmesh.enabled)
            {
                // In Atk the enemy stands still, turns only about the vertical axis, and after
                // every 2 seconds of accumulated Atk time sets Atk to 1 or 2 and clears
                // m_isFinishAni. That stops state handling until the swing ends.
                m_pNavmesh.enabled = false;
            }


            if (!m_pNavObs.enabled)
            {
                // The enabled obstacle makes other agents path around the standing enemy.
                m_pNavObs.enabled = true;
            }
            //如果敌人当前的动画参数设置为false
            m_pAnimator.SetBool("Run", false);
            //移动向量的赋值为0
            m_vtMove.Set(0f, 0f, 0f);
            //创建二维向量，把玩家的transform.x， 敌人的transform.y， 玩家的transform.z的赋予二维向量
            Vector3 vtPlayTarget = new Vector3(m_pPlayerTarget.position.x, transform.position.y, m_pPlayerTarget.position.z);
            //让敌人的transform转向玩家，转向的速度为5
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vtPlayTarget - transform.position), 5 * Time.deltaTime);
            //敌人播放动画的等待时间(计时器)
            if (m_fCurrentTime >= m_fWaitTime)
            {
                //随机取得播放那种动画[1,3)
                int nRandom = Random.Range(1, 3);
                //把随机数赋值给播放动画参数
                m_pAnimator.SetInteger("Atk", nRandom);
                //武器攻击动画播放完成标志符为false
                m_isFinishAni = false;
                //如果等待的时间过后，计时器为0
                m_fCurrentTime = 0;
            }
                //如果等待的时间没有过后，计时器计时
            else
            {
                //动画开始标识符为0
                m_pAnimator.SetInteger("Atk", 0);
                //计时器计时
                m_fCurrentTime += Time.deltaTime;
            }
        }
        //如果敌人的状态为返回
        else if (pState == ENEMY_NEWSTATE.Goback)
        {
            //导航器打开
            if (!m_pNavmesh.enabled)
            {
                // Goback walks to the spawn point; within 3.5 of it, the state is switched to
                // Xunluo through the ref parameter, which writes m_pEnemyState directly.
                m_pNavmesh.enabled = true;
            }

            if (m_pNavObs.enabled)
            {
                // The obstacle is disabled so that the enemy's own agent can move again.
                m_pNavObs.enabled = false;
            }
            //参数给为true
            m_pAnimator.SetBool("Run", true);
            //画线，//起点为敌人transform，终点为玩家transform，颜色为蓝色
            Debug.DrawLine(transform.position, m_pPlayerTarget.position, Color.blue);
            //创建二维向量，把设置的初始点x， 敌人的transform.y， 设置的初始点z的赋予二维向量
            Vector3 vtInitialPos = new Vector3(m_vtInitialPos.x, transform.position.y, m_vtInitialPos.z);
            //让导航器的目标点指向初始点
            m_pNavmesh.SetDestination(m_vtInitialPos);
            //如果敌人与设置的坐标点距离小于3.5f
            if (Vector3.Distance(transform.position, m_vtInitialPos) <= 3.5f)
            {
                //获得敌人状态储存
                m_pLastEnemyState = pState;
                //敌人状态为巡逻状态
                pState = ENEMY_NEWSTATE.Xunluo;
            }
        }
        else if(pState == ENEMY_NEWSTATE.Xunluo)
        {
            // Xunluo wanders inside a 10×10 square centred on the spawn point. For example, a
            // spawn at (10, 0, 20) gives x from 5 to 15 and z from 15 to 25.
            if (!m_pNavmesh.enabled)
            {
                m_pNavmesh.enabled = true;
            }

            if (m_pNavObs.enabled)
            {
                m_pNavObs.enabled = false;
            }
            m_pAnimator.SetBool("Run", false);
            m_pAnimator.SetBool("Xunluo", true);
            
            // A new point is picked once within 2 of the current one, and the agent is sent to it
            // on the next frame.
            if(Vector3.Distance(transform.position, m_vtXunluopos) <= 2f)
            {
                // Only x and z are re-rolled; y keeps the enemy's starting height.
                m_vtXunluopos.x = Random.Range(m_vtInitialPos.x - 5f, m_vtInitialPos.x + 5f);
                m_vtXunluopos.z = Random.Range(m_vtInitialPos.z - 5f, m_vtInitialPos.z + 5f);
            }
            else
            {
                m_pNavmesh.SetDestination(m_vtXunluopos);
            }
            
        }
        else
        {
            //动画参数归零
            m_pAnimator.SetBool("Run", false);
            // This covers Idle, the starting state, and any other value: animations are cleared
            // and the agent is halted.
            m_pAnimator.SetBool("Xunluo", false);
            //移动向量赋值为0
            m_vtMove.Set(0f, 0f, 0f);
            //导航器AI停止
            m_pNavmesh.Stop();
        }

        //敌人的高度 * 每帧的时间
        m_vtMove.y = m_fheight * Time.deltaTime;
        //让敌人移动
        m_pCollisionFlags = m_pCharacterController.Move(m_vtMove);
    }

    /// <summary>
    /// 设置敌人的重力
    /// </summary>
    private void SetGravityHight()
    {
        //如果敌人在地面上
        if (isGroud)
        {
            //敌人的高度赋为0
            m_fheight = 0f;
        }
        else
        {
            //敌人当前的高度 减去 （重力 * 每帧的时间）
            m_fheight -= m_fGravity * Time.deltaTime;
        }
    }
}
