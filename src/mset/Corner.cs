/*
 * Names six anchors, three on the top edge and three on the bottom.
 */
using UnityEngine;
using UnityEngine.UI;

namespace mset {
    public enum Corner {
        TopLeft,
        TopRight,
        TopCenter,
        BottomLeft,
        BottomRight,
        BottomCenter
    }
}
