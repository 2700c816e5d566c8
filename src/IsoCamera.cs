/*
 * Declares three serializable enums: constraint axes, control states for touch input, and four
 * magic launch slots.
 */
using UnityEngine;

[System.Serializable]
public enum ConstraintAxis {
X,
Y,
Z,
}
[System.Serializable]
public enum ControlState {
WaitingForFirstTouch,
WaitingForSecondTouch,
MovingCharacter,
WaitingForMovement,
ZoomingCamera,
RotatingCamera,
WaitingForNoFingers,
}
[System.Serializable]
public enum LanzamientoMagia {
magia1,
magia2,
magia3,
magia4,
}
