using UnityEngine;

/// <summary>
/// Hides the system cursor and draws a 20×20 texture at the mouse instead.
/// </summary>
public class ChangeMouseTexture : MonoBehaviour
{
    public Texture m_pMouseTexture;

    Vector3 m_vtMousePos = Vector3.zero;
    // Use this for initialization
    void Start ()
    {
        Cursor.visible = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnGUI()
    {
        m_vtMousePos = Input.mousePosition;
        // GUI coordinates run from the top, while Input.mousePosition runs from the bottom, hence
        // the Y flip.
        GUI.DrawTexture(new Rect(m_vtMousePos.x, Screen.height - m_vtMousePos.y, 20, 20), m_pMouseTexture);
    }
}
