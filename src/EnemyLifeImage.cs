/*
 * Draws an enemy's health bar and name label in screen space above its head on every GUI pass.
 * Start caches the attributes component, the main camera and a head height (the collider's bounds
 * height times the y scale), and picks the label text from the enemy type. OnGUI projects the head
 * point to the screen and converts it to GUI coordinates with a per-type offset. It then draws a
 * full black bar, a red bar cut to the life fraction, and the yellow label above both.
 */
using UnityEngine;

public class EnemyLifeImage : MonoBehaviour {

    private Camera camera;
    private EnemyAttribures m_pEnemyAttributes;
    private string name;
    private GameObject hero;
    //NPC的高度  
    private float npcHeight;
    public Texture2D blood_red, blood_black, back;
    private int m_nHP;

    // Use this for initialization  
    void Start() {
        if(null == m_pEnemyAttributes)
        {
            m_pEnemyAttributes = this.GetComponent<EnemyAttribures>();
        }
        hero = GameObject.FindGameObjectWithTag("Player");
        camera = Camera.main;
        //获取NPC的高度  
        //获取collider的包围盒的y值  
        float ry = this.GetComponent<Collider>().bounds.size.y;
        //获取NPC的y轴缩放大小  
        float sy = this.transform.localScale.y;
        //npc的高度为上面两个值的积  
        npcHeight = ry * sy;
        if (m_pEnemyAttributes.m_pEnemyType == ENEMY_TYPE.xiaoguai)
        {
            name = "Enemy";
        }
        else if (m_pEnemyAttributes.m_pEnemyType == ENEMY_TYPE.jinying)
        {
            name = "骷髅将军";
        }
        else if (m_pEnemyAttributes.m_pEnemyType == ENEMY_TYPE.Boss)
        {
           name = "骷髅首领";
        }
    }

    // Update is called once per frame  
    void Update() {
        
    }

    void OnGUI()
    {
        
       Vector3 pos = new Vector3(this.transform.position.x,
           this.transform.position.y + npcHeight,
           this.transform.position.z);

        Vector2 pos1 = camera.WorldToScreenPoint(pos);
        //当兵是小怪时，显示
        if (m_pEnemyAttributes.m_pEnemyType == ENEMY_TYPE.xiaoguai)
        {
            // The xiaoguai type's bar sits 15 pixels above the projected head point, the jinying
            // bar on it and the Boss bar 20 pixels below it.
            pos1 = new Vector2(pos1.x, Screen.height - pos1.y - 15);
        }
        else if (m_pEnemyAttributes.m_pEnemyType == ENEMY_TYPE.jinying)
        {
            // GUI space counts y down from the top, so the projected y is flipped: on a
            // 600-pixel-high screen a projected y of 400 puts the bar at 200.
            pos1 = new Vector2(pos1.x, Screen.height - pos1.y);
        }
        else if (m_pEnemyAttributes.m_pEnemyType == ENEMY_TYPE.Boss)
        {
            pos1 = new Vector2(pos1.x, Screen.height - pos1.y + 20);

        }
        //获取根据贴图的大小，获取空间的大小  
        Vector2 max_size = GUI.skin.label.CalcSize(new GUIContent(back));
        //显示NPC的血量  
        if (m_pEnemyAttributes.CurrentLife <= 0)
        {
            m_pEnemyAttributes.CurrentLife = 0;
        }
        // Multiplying before dividing keeps integer precision: a 100-pixel back texture with 30 of
        // 120 life gives 3000 / 120 = 25 pixels of red.
        int width = back.width * m_pEnemyAttributes.CurrentLife / m_pEnemyAttributes.Life;
        //显示在gui的不同位置  
        // blood_black显示在左边  
        GUI.DrawTexture(new Rect(pos1.x - max_size.x / 2, pos1.y - max_size.y, max_size.x, max_size.y), blood_black);
        // blood_red遮罩在上面  
        GUI.DrawTexture(new Rect(pos1.x - max_size.x / 2, pos1.y - max_size.y, width, max_size.y), blood_red);

        //获取字体的输出大小  
        Vector2 v2 = GUI.skin.label.CalcSize(new GUIContent(name));
        //设置颜色信息  
        GUI.color = Color.yellow;
        //设置文字位置  
        GUI.Label(new Rect(pos1.x - v2.x / 2, pos1.y - v2.y - max_size.y, v2.x, v2.y), name);

    }
}
