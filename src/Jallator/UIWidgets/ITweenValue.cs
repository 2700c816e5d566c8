using UnityEngine;

namespace Jallator.UIWidgets
{
    /// <summary>
    /// Interface wich provides the methods for tween values.
    /// </summary>
    internal interface ITweenValue
    {
        /// <summary>
        /// Tweens the value, using the given percentage.
        /// </summary>
        /// <param name="floatPercentage">Float percentage.</param>
        void TweenValue(float floatPercentage);

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        bool ValidTarget();

        /// <summary>
        /// Gets a value indicating whether this instance should use unscaled time.
        /// </summary>
        /// <value><c>true</c> if this instance ignore time scale; otherwise, <c>false</c>.</value>
        bool ignoreTimeScale { get; }

        /// <summary>
        /// Gets the duration.
        /// </summary>
        /// <value>The duration.</value>
        float duration { get; }

        /// <summary>
        /// Called when tween finisched.
        /// </summary>
        void OnFinish();
    }
}
