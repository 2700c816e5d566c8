/*
 * Moves the player directly on its transform from the keyboard axes, without the
 * CharacterController, and passes the vertical axis to the Animator's fv parameter.
 */
using UnityEngine;

public class PlayerMoveControl : MonoBehaviour {

    private Animator m_pAnimator;
    private CharacterController m_pCharacter;
    private CollisionFlags m_pflags;

    private float m_fHightSpeed;
    private float m_fMoveSpeed = 3.0f;
    private float m_fRotateSpeed = 60.0f;


    private float m_fGravity = 9.8f;


    public bool isGroud { get { return (m_pflags & CollisionFlags.Below) != 0 ? true : false; } }
   
	// Use this for initialization
	void Start () {
        m_pAnimator = this.gameObject.GetComponent<Animator>();
        m_pCharacter = this.gameObject.GetComponent<CharacterController>();
    
	}

    void Update()
    {
         float v = Input.GetAxis("Vertical") ;
        float h = Input.GetAxis("Horizontal");
        float x = Input.GetAxis("Mouse X");    
        // Full horizontal input turns 60 degrees per second and full vertical input moves 3 units
        // per second along local forward; negative values turn the other way or move backward.
        this.transform.Rotate(Vector3.up, (m_fRotateSpeed * h * Time.deltaTime));
        this.transform.Translate(Vector3.forward * v * 3.0f * Time.deltaTime);
        m_pAnimator.SetFloat("fv", v);

    }
   
    void MovePoint()
    {
        if (isGroud)
        {
            m_fHightSpeed = 0.0f;
        }
        else
        {
            m_fHightSpeed -= m_fGravity * Time.deltaTime;
        }
    }
}
