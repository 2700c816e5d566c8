/*
 * Exposes three UI Image slots set in the Inspector and does nothing else.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaticEnemyLife : MonoBehaviour {

    public Image m_pXiaoguai;

    public Image m_pJinying;
    public Image m_pBoss;
}
