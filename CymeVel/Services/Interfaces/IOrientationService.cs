namespace CymeVel.Services.Interfaces
{
    /// <summary>
    /// Implemented by each platform and registered with DependencyService.
    /// </summary>
    public interface IOrientationService
    {
        void SetLandscape();

        void SetPortrait();
    }
}
