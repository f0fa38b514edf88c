namespace PelriBex.Domain
{
    public enum DilutionTechniques
    {
        None,
        Manual,
        Auto
    }
}
