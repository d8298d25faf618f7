// Stand-ins for the phone's device services that an Android head registers with
// DependencyService: the status bar, the screen orientation and the browser. They keep their
// state and tell the host's screen when it changes.
using System;
using CymeVel.Services.Interfaces;

namespace CymeVel.Host
{
    public class StatusBarService : IStatusBarService
    {
        private readonly Action<string> log;

        public StatusBarService(Action<string> log)
        {
            this.log = log;
        }

        public bool IsVisible { get; private set; } = true;

        public void HideStatusBar() => Set(false);

        public void ShowStatusBar() => Set(true);

        private void Set(bool visible)
        {
            if (IsVisible != visible)
            {
                IsVisible = visible;
                log($"(status bar {(visible ? "shown" : "hidden")})");
            }
        }
    }

    public class OrientationService : IOrientationService
    {
        private readonly Action<string> log;

        public OrientationService(Action<string> log)
        {
            this.log = log;
        }

        public string Orientation { get; private set; } = "portrait";

        public void SetLandscape() => Set("landscape");

        public void SetPortrait() => Set("portrait");

        private void Set(string orientation)
        {
            if (Orientation != orientation)
            {
                Orientation = orientation;
                log($"(screen turned {orientation})");
            }
        }
    }

    /// <summary>The app only looks the browser up; opening links goes through Device.OpenUri.</summary>
    public class BrowserService : IBrowserService
    {
    }
}
