/*
 * Turns this object toward the main camera every frame and tints the TextMesh on its first child.
 * The text keeps its start colour while the parent's EnemyControl is in Xunluo and turns red
 * otherwise. With no parent or no such component, only the facing is updated.
 */
using UnityEngine;

public class TextControl : MonoBehaviour {

    private EnemyControl m_pEnemyState;
    private TextMesh m_pText;
    private Color m_pCol = Color.white;
	// Use this for initialization
	void Start () {
        if(null == m_pEnemyState && transform.parent != null)
        {
            m_pEnemyState = transform.parent.GetComponent<EnemyControl>();
        }
        if(null == m_pText)
        {
            m_pText = transform.GetChild(0).GetComponent<TextMesh>();
        }
        m_pCol = m_pText.color;
	}
	
	// Update is called once per frame
	void Update () {
        this.transform.LookAt(Camera.main.transform);

        if(null != m_pEnemyState)
        {
            if (m_pEnemyState.EnemyState == ENEMY_NEWSTATE.Xunluo )
            {
                m_pText.color = m_pCol;
            }
            else
            {
                m_pText.color = Color.red;
            }
        }
	}
}
