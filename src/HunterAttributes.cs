/*
 * Tracks the player's life, energy, experience and level and mirrors them to the UI every frame.
 * Awake finds the life and energy images by tag, and Start fills life and energy to their caps and
 * sets the first threshold. Update shows both bars as fractions of their caps and clamps life at
 * zero with a death state. It also shows experience as a slider fraction and levels up when the
 * threshold is met.
 */
using UnityEngine;
using UnityEngine.UI;
public class HunterAttributes : MonoBehaviour {

    public int  m_nCurrentExp;             //当前经验
    private int m_nLevel;                  //玩家等级
    public int m_nPromoteNeedExp;          //每升一级需要多少经验
    public int m_nCurrentEnergy;           //当前能量
    private int m_nLifeToplimit = 800;   //生命上限
    private int m_nEnergylimit = 500;    //能量上限
    public Text m_pTextLevel;              //显示等级
    public Slider m_pSliderControl;      //经验显示条
    public int m_nCurrentLife;
    public int m_nLastLife;            //上次血量
    private HUNTER_STATE m_emHunterState;
    private GameObject m_pHunterLife;
    private GameObject m_pHunterEnergy;
    //得到生命上限
    public int LifeToplimit
    {
        get { return m_nLifeToplimit; }
    }
    //得到升级经验
    public int Exp
    {
        get { return m_nPromoteNeedExp; }
    }
    //得到玩家等级
    public int Level
    {
        get { return m_nLevel; }
        set { m_nLevel = value; }
    }

    void Awake()
    {
        m_pHunterLife = GameObject.FindWithTag("PlayerLife");
        m_pHunterEnergy = GameObject.FindWithTag("PlayerEnergy");
    }
	// Use this for initialization
	void Start () {
        m_nCurrentLife = LifeToplimit;
        m_nCurrentEnergy = m_nEnergylimit;

        m_pTextLevel.text = System.Convert.ToString(m_nLevel);
        m_nPromoteNeedExp = 100;
	}
	
	// Update is called once per frame
	void Update () {
        Show_Player_Life();

        if (m_nCurrentLife <= 0)
        {
            m_nCurrentLife = 0;
            m_emHunterState = HUNTER_STATE.Death;
        }
        m_pSliderControl.value = ((float)m_nCurrentExp / (float)m_nPromoteNeedExp);
        if (m_nCurrentExp >= m_nPromoteNeedExp)
        {
            // Only one level is gained per frame, and any surplus experience carries over to the
            // next threshold.
            m_nCurrentExp -= m_nPromoteNeedExp;    
            Promote();
            m_nLevel++;
            m_pTextLevel.text = System.Convert.ToString(m_nLevel);
        }
	}

    /// <summary>
    /// 玩家升级函数
    /// </summary>
    private void Promote()
    {
         // Runs before the level counter rises, so it uses the old level: from level 0 the
         // threshold stays 100, then becomes 120 at level 1 and 160 at level 2.
         m_nPromoteNeedExp = Level * 20 + m_nPromoteNeedExp;
    }

    private void Show_Player_Life()
    {
        Image life = m_pHunterLife.GetComponent<Image>();
        Image Energy = m_pHunterEnergy.GetComponent<Image>();
        life.fillAmount =  (float)m_nCurrentLife / (float)(LifeToplimit);
        Energy.fillAmount = (float)m_nCurrentEnergy / (float)(m_nEnergylimit);
    }
}
