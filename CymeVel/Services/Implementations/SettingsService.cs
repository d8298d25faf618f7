using System;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.Services.Implementations
{
    /// <summary>
    /// Keeps the values in the application's properties, which are saved at once so that they
    /// survive the next start.
    /// </summary>
    public class SettingsService : ISettingsService
    {
        public string Login
        {
            get => Get(nameof(Login));
            set => Set(nameof(Login), value);
        }

        public string Token
        {
            get => Get(nameof(Token));
            set => Set(nameof(Token), value);
        }

        /// <summary>
        /// Stored as text; a missing or unreadable value reads as Guid.Empty.
        /// </summary>
        public Guid UserId
        {
            get => Guid.TryParse(Get(nameof(UserId)), out var id) ? id : Guid.Empty;
            set => Set(nameof(UserId), value.ToString());
        }

        private static string Get(string key)
        {
            return Application.Current.Properties.TryGetValue(key, out var value) ? value as string : null;
        }

        private static void Set(string key, string value)
        {
            Application.Current.Properties[key] = value;
            Application.Current.SavePropertiesAsync();
        }
    }
}
