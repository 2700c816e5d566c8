/*
 * Runs a distance-driven state machine for an enemy that moves through a CharacterController. Each
 * Update first turns the collision flags from the previous Move into a falling speed. It then
 * picks a state from the distance to the player, the distance from the spawn point and last
 * frame's state. Finally GetStateControl sets Animator parameters, builds a per-frame move vector
 * and calls Move, whose flags feed the next frame's ground check. Run and Pause chase, Atk stands
 * and attacks on a timer, Xunluo patrols near the spawn point, and any other state stops.
 */
using UnityEngine;

public class EnemyMove : MonoBehaviour {
    
    private float m_fEneToPlayerDis;             //敌人和人的距离
    private Transform m_pPlayerTarget;           //人的位置
    private float m_fheight;                     //人的重力
    private CharacterController m_pCharacterController;
    private CollisionFlags m_pCollisionFlags;
    /// <summary>
    /// The attack and warning ranges are compared with the straight-line distance to the player,
    /// while the follow range is measured from the spawn point.
    /// </summary>
    private float m_fAtkDis = 2.0f;             //攻击距离
    private float m_fWarnAtkDis = 8.0f;         //攻击警告范围
    private float m_fFollowDis = 15.0f;         //跟踪距离

    /// <summary>
    /// Attack timer; it is only reset when an attack fires, so time built up in earlier Atk frames
    /// counts toward the next attack.
    /// </summary>
    private float m_fCurrentTime;                 //当 前时间
    private Animator m_pAnimator;

    public ENEMY_NSTATE m_pEnemyState = ENEMY_NSTATE.Idle;           //攻击状态
    private ENEMY_NSTATE m_pLastEnemyState = ENEMY_NSTATE.Idle;           //攻击状态
    private Vector3 m_vtInitialPos = Vector3.zero;

    private float m_fMoveSpeed = 2.0f;      //跑的速度
    private float m_fWalkSpeed = 1.0f;   //走的速度
    private float m_fGravity = 9.8f;     //重力速度

    private Vector3 m_vtMove = Vector3.zero;

    private float m_fWaitTime = 2.0f;   //等待时间
    private bool m_isFinishAni = true;  //动画是否播放完

    /// <summary>
    /// True when the last Move reported Below, whether or not it also touched a wall.
    /// </summary>
    public bool isGroud { get { return (m_pCollisionFlags & CollisionFlags.Below) != 0 ? true : false; } }
    // Use this for initialization
    void Start () {
        m_vtInitialPos = this.transform.position;

        if(null == m_pPlayerTarget)
        {
            m_pPlayerTarget = GameObject.Find("Player").transform;
        }
        if(null == m_pCharacterController)
        {
            m_pCharacterController = this.GetComponent<CharacterController>();
        }
        if (null == m_pAnimator)
        {
            m_pAnimator = this.GetComponent<Animator>();
        }
    }
	
	// Update is called once per frame
	void Update () {

        // Gravity is updated before this frame's Move, so it reacts to the ground contact reported
        // by last frame's Move.
        SetGravityHight();
        // Last frame's state is the last state that SetEnemyState reads.
        m_pLastEnemyState = m_pEnemyState;
        m_pEnemyState = SetEnemyState(m_pLastEnemyState, ref m_fEneToPlayerDis);
        GetStateControl(m_pEnemyState);
    }

    //设置当前动作状态
    private ENEMY_NSTATE SetEnemyState(ENEMY_NSTATE pLastState, ref float fEneToPlayerdis)
    {
        string ani = string.Empty;
        ENEMY_NSTATE enemy_State = ENEMY_NSTATE.None;

        fEneToPlayerdis = Vector3.Distance(this.transform.position, m_pPlayerTarget.position);
        float initialToenemyDis = Vector3.Distance(m_vtInitialPos, this.transform.position);
            
        // Branches are tried in order. At 1.5 units the result is Atk. At 5 units it is Run,
        // unless last frame was Atk; then the fourth branch gives Pause while the enemy is within
        // 15 units of its spawn. Beyond 8 units it is Xunluo, unless last frame was Goback or
        // Pause. A case no branch takes returns None (e.g. 10 units right after Pause), and the
        // next frame then moves on to Xunluo.
        if (fEneToPlayerdis <= m_fAtkDis)
        {
            pLastState = enemy_State;
            enemy_State = ENEMY_NSTATE.Atk;
        }
        else if (fEneToPlayerdis > m_fAtkDis && fEneToPlayerdis <= m_fWarnAtkDis &&
                pLastState != ENEMY_NSTATE.Atk && enemy_State != ENEMY_NSTATE.Goback)
        {
            pLastState = enemy_State;
            enemy_State = ENEMY_NSTATE.Run;
        }
        else if (fEneToPlayerdis > m_fWarnAtkDis && pLastState != ENEMY_NSTATE.Goback 
            && pLastState != ENEMY_NSTATE.Pause)
        {
            pLastState = enemy_State;
            enemy_State = ENEMY_NSTATE.Xunluo;
        }
        else if(pLastState == ENEMY_NSTATE.Atk && fEneToPlayerdis >= m_fAtkDis && initialToenemyDis <= m_fFollowDis)
        {
            pLastState = enemy_State;
            enemy_State = ENEMY_NSTATE.Pause;
        }
       
       
        return enemy_State;
    }

    /// <summary>
    /// 获取动作状态
    /// </summary>
    private void GetStateControl(ENEMY_NSTATE pState)
    {
        //追赶玩家动作
        if ((pState == ENEMY_NSTATE.Run || pState == ENEMY_NSTATE.Pause))
        {
            m_pAnimator.SetBool("Xunluo", false);
            m_pAnimator.SetBool("Run", true);

            Debug.DrawLine(this.transform.position, m_pPlayerTarget.position, Color.red);
            // The player's position is flattened to the enemy's own height so the look rotation
            // turns only about the vertical axis; the Slerp with 5 times deltaTime spreads the
            // turn over several frames.
            Vector3 v3 = new Vector3(m_pPlayerTarget.position.x, this.transform.position.y, 
                                                        m_pPlayerTarget.position.z);
            //平滑过渡玩家的位置
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation,
                Quaternion.LookRotation(v3 - this.transform.position), 5.0f * Time.deltaTime);
            //平滑的追赶玩家的移动速度、不直接的跑去
            m_vtMove = this.transform.forward * m_fMoveSpeed * Time.deltaTime;

        }
        else if(pState == ENEMY_NSTATE.Atk)
        {
            m_pAnimator.SetBool("Run", false);
            m_vtMove.Set(0.0f, 0.0f, 0.0f);
            if (m_fCurrentTime >= m_fWaitTime)
            {
                // Integer Random.Range excludes the upper bound, so the Atk parameter becomes 1 or
                // 2, at most once every m_fWaitTime seconds spent in Atk.
                int nRandom = Random.Range(1, 3);
                m_pAnimator.SetInteger("Atk", nRandom);
                m_fCurrentTime = 0;
            }
            else
            {
                m_fCurrentTime += Time.deltaTime;
            }

        }
        else if (pState == ENEMY_NSTATE.Xunluo)
        {
            m_pAnimator.SetBool("Run", false);
            m_pAnimator.SetBool("Xunluo", true);

            // Once the enemy is 5 or more units from its spawn point, each frame draws a fresh
            // random point within 5 units of the spawn on x and z and turns the enemy partly
            // toward it.
            if(Vector3.Distance(m_vtInitialPos, this.transform.position) >= 5.0f)
            {
                Vector3 vttemp = Vector3.zero;
                vttemp.x = Random.Range(m_vtInitialPos.x - 5.0f, m_vtInitialPos.x + 5.0f);
                vttemp.z = Random.Range(m_vtInitialPos.z - 5.0f, m_vtInitialPos.z + 5.0f);

                this.transform.rotation = Quaternion.Slerp(this.transform.rotation,
                Quaternion.LookRotation(vttemp - this.transform.position), 5.0f * Time.deltaTime);

            }

            m_vtMove = this.transform.forward * m_fWalkSpeed * Time.deltaTime;

        }
        else
        {
            m_pAnimator.SetBool("Run", false);
            m_pAnimator.SetBool("Xunluo", false);

            m_vtMove.Set(0.0f, 0.0f, 0.0f);
        }
        // The vertical part is written after every branch, so each state falls under the same
        // gravity.
        m_vtMove.y = m_fheight * Time.deltaTime; //设置重力
        //执行移动数值
        m_pCollisionFlags = m_pCharacterController.Move(m_vtMove);
    }

    //设置重力大小
    private void SetGravityHight()
    {
        if (isGroud)
        {
            m_fheight = 0.0f;
        }
        else
        {
            // Falling speed grows by 9.8 per second while airborne, reaching about -0.98 after 0.1
            // s off the ground, and is zeroed on landing.
            m_fheight -= m_fGravity * Time.deltaTime;
        }
    }

    /// <summary>
    /// 根据状态设置动画
    /// </summary>
    /// <param name="pState"></param>
    private void GetStateSetAnimator(Animator pAniamtor, ENEMY_NSTATE pState)
    {
        string pAnimation = string.Empty;
        string pAnimationLast = string.Empty;
        // Maps a state to the Animator parameter of the same name; Run, Pause and Goback all share
        // the Run parameter.
        switch (pState)
        {
            case ENEMY_NSTATE.Idle:
                pAnimationLast = pAnimation;
                pAnimation = "Idle";
                break;
                //包括Run,Pause,Goback
            case ENEMY_NSTATE.Run:
            case ENEMY_NSTATE.Pause:
            case ENEMY_NSTATE.Goback:
                m_isFinishAni = false;
                pAnimationLast = pAnimation;
                pAnimation = "Run";
                break;
            case ENEMY_NSTATE.Atk:
                m_isFinishAni = false;
                pAnimationLast = pAnimation;
                pAnimation = "Atk";
                break;
            case ENEMY_NSTATE.Xunluo:
                m_isFinishAni = false;
                pAnimationLast = pAnimation;
                pAnimation = "Xunluo";
                break;
            case ENEMY_NSTATE.Death:
                m_isFinishAni = false;
                pAnimationLast = pAnimation;
                pAnimation = "Death";
                break;
            case ENEMY_NSTATE.Aida:
                m_isFinishAni = false;
                pAnimationLast = pAnimation;
                pAnimation = "Aida";
                break;
            default:
                break;
        }
        // Atk is an integer parameter set to 1 or 2, and set back to 0 when the base layer is
        // settled in Idle; every other name is a bool set to true.
        if (pAnimation == "Atk")
        {
            int nRandom = Random.Range(1, 3);
            pAniamtor.SetInteger(pAnimation, nRandom);
            if (!pAniamtor.IsInTransition(0))
            {
                if (pAniamtor.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                {
                      pAniamtor.SetInteger(pAnimation, 0);
                }
            }
        }
        else
        {
            pAniamtor.SetBool(pAnimation, true);
        }
        if (pAnimationLast != pAnimation && pAnimationLast != "Atk")
        {
            pAniamtor.SetBool(pAnimationLast, false);
        }
    }

}
