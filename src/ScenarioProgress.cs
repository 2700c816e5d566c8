/*
 * Static progress state read and written by other scripts, such as ProgressControl.
 */
using UnityEngine;

public class ScenarioProgress
{
    public static float m_fProgressLimit;

    public static float m_fCurrentProgress = 0;

    public static bool m_isFinish;
}
