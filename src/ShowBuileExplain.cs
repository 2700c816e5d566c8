/*
 * Each frame casts a ray from the main camera through the mouse. When it hits a collider tagged
 * with one of six skill tags, it fills the name and description texts and shows the explanation
 * panel. A hit on any other collider hides the panel. OnMouseEnter only logs this object's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowBuileExplain : MonoBehaviour
{

    public Image m_pExplain;

    public Text m_pBuildExplain;

    public Text m_pBuildName;

    bool isShow;

    /// <summary>
    /// Last texts chosen; they persist between frames and are copied to the UI on every frame the
    /// panel is shown.
    /// </summary>
    string m_strBuildExplain = string.Empty;

    string m_strBuildName = string.Empty;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        ShowExplain();
    }

    void OnMouseEnter()
    {
        Debug.Log(name + "aaa");
    }

    void ShowExplain()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        RaycastHit hit;
        // When the ray hits nothing, isShow keeps its previous value, so the panel stays as it
        // was.
        if(Physics.Raycast(ray,out hit))
        {
            if(hit.collider.tag == "Trample")
            {
                m_strBuildExplain = "以雷霆之力踩踏地面，造成200%的伤害(闪电伤害)";
                m_strBuildName = "雷霆践踏";
                isShow = true;
            }
            else if(hit.collider.tag == "Kicking")
            {
                m_strBuildExplain = "以迅影之速踢向目标，造成400%的伤害(物理伤害)";
                m_strBuildName = "迅影脚踢";
                isShow = true;
            }
            else if(hit.collider.tag == "Cyclone")
            {
                m_strBuildExplain = "利用体内黑暗能量形成5股旋风，对沿途的敌人造成300%的伤害(黑暗伤害)";
                m_strBuildName = "黑暗旋风";
                isShow = true;
            }
            else if (hit.collider.tag == "Body")
            {
                m_strBuildExplain = "使敌人对自己的伤害减免40%，同时能量恢复速度提高50%，持续10秒";
                m_strBuildName = "坚韧";
                isShow = true;
            }
            else if (hit.collider.tag == "Treatment")
            {
                m_strBuildExplain = "调用周围的生命能量恢复自己，恢复300点生命值，受能量加成";
                m_strBuildName = "自然之疗";
                isShow = true;
            }
            else if (hit.collider.tag == "Lightning")
            {
                m_strBuildExplain = "上天降下神罚，对周围5码内所有敌人赵成500%的伤害(闪电伤害)";
                m_strBuildName = "闪电神罚";
                isShow = true;
            }
            else
            {
                isShow = false;
            }
        }

        if(isShow)
        {
            // Activation is toggled only when the state changes, while the texts are assigned
            // again each frame.
            if(!m_pExplain.gameObject.activeSelf)
                m_pExplain.gameObject.SetActive(true);

            m_pBuildExplain.text = m_strBuildExplain;
            m_pBuildName.text = m_strBuildName;
        }
        else
        {
            if (m_pExplain.gameObject.activeSelf)
                m_pExplain.gameObject.SetActive(false);
        }
    }
}
