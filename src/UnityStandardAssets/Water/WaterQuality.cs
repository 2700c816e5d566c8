/*
 * Ranks water quality so that a higher integer means higher quality.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    public enum WaterQuality { High=2, Medium=1, Low=0 };
}
