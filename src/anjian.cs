/*
 * Handles six skill inputs: keys 1 to 5 and the right mouse button. A press is accepted only when
 * PlayerMove.Finish is set, the Animator's layer 0 is in Stand outside a transition, and that
 * skill's slot is free. An accepted press sets the Animator's Atk integer and marks the slot in
 * nIds. Update then drains each marked slot's cooldown image and frees the slot once the image
 * empties. Holding Space turns the object toward the mouse point.
 */
using UnityEngine;
using UnityEngine.UI;

public class anjian : MonoBehaviour
{

    Animator m_pAnimator;
    PlayerMove m_pPlayerMove;
    float m_fidTime;
    int nIdnum;
    /// <summary>
    /// True only when layer 0 has settled in Stand; it is computed at the top of Update, before
    /// input is read.
    /// </summary>
    bool fi;

    public Image m_pLengque1;
    public Image m_pLengque2;
    public Image m_pLengque3;
    public Image m_pLengque4;
    public Image m_pLengque5;
    public Image m_pLengque6;

    private bool isFinish = true;

    /// <summary>
    /// Slot i holds i + 1 while skill i + 1 cools down and 0 when it is ready; the non-zero value
    /// both blocks a new press and drives the cooldown image.
    /// </summary>
    int[] nIds = new int[6];

    // Use this for initialization
    void Start()
    {
        if (null == m_pAnimator)
        {
            m_pAnimator = gameObject.GetComponent<Animator>();
        }

        if (null == m_pPlayerMove)
        {
            m_pPlayerMove = gameObject.GetComponent<PlayerMove>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(m_pAnimator.IsInTransition(0)==false)
        {
            if (m_pAnimator.GetCurrentAnimatorStateInfo(0).IsName("Stand"))
            {
                fi = true;
            }
            else
            {
                fi = false;
            }
        }
        else
        {
            fi = false;
        }

        GetButtonDownState();

        if(isFinish)
        {
            if (nIds[0] == 1)
            {
                // Drain rates are fill per second: 1 empties in 1 s, 0.7 in about 1.43 s, 0.1 in
                // 10 s, 0.5 in 2 s, 0.3 in about 3.33 s and 0.08 in 12.5 s.
                m_fidTime = 1f;
                if (SetLengque(m_pLengque1, m_fidTime))
                {
                    nIds[0] = 0;
                }
            }
            if (nIds[1] == 2)
            {
                m_fidTime = 0.7f;
                if (SetLengque(m_pLengque2, m_fidTime))
                {
                    nIds[1] = 0;
                }
            }
            if (nIds[2] == 3)
            {
                m_fidTime = 0.1f;
                if (SetLengque(m_pLengque3, m_fidTime))
                {
                    nIds[2] = 0;
                }
            }
            if (nIds[3] == 4)
            {
                m_fidTime = 0.5f;
                if (SetLengque(m_pLengque4, m_fidTime))
                {
                    nIds[3] = 0;
                }
            }
            if (nIds[4] == 5)
            {
                m_fidTime = 0.3f;
                if (SetLengque(m_pLengque5, m_fidTime))
                {
                    nIds[4] = 0;
                }
            }
            if (nIds[5] == 6)
            {
                m_fidTime = 0.08f;
                if (SetLengque(m_pLengque6, m_fidTime))
                {
                    nIds[5] = 0;
                }
            }
        }
    }

    void GetButtonDownState()
    {
        // While Atk is 0, Finish is cleared and set again only when layer 0 is in Stand and not in
        // a transition, so a new skill waits until the animation returns to Stand.
        if (m_pAnimator.GetInteger("Atk") == 0)
        {
            m_pPlayerMove.Finish = false;
            m_pAnimator.SetFloat("fv", 0);
            if (m_pAnimator.IsInTransition(0) == false)
            {
                if (m_pAnimator.GetCurrentAnimatorStateInfo(0).IsName("Stand"))
                {
                    m_pPlayerMove.Finish = true;
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            // Each of these inputs replaces PlayerMove's target with the current position, whether
            // or not the skill is accepted.
            m_pPlayerMove.TargetPos = transform.position;
            if ((m_pPlayerMove.Finish) && (nIds[0] != 1) && fi)
            {
                nIds[0] = 1;
                m_pAnimator.SetInteger("Atk", 1);
            }

        }
        else if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            m_pPlayerMove.TargetPos = transform.position;
            if (m_pPlayerMove.Finish && (nIds[1] != 2) && fi)
            {
                nIds[1] = 2;
                m_pAnimator.SetInteger("Atk", 2);
            }
        }
        else if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            m_pPlayerMove.TargetPos = transform.position;
            if (m_pPlayerMove.Finish && (nIds[2] != 3) && fi)
            {
                nIds[2] = 3;
                m_pAnimator.SetInteger("Atk", 3);
            }
        }
        else if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            m_pPlayerMove.TargetPos = transform.position;
            if (m_pPlayerMove.Finish && (nIds[3] != 4) && fi)
            {
                nIds[3] = 4;
                m_pAnimator.SetInteger("Atk", 4);
            }
        }
        else if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            m_pPlayerMove.TargetPos = transform.position;
            if(m_pPlayerMove.Finish && (nIds[4] != 5) && fi)
            {
                nIds[4] = 5;
                m_pAnimator.SetInteger("Atk", 5);
            }

        }
        else if(Input.GetMouseButtonDown(1))
        {
            m_pPlayerMove.TargetPos = transform.position;
            if (m_pPlayerMove.Finish && (nIds[5] != 6) && fi)
            {
                nIds[5] = 6;
                m_pAnimator.SetInteger("Atk", 6);
            }
        }
        else
        {
            // Atk keeps the skill number only for the frame of the press; the next frame without
            // such input sets it back to 0.
            m_pAnimator.SetInteger("Atk", 0);
        }

        if(Input.GetKey(KeyCode.Space))
        {
            Vector3 position = Vector3.zero;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);


            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                // When the ray misses, position stays Vector3.zero and the turn heads toward the
                // world origin.
                position = new Vector3(hit.point.x, transform.position.y, hit.point.z);
            }

            // A Slerp factor of 15 × deltaTime covers a fraction of the turn each frame, about
            // 0.25 at 60 fps, so the turn eases in rather than snapping.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(position - transform.position), 15 * Time.deltaTime);
        }
    }

    bool SetLengque(Image plengque, float fTime)
    {
        // Returns true only on the frame the image empties; a null image always returns false, so
        // its slot stays set.
        bool fi = false;
        if (null == plengque)
        {
            
        }
        else
        {
            if(!plengque.gameObject.activeSelf)
            {
                plengque.gameObject.SetActive(true);

                plengque.fillAmount = 1;
            }

            plengque.fillAmount -= fTime * Time.deltaTime;

            if(plengque.fillAmount <= 0)
            {
                plengque.gameObject.SetActive(false);
                fi = true;
            }
        }

        return fi;
    }
}
