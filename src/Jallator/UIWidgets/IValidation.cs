namespace Jallator.UIWidgets
{
    /// <summary>
    /// The validation interface.
    /// </summary>
    public interface IValidation<T>
    {
        /// <summary>
        /// Checks if the item is valid or not.
        /// </summary>
        /// <returns><c>true</c>, if it is valid, <c>false</c> otherwise.</returns>
        /// <param name="item">Item.</param>
        bool Validate(T item);
    }
}
