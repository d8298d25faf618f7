using System;

namespace CymeVel.Services.Interfaces
{
    /// <summary>
    /// The signed-in user's data kept across starts of the app.
    /// </summary>
    public interface ISettingsService
    {
        string Login { get; set; }

        string Token { get; set; }

        Guid UserId { get; set; }
    }
}
