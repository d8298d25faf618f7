/*
 * Gives device information as one string from GetInformation.
 */
namespace CymeVel.Services.Interfaces
{
    public interface IDeviceInfoService
    {
        string GetInformation();
    }
}
