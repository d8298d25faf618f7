namespace CymeVel.BusinessLogic.Interfaces.Base
{
    /// <summary>
    /// Common contract of every business service.
    /// </summary>
    public interface IBaseService
    {
    }
}
