namespace PelriBex.Domain
{
    /// <summary>
    /// A solver constraint argument; the solve page only keeps a list of them.
    /// </summary>
    public class ConstraintArgument
    {
    }
}
