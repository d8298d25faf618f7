namespace CymeVel.Services.Interfaces
{
    /// <summary>
    /// The platform's browser, registered with DependencyService; the app only looks it up.
    /// </summary>
    public interface IBrowserService
    {
    }
}
