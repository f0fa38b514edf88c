namespace PelriBex.Domain.Services
{
    /// <summary>
    /// A shadow price of the solved model; the shadow price window lists them.
    /// </summary>
    public class ShadowModel
    {
    }
}
