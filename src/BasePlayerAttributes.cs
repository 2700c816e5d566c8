/*
 * Static player stats that outlive any one PlayerAttribures instance. Its Start copies them in,
 * and level-ups scale them and write them back.
 */
using UnityEngine;

public class BasePlayerAttributes  {
     public static int m_nCurrentEXP;
     public static int m_nLifeLimit = 1000;
     public static int m_nEnergyLimit= 500;
     public static int m_nCurrentLife= 10000;
     public static int m_nCurrentEnergy = 500;
     public static int m_nAttack = 10000;
     public static int m_nDefence = 90;
     public static int m_nLevel = 1;
     public static int m_nEXPLimit = 500;

}
