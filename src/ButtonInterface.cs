using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Draws one button per weapon name that wpcontrol knows and per colour name that color knows. A
/// click stores the name in wpIndex or colIndex, unless camControl is dragging.
/// </summary>
[Serializable]
public class ButtonInterface : MonoBehaviour
{
    public CamControl camControl;

    public string wpIndex;

    public string colIndex;

    private string[] wpNames;

    private string[] colNames;

    public ButtonInterface()
    {
        wpNames = new string[] { "Axe01", "Axe02", "Sword01", "Hammer01", "Staff01", "Staff02", "Staff03", "Staff04", "Blunt01", "Blunt02", "Blunt03", "Blunt04", "Dagger01", "Dagger02", "Dagger03", "Dagger04" };
        colNames = new string[] { "Color01", "Color02", "Color03", "Color04" };
    }

    public virtual void OnGUI()
    {
        // Weapons are listed down the left edge, colours down the right.
        for (int i = 0; i < wpNames.Length; i++)
        {
            if (GUI.Button(ButtonRect(10f, i), wpNames[i]) && camControl.CanIClick())
            {
                wpIndex = wpNames[i];
            }
        }
        for (int i = 0; i < colNames.Length; i++)
        {
            if (GUI.Button(ButtonRect(Screen.width - 110f, i), colNames[i]) && camControl.CanIClick())
            {
                colIndex = colNames[i];
            }
        }
    }

    /// <summary>
    /// False while the mouse is over a button, so a click there does not also drag the camera.
    /// </summary>
    public virtual bool CanIClick()
    {
        Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        for (int i = 0; i < wpNames.Length; i++)
        {
            if (ButtonRect(10f, i).Contains(mouse) || (i < colNames.Length && ButtonRect(Screen.width - 110f, i).Contains(mouse)))
            {
                return false;
            }
        }
        return true;
    }

    private Rect ButtonRect(float x, int i)
    {
        return new Rect(x, 10f + i * 25f, 100f, 20f);
    }

    public virtual void Main()
    {
    }
}
