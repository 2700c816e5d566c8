/*
 * Shows the global scenario progress as an image fill each frame. Once the fill reaches the limit
 * of 100 set in Start, it shows the name text with a new label, hides the bar, spawns a
 * SkeletonBoss near Player within 5 units on x and z, and removes this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressControl : MonoBehaviour
{
    public Image m_pProgress;

    //进度条更替，任务更新
    public Text m_pName;

    GameObject m_pBoss;

    Transform m_pPlayer;

    // Use this for initialization
    void Start ()
    {
        ScenarioProgress.m_fProgressLimit = 100;

        if(null == m_pBoss)
        {
            m_pBoss = Resources.Load<GameObject>("Prefabs/BossSkeleton/SkeletonBoss");
        }

        if(null == m_pPlayer)
        {
            m_pPlayer = GameObject.Find("Player").transform;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	    if(null != m_pProgress)
        {
            // Example: a progress of 25 gives a fill of 0.25; fillAmount is clamped, so values
            // past the limit read as 1.
            m_pProgress.fillAmount = ScenarioProgress.m_fCurrentProgress / ScenarioProgress.m_fProgressLimit;
        }
        
        if(m_pProgress.fillAmount >= 1)
        {
            if(null != m_pName)
            {
                if(!m_pName.gameObject.activeSelf)
                {
                    m_pName.gameObject.SetActive(true);
                    m_pName.text = "消灭骷髅首领";

                    m_pProgress.gameObject.SetActive(false);
                }
            }

            Vector3 pos = new Vector3(Random.Range(m_pPlayer.position.x - 5, m_pPlayer.position.x + 5), m_pPlayer.position.y, Random.Range(m_pPlayer.position.z - 5, m_pPlayer.position.z + 5));
            GameObject Boss = Instantiate(m_pBoss, pos, Quaternion.identity) as GameObject;
            // Removing the component stops Update, so the boss spawns once.
            Destroy(this);
        }
    }
}
