/*
 * Moves the player toward clicked ground points through a CharacterController. Every frame
 * MovePoint turns the last Move's ground flag into a falling speed. While Finish is false,
 * movement is held until the base Animator layer is out of transition, not in Stand and at least
 * 80% through its clip. Otherwise Move_Controls picks a target and a step, which go to Move with
 * gravity added. The public properties let other components read the target and distance and set
 * the move, point-event and finish flags.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{

    private bool m_isMove;
    private bool m_isPointEvent;
    private  Animator m_pAnimator;
    private float m_fPlayerToPointDistance;
    private CharacterController m_pCharacterController;

    private CollisionFlags m_pCollisionFlags;
    private float m_fheight;
    private GameObject m_pToRotation;
    private float m_pMoveSpeed = 5.0f;
    private Vector3 m_vtTargetPos = Vector3.zero;
    
    private float m_fGravity = 9.8f;
    private Vector3 m_vtMove = Vector3.zero;

    private bool m_isFInish = true;

    public bool isMove { get { return m_isMove; } set { m_isMove = value; } }
    public bool isGroud { get { return (m_pCollisionFlags & CollisionFlags.Below) != 0 ? true : false; } }
    public float PlayerToPointDis { get { return m_fPlayerToPointDistance; } }
    public Vector3 TargetPos { get { return m_vtTargetPos; } set { m_vtTargetPos = value; } }

    public bool PointEvent { get { return m_isPointEvent; } set { m_isPointEvent = value; } }
    public bool Finish { get { return m_isFInish; } set { m_isFInish = value; } }
    
	// Use this for initialization
	void Start ()
    {
        if(null == m_pAnimator)
        {
            m_pAnimator = this.gameObject.GetComponent<Animator>();
        }
        if(null == m_pCharacterController)
        {
            m_pCharacterController = this.GetComponent<CharacterController>();
        }
        if (null == m_pToRotation)
        {
            m_pToRotation = GameObject.Find("TargetRotation");
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        
        MovePoint();
        // Collision flags are only refreshed when Move runs, so while waiting here the ground
        // check keeps using the last result.
        if (!m_isFInish)
        {
            Debug.Log("我进来了没");
            if (!m_pAnimator.IsInTransition(0))
            {
                if (!m_pAnimator.GetCurrentAnimatorStateInfo(0).IsName("Stand"))
                {
                    // normalizedTime counts completed loops plus progress, so 0.8 means 80%
                    // through the first play of the clip.
                    if(m_pAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.8f)
                    {
                        m_isFInish = true;
                        Debug.Log("进来了");
                    }
                }
            }
        }
        else
        {
            Move_Controls();
            //addGravity
            m_vtMove.y = m_fheight * Time.deltaTime;
            //move Event
            m_pCollisionFlags = m_pCharacterController.Move(m_vtMove);
        }
	}

    //设置高度值
    private void MovePoint()
    {
        if (isGroud)
        {
           
            m_fheight = 0.0f; //设置高度值
        }
        else
        {
            m_fheight -= m_fGravity * Time.deltaTime;
        }
    }

    //玩家移动控制
    private void Move_Controls()
    {
        //按下鼠标时
        if (Input.GetMouseButton(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);   //得到点击的位置
            RaycastHit rayhit;                      //射线碰撞的位置
            if (Physics.Raycast(ray, out rayhit))//检测是否与其他物体进行碰撞
            {
                // Only hits on colliders tagged Floor or on terrain set a target; clicks on
                // anything else are ignored.
                if (rayhit.collider.tag == "Floor" || rayhit.collider is TerrainCollider)
                {
                    m_fPlayerToPointDistance = Vector3.Distance(this.transform.position, rayhit.point);
                    // Clicks less than 1 unit away, such as 0.8 units, are dropped; holding the
                    // button retargets on every frame.
                    if (m_fPlayerToPointDistance >= 1.0f)
                    {
                        PointEvent = true;          //与其他物体碰撞的位置
                        m_isMove = true;
                        m_vtTargetPos = rayhit.point;
                    }
                }
            }
        }

        //鼠标点击平移行走
        //鼠标的状态发生了变化
        if (m_isMove)
        {
            m_pAnimator.SetFloat("fv", 1.0f);
            // The target is flattened to the player's height so the turn stays horizontal.
            Vector3 temp = new Vector3(m_vtTargetPos.x, this.transform.position.y, m_vtTargetPos.z);
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation,
                Quaternion.LookRotation(temp - this.transform.position), 15.0f * Time.deltaTime);
            // The step follows the current facing, not the target direction, so the path curves
            // while the 15 times deltaTime Slerp catches up.
            m_vtMove = this.transform.forward * m_pMoveSpeed * Time.deltaTime;
            if (Vector3.Distance(this.transform.position, m_vtTargetPos) <= 0.5f)
            {
                m_isMove = false;
            }
        }
        else
        {
            m_vtMove.Set(0.0f, 0.0f, 0.0f);
            m_pAnimator.SetFloat("fv", 0.0f);
        }
    }

    
}
