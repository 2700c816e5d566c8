/*
 * Spawns effect prefabs through its public methods. Start loads six prefabs from Resources into
 * the private fields. The public fields serve only as spawn anchors for their matching methods.
 * Zhaozi and Zhiliao parent the new instance to this object, while the others leave it unparented.
 * Shandian places eight copies around the object.
 */
using UnityEngine;

public class PlayerTexiaoControl : MonoBehaviour
{
    /// <summary>
    /// Anchors set in the Inspector; each is read only for its transform position, at the moment
    /// its method runs.
    /// </summary>
    public GameObject m_pjiaocai;

    public GameObject m_pcure;

    public GameObject m_pfeng;

    public GameObject m_pzhaozi;

    /// <summary>
    /// Prefabs filled in Start; Resources.Load runs only for a field that is still null.
    /// </summary>
    GameObject m_pJiaocai;

    GameObject m_pCureData;

    GameObject m_pFeng;

    GameObject m_pZhaozi;

    GameObject m_pShandian;

    GameObject m_pZhiliao;

    // Use this for initialization
    void Start ()
    {
	    if(null == m_pJiaocai)
        {
            m_pJiaocai = Resources.Load<GameObject>("Prefabs/jiaocai");
        }

        if(null == m_pCureData)
        {
            m_pCureData = Resources.Load<GameObject>("Prefabs/cure");
        }

        if(null == m_pFeng)
        {
            m_pFeng = Resources.Load<GameObject>("Prefabs/feng");
        }

        if(null == m_pZhaozi)
        {
            m_pZhaozi = Resources.Load<GameObject>("Prefabs/zhaozi");
        }

        if(null ==m_pZhiliao)
        {
            m_pZhiliao = Resources.Load<GameObject>("Prefabs/zhiliao");
        }

        if(null == m_pShandian)
        {
            m_pShandian = Resources.Load<GameObject>("Prefabs/shandian");
        }

    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void Jiaocai()
    {
        // Only the loaded prefab is checked here; the anchor m_pjiaocai must also be assigned for
        // its position to be read.
        if (null != m_pJiaocai)
        {
            GameObject lizi = Instantiate(m_pJiaocai, m_pjiaocai.transform.position, Quaternion.identity) as GameObject;
        }
    }

    public void Cure()
    {
        Debug.Log("XNB working");
        // This method checks the anchor m_pcure; the prefab m_pCureData comes from Start.
        if (m_pcure != null)
        {
            GameObject lizi = Instantiate(m_pCureData, m_pcure.transform.position, Quaternion.identity) as GameObject;
        }
    }

    public void Feng()
    {
        if(m_pFeng != null)
        {
            GameObject lizi = Instantiate(m_pFeng, m_pfeng.transform.position, Quaternion.identity) as GameObject;
        }
    }

    public void Zhaozi()
    {
        if(null != m_pZhaozi)
        {
            GameObject lizi = Instantiate(m_pZhaozi, m_pzhaozi.transform.position, Quaternion.identity) as GameObject;
            // Parenting makes the instance move with this object. SetParent keeps the instance's
            // world position, so at spawn it stays at the anchor's spot.
            lizi.transform.SetParent(transform);
        }
    }

    public void Zhiliao()
    {
        if(null != m_pZhiliao)
        {
            // Spawns at this object's own position rather than at an anchor.
            GameObject lizi = Instantiate(m_pZhiliao, transform.position, Quaternion.identity) as GameObject;
            lizi.transform.SetParent(transform);
        }
    }

    public void Shandian()
    {
        if(null != m_pShandian)
        {
            Vector3 pos = Vector3.zero;

            // Indexes 0 to 3 place copies 4 units away along x and z. Indexes 4 to 7 place them on
            // the diagonals at offsets of 2.5, about 3.54 units out, so the eight copies form a
            // rough ring at the object's height.
            for (int i = 0; i < 8; i++)
            {
                if(i == 0)
                {
                    pos = new Vector3(transform.position.x-4, transform.position.y, transform.position.z);
                }
                else if(i == 1)
                {
                    pos = new Vector3(transform.position.x + 4, transform.position.y, transform.position.z);
                }
                else if(i == 2)
                {
                    pos = new Vector3(transform.position.x, transform.position.y, transform.position.z-4);
                }
                else if(i == 3)
                {
                    pos = new Vector3(transform.position.x, transform.position.y, transform.position.z+4);
                }
                else if(i == 4)
                {
                    pos = new Vector3(transform.position.x + 2.5f, transform.position.y, transform.position.z-2.5f);
                }
                else if(i == 5)
                {
                    pos = new Vector3(transform.position.x - 2.5f, transform.position.y, transform.position.z + 2.5f);
                }
                else if(i == 6)
                {
                    pos = new Vector3(transform.position.x - 2.5f, transform.position.y, transform.position.z - 2.5f);
                }
                else if(i == 7)
                {
                    pos = new Vector3(transform.position.x + 2.5f, transform.position.y, transform.position.z + 2.5f);
                }


                // The instances are not parented, so they stay where the object was when the
                // method ran.
                GameObject lizi = Instantiate(m_pShandian, pos, Quaternion.identity) as GameObject;
            }
        }
    }

}
