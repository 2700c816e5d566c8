/*
 * Component whose only state is setString, a string set in the Inspector.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class StringHold : MonoBehaviour
{
    public string setString;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
