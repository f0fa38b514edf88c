namespace PelriBex.Presentation
{
    /// <summary>
    /// Enum which represents window states.
    /// </summary>
    internal enum States
    {
        /// <summary>
        /// Explicit values: keep them fixed wherever states are stored or compared as numbers.
        /// </summary>
        Moving = 0,
        Closing = 1,
        Opening = 2,
        Corner = 3,
        Outside = 4,
        Inside = 5
    }
}
