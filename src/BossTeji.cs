using UnityEngine;
using System.Collections;

/// <summary>
/// boss的特技
/// </summary>
public class BossTeji : MonoBehaviour {

    /// <summary>
    /// Snapshot taken in Start; enemies that appear later are not affected.
    /// </summary>
    private GameObject[] m_pEnemyjihe;
	/// <summary>
	/// The coroutine zeroes one enemy's life per frame; every object tagged Enemy must carry
	/// EnemyAttribures.
	/// </summary>
	void Start ()
    {
        //寻找场景上所有标记为Enemy的物体
        m_pEnemyjihe = GameObject.FindGameObjectsWithTag("Enemy");

        //启动协程DesEnemy
        StartCoroutine(DesEnemy());
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// boss特技
    /// </summary>
    /// <returns>The enemy.</returns>
    private IEnumerator DesEnemy()
    {
        //如果当前场景上有敌人
        if (m_pEnemyjihe.Length >= 1)
        {
            //for循环遍历场景上场景上有敌人的集合
            for (int i = 0; i < m_pEnemyjihe.Length; i++)
            {
                //把他们生命置为0
                m_pEnemyjihe[i].GetComponent<EnemyAttribures>().CurrentLife = 0;
                //等待下一帧执行
                yield return null;
            }
        }
        //等待下一帧执行
        yield return null;
    }
}
