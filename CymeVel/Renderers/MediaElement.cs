using System;
using Xamarin.Forms;

namespace CymeVel.Renderers
{
    public enum MediaElementState
    {
        Closed,
        Playing,
        Paused,
        Stopped
    }

    /// <summary>
    /// The media view that VideoPlayerView and PodcastPlayerView drive. It holds the source, the
    /// position and the play state; playing the source is a platform renderer's work, which reports
    /// back through OnMediaOpened and OnMediaEnded. Without one, the natural duration and size stay
    /// zero and MediaOpened and MediaEnded are not raised.
    /// </summary>
    public class MediaElement : View
    {
        public event EventHandler MediaEnded;

        public event EventHandler MediaOpened;

        public MediaElementState CurrentState { get; private set; }

        public TimeSpan NaturalDuration { get; protected set; }

        public int NaturalVideoHeight { get; protected set; }

        public int NaturalVideoWidth { get; protected set; }

        public TimeSpan Position { get; set; }

        public Uri Source { get; set; }

        public void Pause()
        {
            CurrentState = MediaElementState.Paused;
        }

        public void Play()
        {
            CurrentState = MediaElementState.Playing;
        }

        /// <summary>
        /// Called by the platform player once it has opened the source.
        /// </summary>
        public void OnMediaOpened(TimeSpan duration, int videoWidth, int videoHeight)
        {
            NaturalDuration = duration;
            NaturalVideoWidth = videoWidth;
            NaturalVideoHeight = videoHeight;
            MediaOpened?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called by the platform player when playback reaches the end.
        /// </summary>
        public void OnMediaEnded()
        {
            CurrentState = MediaElementState.Stopped;
            MediaEnded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Stopping rewinds to the start.
        /// </summary>
        public void Stop()
        {
            CurrentState = MediaElementState.Stopped;
            Position = TimeSpan.Zero;
        }
    }
}
