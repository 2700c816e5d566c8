/*
 * Defines a combinable hit-bar flag set and two plain structs that group Vector3 points.
 */
using UnityEngine;
using System;

namespace Invector
{
    [Flags]
    public enum HitBarPoints
    {
        /// <summary>
        /// Each member is a power of two, so Top|Bottom is 5.
        /// </summary>
        None = 0, Top = 1, Center = 2, Bottom = 4
    }

    public struct BoxPoint
    {
        public Vector3 top, center, bottom;
    }

    public struct ClipPlanePoints
    {
        public Vector3 UpperLeft;
        public Vector3 UpperRight;
        public Vector3 LowerLeft;
        public Vector3 LowerRight;
    }
}
