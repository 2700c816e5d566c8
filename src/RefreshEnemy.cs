/*
 * Works as a one-time spawner. Each frame it checks the distance to the object named Player. Once
 * that distance is 20 units or less, it creates seven xiaobing instances at random spots within 5
 * units of itself on x and z, at its own height, and then destroys its own object.
 */
using UnityEngine;

public class RefreshEnemy : MonoBehaviour
{
    //玩家
    Transform m_pPlayer;

    //敌人
    GameObject m_pEnemy;

    // Use this for initialization
    void Start ()
    {
        //查找玩家
	    if(null == m_pPlayer)
        {
            m_pPlayer = GameObject.Find("Player").transform;
        }

        //加载敌人预制件
        if(null == m_pEnemy)
        {
            m_pEnemy = Resources.Load<GameObject>("Prefabs/xiaobing");
        }
    }

	// Update is called once per frame
	void Update ()
    {
        //调用生成敌人
        CreateEnemy(m_pPlayer, m_pEnemy);
    }

    //生成敌人
    void CreateEnemy(Transform pTarget,GameObject pEnemy)
    {
        if (Vector3.Distance(transform.position, pTarget.position) <= 20)
        {
            Vector3 pos = Vector3.zero;


            for (int i = 0; i < 7; i++)
            {
                //生成敌人的位置为刷新怪的 X ，Z坐标的平面随机一个点
                pos = new Vector3(Random.Range(transform.position.x - 5, transform.position.x + 5), transform.position.y, Random.Range(transform.position.z - 5, transform.position.z + 5));

                GameObject Enemy = Instantiate(pEnemy, pos, Quaternion.identity) as GameObject;
            }

            // Destroying the spawner keeps the seven enemies from being created again.
            Destroy(gameObject);
        }
    }

}
