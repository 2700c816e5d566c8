/*
 * Draws in the Scene view each frame a forward line of length 20 and a triangle. The triangle is
 * formed by this object and two points 20 units out at yaw offsets of 30° to the left and right.
 * isINTriangle tests a point against a triangle on the x-z plane made of those two far points and
 * a vertex v0 given by the caller, by comparing areas.
 */
using UnityEngine;

public class TestDIs : MonoBehaviour
{
    public Transform target;

    private float distance = 20;

	void Start ()
    {

	}

    void Update()
    { 
        //两向量相加表示 某角度 & 某方向上 & 距离为 distance 的 1个点的坐标
        Quaternion rotation = transform.rotation;
        Vector3 pos = transform.position + rotation * Vector3.forward * distance;
        Debug.DrawLine(transform.position, pos, Color.red);

        //旋转角度
        Quaternion rot_left = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y - 30f, transform.rotation.eulerAngles.z);
        Quaternion rot_right = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y + 30f, transform.rotation.eulerAngles.z);

        Vector3 pos_left = transform.position + rot_left * Vector3.forward * distance;
        Vector3 pos_right = transform.position + rot_right * Vector3.forward * distance;

        Debug.DrawLine(transform.position, pos_left, Color.red);
        Debug.DrawLine(transform.position, pos_right, Color.red);
        Debug.DrawLine(pos_left, pos_right, Color.red);
    }

    float triangleArea(float v0x, float v0y, float v1x, float v1y, float v2x, float v2y)
    {
        // Shoelace formula; for example, (0,0), (4,0), (0,3) gives |(0 + 12 + 0 - 0 - 0 - 0) / 2|
        // = 6.
        return Mathf.Abs( (v0x * v1y + v1x * v2y + v2x * v0y - v1x * v0y - v2x * v1y - v0x * v2y) / 2);
    }

    public bool isINTriangle(Vector3 point, Vector3 v0)
    {
        //三角形的两个顶点  
        Quaternion rot_left = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y - 30f, transform.rotation.eulerAngles.z);
        Quaternion rot_right = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y + 30f, transform.rotation.eulerAngles.z);

        Vector3 v1 = transform.position + rot_left * Vector3.forward * distance;
        Vector3 v2 = transform.position + rot_right * Vector3.forward * distance;

        // Only x and z are used, so height is ignored.
        float px = point.x;
        float pz = point.z;

        float v0x = v0.x;
        float v0z = v0.z;

        float v1x = v1.x;
        float v1z = v1.z;

        float v2x = v2.x;
        float v2z = v2.z;

        //三角形(v0, v1, v2) 的面积是 | (v0x*v1y + v1x*v2y + v2x*v0y - v1x*v0y - v2x*v1y - v0x*v2y)/2 | ,注意 | | 符号表示绝对值
        float allTriangle = triangleArea(v0x, v0z, v1x, v1z, v2x, v2z); //算出你这个三角形的面积

        float smallTriangle = triangleArea(v0x, v0z, v1x, v1z, px, pz) + triangleArea(v0x, v0z, px, pz, v2x, v2z) + triangleArea(px, pz, v1x, v1z, v2x, v2z); 
        //算出你这个要判断点在你给的这个三角形中构成的部分小三角形的面积之和

        if (Mathf.Abs(allTriangle - smallTriangle) <= 0.01f)
        {
            return true;
        }

        return false;
    }
}
