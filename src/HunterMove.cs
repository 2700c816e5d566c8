using UnityEngine;

/// <summary>
/// Keyboard hero: the vertical axis moves forward or back, the horizontal axis turns, Space jumps
/// while running and a left click attacks.
/// </summary>
public class HunterMove : MonoBehaviour {

    private float HightSpeed;                   //高度值
    private FANI_STATE F_CurrenState;           //当前状态
    private bool isAtk;                         //判断计时器
    private bool isJump;
    private bool isFinish = true;               //播放动作是否完成

    private Animator H_animator;                //人的动画
    //角色和移动控制
    private CollisionFlags C_flags;             //碰撞
    private CharacterController C_controller;   //动作控制器


    private float JumpHight = 2.0f;             //跳的高度
    private float MoveSpeed = 5.0f;             //移动速度
    private float RotateSpeed = 80.0f;          //旋转速度
    private float Grivaty = 9.8f;               //重力

    private Vector3 V_MoveMent = Vector3.zero;  //得到移动后的位置、更新

    public bool IsGround
    {
        get
        {
            return (C_flags & CollisionFlags.Below) != 0 ? true : false;       //判断是否为地面状态
        }
    }
	// Use this for initialization
	void Start () {
        C_controller = this.gameObject.GetComponent<CharacterController>();
        H_animator = this.gameObject.GetComponent<Animator>();           //得到动画组件
    
	}
	
	// Update is called once per frame
	void Update () {
        //播放动画未完成
        if (!isFinish)
        {
            H_animator.SetFloat("fv", 0.0f);
            //重复播放至动画播放完成。
            if (!(H_animator.IsInTransition(0)))
            {
                // The attack counts as done once the animator is back in Sports outside a
                // transition.
                if (H_animator.GetCurrentAnimatorStateInfo(0).IsName("Sports"))
                {
                    isFinish = true;   //动画播放完
                }
            }
        }
        //播放动画完成
        else
        {
            F_CurrenState = FANI_STATE.idle;
            Hunter_Speed();
        }
        // Jump_Opera reads the run state Hunter_Speed set, and runs after the ground check so
        // that its take-off speed is the one the next move uses.
        AttackOne();
        Grivaty_Move();//重力
        Jump_Opera();
	}

    //玩家的移动
    private void Hunter_Speed()
    {
        float v = Input.GetAxis("Vertical");        //移动方向
        float h = Input.GetAxis("Horizontal");      //旋转方向
        if (v != 0)     //当按键了上下的状态时，
        {
            // The axis value scales these, e.g. full back gives −3 and full forward gives 5 per
            // second.
            MoveSpeed = v < 0 ? 3.0f : 5.0f;                    //后退时速度变小
            V_MoveMent = this.transform.forward * MoveSpeed * v;      //移动的方向
            H_animator.SetFloat("fv", v);                           //赋值， 动画的赋值

            F_CurrenState = FANI_STATE.run;
        }
        else if (v == 0 || h == 0) 
        {
            V_MoveMent.Set(0, 0, 0);        
            F_CurrenState = FANI_STATE.idle;   //状态为静止的状态
        }
        if (h != 0)
        {
            this.transform.Rotate(0, RotateSpeed * h * Time.deltaTime, 0);
        }
        V_MoveMent.y = HightSpeed;              //高度的设置
        // Scales the vertical speed too, so both parts are per-second rates turned into this
        // frame's step.
        V_MoveMent *= Time.deltaTime;           //计时器的单位变换
        C_flags = C_controller.Move(V_MoveMent);    //角度移动后的位置

    }

    //玩家的动作
    private void Jump_Opera()
    {
        // Jumping needs isJump, which is re-armed only on the ground, and a running state, so
        // standing still can't jump.
        if (Input.GetKeyDown(KeyCode.Space) && (isJump) && (FANI_STATE.run == F_CurrenState)) {
            isJump = false;
            F_CurrenState = FANI_STATE.jump;            //跳跃的动作
            // Takes off at √(2 × 9.8) ≈ 4.43 units per second.
            HightSpeed = Mathf.Sqrt(JumpHight * Grivaty);;

            H_animator.SetBool("Jump", true);
        }
        else
        {
            // Jump stays true only on the frame Space is pressed.
            H_animator.SetBool("Jump", false);
        }

    }
    private void AttackOne()
    {

        if (Input.GetMouseButtonDown(0))
        {
            F_CurrenState = FANI_STATE.atk;
            isFinish = false;
            H_animator.SetBool("Atk1", true);
        }
        else
        {
            // Likewise, Atk1 is true only on the click frame.
            H_animator.SetBool("Atk1", false);
        }
    }
    //碰撞检查是否为地面状态
    private void Grivaty_Move()
    {
        if (IsGround)
        {
            HightSpeed = 0.0f;          //高度设置
            isJump = true;              //设置设置跳起，因为是地面状态
        }
        else
        {
            HightSpeed -= Grivaty * Time.deltaTime;         //不是地面状态进行下降的时候。
        }
    }
   
}
