/// <summary>
/// Declares shared enums for rig type, third-person camera mode, controller buttons, harm kinds,
/// hitbox sources and the states of enemies, bosses and hunters. Members without an explicit value
/// number up from zero in order.
/// </summary>
public enum AnimationType {
    Humanoid, Generic
}

public enum TPCameraMode {
    FreeDirectional, FixedAngle, FixedPoint
}

public enum InputName {
    A, B, X, Y,
    RB, LB,
    RT, LT,
    LeftStickClick, RightStickClick,
    Start, Back
};

public enum BUILE_NUMBER {
    None = 0,
    jiaocai,
    jiaoti,
    xuanfeng,
    fazhen,
    zhiliao,
    shandian
}
public enum ENEMY_TYPE { 
    xiaoguai,
    jinying,
    Boss
}
/// <summary>
/// Has the same members and values as ENEMY_NSTATE, so an integer cast between the two keeps each
/// state.
/// </summary>
public enum ENEMY_NEWSTATE{
    None = 0,
    Idle,
    Xunluo,
    Run,
    Pause,
    Goback,
    Atk,
    Aida,
    Death
}
public enum ENEMY_NSTATE
{
    None=0,
    Idle ,
    Xunluo,
    Run ,
    Pause,
    Goback,
    Atk,
    Aida,
    Death
}
public enum BOSS_STATE
{
    None=0,
    Idle  ,
    Pause ,
    Atk   ,
    Death ,
}
public enum HUNTER_STATE
{ 
    /// <summary>
    /// There is no None member here, so a default HUNTER_STATE is Normal.
    /// </summary>
    Normal,
    Beating,
    UpGrading,
    AddBlood,
    Death,
}
public enum FANI_STATE
{
    idle,
    run,
    jump,
    atk,
    death,
}

public enum HARM_TYPE
{
    pReduceLIfe,
    pAddLife,
    eReduceLife,
    eAddLife
}

public enum HitboxFrom
{
    LeftArm,
    RightArm,
    BothArms,
    LeftLeg,
    RightLeg,
    BothLegs
}
