/*
 * Handles clicks on the player object each frame. When PlayerMove.PointEvent is set, releasing the
 * left button spawns a Pointlizi marker above TargetPos, and every other object tagged Pointlizi
 * is then destroyed. A left press on a door stores the hit point and scene name and keeps steering
 * PlayerMove there; within 5 units the next frame records the scene names in GlobelScene and loads
 * "Loading". A press on an Enemy or Boss collider sends the player to that object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MousePointEvent : MonoBehaviour
{
    GameObject m_pPointTargetlizi;
    PlayerMove m_pPlayerMove;
    List<GameObject> m_pAlist;
    float m_fPlayerToPointDistance;
    /// <summary>
    /// Set when the door walk ends; the next ChuanSong call then switches to the Loading scene.
    /// </summary>
    bool m_isChuansong;
    /// <summary>
    /// Set by a door click and kept until the player is within 5 units of the stored point; while
    /// it is set, every frame sends that point to PlayerMove again.
    /// </summary>
    bool m_isMove;
    GameObject m_pPointlizi;
    string Scenename;

    Queue<GameObject> m_pQUE = new Queue<GameObject>();
    Vector3 m_vtTargetPos = Vector3.zero;
    // Use this for initialization
    void Start ()
    {
	    if(null == m_pPointTargetlizi)
        {
            m_pPointTargetlizi = Resources.Load<GameObject>("Prefabs/Pointlizi");
        }

        if(null == m_pPlayerMove)
        {
            m_pPlayerMove = GetComponent<PlayerMove>();
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(m_pPlayerMove.PointEvent)
        {
            Point_Targetlizi();
        }

        if(null == m_pPointTargetlizi)
        {
            Debug.Log("我没有找到粒子");
        }
        Delete_Point_Lizi();

        ChuanSong();
    }

    void Point_Targetlizi()
    {
        if (null != m_pPlayerMove)
        {
            if (Input.GetMouseButtonUp(0))
            {
                Vector3 pos = m_pPlayerMove.TargetPos;
                // Raised 0.1 on y, an offset that stays below the 0.4 distance at which the marker
                // removes itself.
                m_pPointlizi = Instantiate(m_pPointTargetlizi, new Vector3(pos.x, pos.y + 0.1f, pos.z), Quaternion.identity) as GameObject;
                m_pPointlizi.tag = "Pointlizi";
            }
        }
    }

    void Delete_Point_Lizi()
    {
        GameObject[] lizis = GameObject.FindGameObjectsWithTag("Pointlizi");

        // Every tagged marker but the newest is destroyed, so at most one remains.
        for (int i = 0; i < lizis.Length; i++)
        {
            if (lizis[i] != m_pPointlizi)
            {
                Destroy(lizis[i]);
            }
        }
    }

    void ChuanSong()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if(hit.collider.tag == "XBUTTON1")
            {
                Debug.Log("XB2 ok2");
            }

            if (hit.collider.tag == "door")
            {
                // Measured while the cursor is on the door; the walk below measures it again to
                // the clicked point, wherever the cursor is.
                m_fPlayerToPointDistance = Vector3.Distance(transform.position, hit.point);
                if (Input.GetMouseButtonDown(0))
                {
                    Debug.Log("lala");
                    m_isMove = true;
                    m_vtTargetPos = hit.point;
                    // The scene to load is taken from the StaticScenarioname component on the door
                    // that was clicked.
                    Scenename = hit.transform.GetComponent<StaticScenarioname>().name;
                }
            }
            else if(hit.collider.tag == "Enemy" || hit.collider.tag == "Boss")
            {
                if(Input.GetMouseButtonDown(0))
                {
                    m_pPlayerMove.isMove = true;
                    m_pPlayerMove.TargetPos = hit.collider.transform.position;
                }
            }
        } 

        // Runs in the frame after the walk below sets the flag, because this check comes before
        // it.
        if(m_isChuansong)
        {
            GlobelScene.LastSceneName = GlobelScene.SceneName;
     
            GlobelScene.SceneName = Scenename;
            Application.LoadLevel("Loading");

            Debug.Log("hahaha");
        }

        if (m_isMove)
        {
            m_pPlayerMove.isMove = true;
            m_pPlayerMove.TargetPos = m_vtTargetPos;
            m_fPlayerToPointDistance = Vector3.Distance(transform.position, m_vtTargetPos);
            // Example: a door point 12 units away keeps the walk going until the distance drops to
            // 5, and loading then starts on the next frame.
            if(m_fPlayerToPointDistance <= 5)
            {
                m_isMove = false;

                m_isChuansong = true;

                Debug.Log("wo yao lai le ");

            }
        }
    }
}
