using UnityEngine;

/// <summary>
/// Camera rig that trails f_gTarget by f_gFollowDistance along the camera's own yaw and eases
/// toward target height plus f_gFollowHight.
/// </summary>
public class FollowTarget : MonoBehaviour {

    public Transform f_gTarget;   //跟随的目标
    private Camera FolllowCamera; //目标相机

    public float f_gFollowHight = 8.0f; //跟随高度
    public float f_gFollowDistance = 6.0f;  //跟随距离

    private float f_gWantHight;
    private float f_gWantRotation;
    private float f_gCurrentHight;
    private float f_gCurrenRotation;

	// Use this for initialization
	void Awake () {
        FolllowCamera = Camera.main;

	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update ()
    {
        f_gWantHight = f_gTarget.position.y + f_gFollowHight;   //目标高度加上跟随高度
        f_gCurrentHight = this.transform.position.y;
        f_gCurrenRotation = this.transform.eulerAngles.y;

        // A factor of 0.9 × deltaTime closes about 1.5% of the height gap per frame at 60 fps.
        f_gCurrentHight = Mathf.Lerp(f_gCurrentHight, f_gWantHight, 0.9f * Time.deltaTime); //平滑过渡高度

        Quaternion q = Quaternion.Euler(0, f_gCurrenRotation, 0);   //第三人称视角，角色移动，自己视角不移动
        // The offset is horizontal, e.g. yaw 0 and distance 6 put the camera at target minus (0,
        // 0, 6) before its height is replaced.
        Vector3 temp = f_gTarget.position - q * Vector3.forward * f_gFollowDistance;    //相机的位置

        temp.y = f_gCurrentHight;   //设置相机的高度
        this.transform.position = temp;     //赋值

        this.transform.LookAt(f_gTarget);  //相机面向目标
	}
}
