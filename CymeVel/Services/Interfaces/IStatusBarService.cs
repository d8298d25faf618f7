namespace CymeVel.Services.Interfaces
{
    /// <summary>
    /// Implemented by each platform and registered with DependencyService.
    /// </summary>
    public interface IStatusBarService
    {
        void HideStatusBar();

        void ShowStatusBar();
    }
}
