/*
 * Deals periodic area damage from a boss summon. Start derives the damage and the radius from the
 * boss's Attack according to m_pBuildType, and Update calls SetBuildHarm every 2 seconds.
 * SetBuildHarm subtracts max(0, damage − Defence) from the player once for each collider tagged
 * Player inside the sphere. Because the timer starts at 2, the first hit comes on the first frame.
 */
using UnityEngine;

/// <summary>
/// 骨架领主召唤物的伤害
/// </summary>
public class SkeleBuildHarm : MonoBehaviour {

    /// <summary>
    /// Each kind sets its own damage multiple and radius in Start; the field defaults to feng
    /// unless set on the prefab.
    /// </summary>
    public enum BuileType
    {
        kulou = 0,
        chui,
        feng,
    }
    
    //boss召唤物种类
    public BuileType m_pBuildType = BuileType.feng;
    //boss召唤物伤害
    private int m_nAtkHarm;
    //boss属性
    private EnemyAttribures m_pEnemyAtt;
    //boss召唤物的范围
    private float m_fFanwei;
    //boss的监听碰撞Collider
    private Collider[] m_pCollider;
    //boss攻击的频率
    private float m_fAtkCurrentTime = 2f;

	// Use this for initialization
	void Start ()
    {
        if (null == m_pEnemyAtt)
        {
            // An object tagged "Boss" with EnemyAttribures must exist when this summon starts.
            m_pEnemyAtt = GameObject.FindGameObjectWithTag("Boss").GetComponent<EnemyAttribures>();
        }

        //如果召唤物类型为枯萎骷髅，那么伤害应该是boss攻击力的一半，范围为1
        if (m_pBuildType == BuileType.kulou)
        {
            // Convert.ToInt32 rounds to the nearest integer, with ties going to the even one:
            // Attack 15 gives 7.5 and rounds to 8, while Attack 13 gives 6.5 and rounds to 6.
            m_nAtkHarm += System.Convert.ToInt32(m_pEnemyAtt.Attack * 0.5f);
            m_fFanwei = 1f;
        }
        //如果召唤物为风，那么伤害应该是boss攻击力的1，范围为2
        else if (m_pBuildType == BuileType.feng)
        {
            // Feng deals the boss's full Attack within a radius of 2.
            m_nAtkHarm += m_pEnemyAtt.Attack;
            m_fFanwei = 2f;
        }
        //如果召唤物为锤，那么伤害应该是boss攻击力的2，范围为3
        else if (m_pBuildType == BuileType.chui)
        {
            // For example, Attack 10 gives 20 damage within a radius of 3.
            m_nAtkHarm += m_pEnemyAtt.Attack * 2;
            m_fFanwei = 3f;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        //计时器
        if (m_fAtkCurrentTime >= 2f)
        {
            // Resetting to 0 spaces the hits 2 seconds apart; at 60 fps that is about every 120
            // frames.
            m_fAtkCurrentTime = 0;
            //调用碰撞器方法，传入碰撞器，伤害，范围
            SetBuildHarm(m_pCollider, m_nAtkHarm, m_fFanwei);
        }
        else
        {
            m_fAtkCurrentTime += Time.deltaTime;
        }
	}

    ///<param name="pColliders">碰撞器参数.</param>
    ///<param name="nHarm">伤害.</param>
    ///<param name="fFanwei">范围.</param>
    /// <summary>
    /// 检查碰撞器
    /// </summary>
    private void SetBuildHarm(Collider[] pColliders, int nHarm, float fFanwei)
    {
        //让碰撞器监听一个球，球的中心点是召唤物位置，球的范围是召唤物范围
        pColliders = Physics.OverlapSphere(transform.position, fFanwei);

        //如果碰撞器以上条件有集合
        if (pColliders.Length >= 1)
        {
            //遍历场景
            for (int i = 0; i < pColliders.Length; i++)
            {
                //如果遍历出来有标记了Player的物体
                if (pColliders[i].gameObject.tag == "Player")
                {
                    //读取玩家属性
                    PlayerAttribures pTarget = GameObject.Find("Player").GetComponent<PlayerAttribures>();
                    //把玩家的生命进行修改
                    pTarget.CurrentLife -= Mathf.Max(0, nHarm - pTarget.Defence);
                }
            }
        }
    }
}
