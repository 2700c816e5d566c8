/*
 * Each frame reads buttonInterface.colIndex and compares it, in order, with four fixed colour
 * names. A match returns at once; with no match the method ends after the last check.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class color : MonoBehaviour
{
    public ButtonInterface buttonInterface;
    public Texture[] textureColor;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        string colIndex;

        colIndex = buttonInterface.colIndex;
        if (colIndex == "Color01")
        {
            return;
        }
        if (colIndex == "Color02")
        {
            return;
        }
        if (colIndex == "Color03")
        {
            return;
        }
        if (colIndex == "Color04")
        {
            return;
        }
    }

    public virtual void Main()
    {
    }
}
