/*
 * Wraps videoView with a play overlay, a control grid, a time slider and a time label. While
 * playing, a one-second timer keeps the slider and label in step with playback. The isUpdating
 * flag lets the slider tell timer writes apart from user seeks. Play starts the timer, and pause
 * or media end stops it. Each action raises a plain event, and media end, media open and position
 * ticks also run optional bound commands.
 */
using System;
using System.Windows.Input;
using CymeVel.Common;
using Xamarin.Forms;
using static CymeVel.Common.XFConstants;
using CymeVel.ViewModel;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public partial class VideoPlayerView : ContentView
    {
        #region private

        /// <summary>
        /// Calls UpdateTime every second. It is started only in PlayImage_Tapped and stopped on
        /// pause and on media end.
        /// </summary>
        private SystemTimer intervalTimer;
        /// <summary>
        /// Only chooses which fullscreen icon is shown. Any real resizing is left to handlers of
        /// FullscreenButtonClicked.
        /// </summary>
        private bool isFullscreen;
        /// <summary>
        /// Stays true only while UpdateTime writes timeSlider.Value, so the resulting ValueChanged
        /// does not seek the video.
        /// </summary>
        private bool isUpdating;

        #endregion

        #region events

        public event EventHandler FullscreenButtonClicked;
        public event EventHandler PauseButtonClicked;
        public event EventHandler PlayButtonClicked;
        public event EventHandler VideoEnded;
        public event EventHandler VideoLoaded;

        #endregion

        #region public

        public int VideoHeight => videoView.NaturalVideoHeight;
        public int VideoWidth => videoView.NaturalVideoWidth;

        #endregion

        #region constructors

        public VideoPlayerView()
        {
            InitializeComponent();
            intervalTimer = new SystemTimer(TimeSpan.FromSeconds(1), UpdateTime);
        }

        #endregion

        #region public methods    

        /// <summary>
        /// ContentView has no disappearing callback of its own, so the host page calls this. It
        /// reuses the pause path, which stops the timer and raises PauseButtonClicked.
        /// </summary>
        public void OnDisappearing()
        {
            PauseImage_Tapped(this, EventArgs.Empty);
        }

        #endregion

        #region private methods

        void FullscreenImage_Tapped(object sender, EventArgs e)
        {
            // The flag is toggled before the icon is picked. Entering fullscreen shows the "off"
            // icon, which offers the way back.
            isFullscreen = !isFullscreen;

            if (isFullscreen)
            {
                fullscreenImage.Source = ImageSource.FromUri(new Uri("resource://CymeVel.Resources.ic_fullscreen_off.svg"));
            }
            else
            {
                fullscreenImage.Source = ImageSource.FromUri(new Uri("resource://CymeVel.Resources.ic_fullscreen_on.svg"));
            }

            FullscreenButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Pausing shows the play overlay and hides the controls, which also makes VideoView_Tapped
        /// ignore taps.
        /// </summary>
        void PauseImage_Tapped(object sender, EventArgs e)
        {
            playImage.IsVisible = true;
            controlGrid.IsVisible = false;
            videoView.Pause();
            intervalTimer.Stop();
            PauseButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        void PlayImage_Tapped(object sender, EventArgs e)
        {
            playImage.IsVisible = false;
            controlGrid.IsVisible = true;
            videoView.Play();
            intervalTimer.Start();
            PlayButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        void ShareImage_Tapped(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The slider value is treated as a fraction of the duration. For example, 0.25 on a 4:00
        /// video seeks to 1:00, and the label then reads "01:00 / 04:00".
        /// </summary>
        void TimeSlider_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Skipping here prevents seeking back to the position the timer just read, which would
            // otherwise loop on every tick.
            if (isUpdating)
            {
                return;
            }

            videoView.Position = TimeSpan.FromMilliseconds(timeSlider.Value * videoView.NaturalDuration.TotalMilliseconds);
            // The colon is escaped because TimeSpan custom formats need literal characters
            // escaped.
            timeLabel.Text = $"{videoView.Position:mm\\:ss} / {videoView.NaturalDuration:mm\\:ss}";
        }

        void UpdateTime()
        {
            isUpdating = true;
            // Converts the position to the same fraction the slider uses. For example, 30 s into a
            // 120 s video gives 0.25.
            timeSlider.Value = (videoView.Position.TotalMilliseconds) / (videoView.NaturalDuration.TotalMilliseconds);
            timeLabel.Text = $"{videoView.Position:mm\\:ss} / { videoView.NaturalDuration:mm\\:ss}";
            isUpdating = false;

            // Passes the current position as a TimeSpan to the bound command on every tick, but
            // only when CanExecute allows it.
            if (PositionChangedCommand?.CanExecute(videoView.Position) == true)
            {
                PositionChangedCommand.Execute(videoView.Position);
            }
        }

        #endregion

        #region dependency properties

        /// <summary>
        /// Two-way bindable. Every change runs SourceChanged, which hands the new Uri to videoView.
        /// </summary>
        public static readonly BindableProperty SourceProperty =
           BindableProperty.Create("Source", typeof(Uri), typeof(VideoPlayerView), null, BindingMode.TwoWay, null, SourceChanged);

        [TypeConverter(typeof(Xamarin.Forms.UriTypeConverter))]
        public Uri Source
        {
            get => (Uri)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        /// <summary>
        /// The old value is ignored, and the current Source is forwarded as is.
        /// </summary>
        protected virtual void OnSourceChanged(Uri oldValue)
        {
            videoView.Source = Source;
        }

        private static void SourceChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((VideoPlayerView)bindableObject).OnSourceChanged((Uri)oldValue);
        }

        /// <summary>
        /// Runs with a null parameter when the media ends. The matching change hook below does
        /// nothing.
        /// </summary>
        public static readonly BindableProperty VideoEndedCommandProperty = BindableProperty.Create(
             "VideoEndedCommand", typeof(ICommand), typeof(VideoPlayerView), null, BindingMode.TwoWay, propertyChanged: VideoEndedCommandPropertyChanged);

        public ICommand VideoEndedCommand
        {
            get { return (ICommand)GetValue(VideoEndedCommandProperty); }
            set { SetValue(VideoEndedCommandProperty, value); }
        }

        protected virtual void OnVideoEndedCommandChanged(ICommand oldValue)
        {
        }

        private static void VideoEndedCommandPropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((VideoPlayerView)bindableObject).OnVideoEndedCommandChanged((ICommand)oldValue);
        }

        public static readonly BindableProperty PositionChangedCommandProperty = BindableProperty.Create(
             "PositionChangedCommand", typeof(ICommand), typeof(VideoPlayerView), null, BindingMode.TwoWay, propertyChanged: PositionChangedCommandPropertyChanged);

        public ICommand PositionChangedCommand
        {
            get { return (ICommand)GetValue(PositionChangedCommandProperty); }
            set { SetValue(PositionChangedCommandProperty, value); }
        }

        protected virtual void OnPositionChangedCommandChanged(ICommand oldValue)
        {
        }

        private static void PositionChangedCommandPropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((VideoPlayerView)bindableObject).OnPositionChangedCommandChanged((ICommand)oldValue);
        }

        public static readonly BindableProperty VideoOpenedCommandProperty = BindableProperty.Create(
             "VideoOpenedCommand", typeof(ICommand), typeof(VideoPlayerView), null, BindingMode.TwoWay, propertyChanged: VideoOpenedCommandPropertyChanged);

        public ICommand VideoOpenedCommand
        {
            get { return (ICommand)GetValue(VideoOpenedCommandProperty); }
            set { SetValue(VideoOpenedCommandProperty, value); }
        }

        protected virtual void OnVideoOpenedCommandChanged(ICommand oldValue)
        {
        }

        private static void VideoOpenedCommandPropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((VideoPlayerView)bindableObject).OnVideoOpenedCommandChanged((ICommand)oldValue);
        }

        #endregion

        #region video events

        /// <summary>
        /// Resets the UI like a pause but does not call videoView.Pause or raise
        /// PauseButtonClicked. The event fires before the UI reset and the command fires after it.
        /// </summary>
        void VideoView_MediaEnded(object sender, EventArgs e)
        {
            VideoEnded?.Invoke(this, EventArgs.Empty);
            playImage.IsVisible = true;
            controlGrid.IsVisible = false;
            intervalTimer.Stop();

            if (VideoEndedCommand?.CanExecute(null) == true)
            {
                VideoEndedCommand.Execute(null);
            }
        }

        /// <summary>
        /// Only reports that the media opened. Playback still starts only from the play overlay.
        /// </summary>
        void VideoView_MediaOpened(object sender, EventArgs e)
        {
            VideoLoaded?.Invoke(this, EventArgs.Empty);

            if (VideoOpenedCommand?.CanExecute(null) == true)
            {
                VideoOpenedCommand.Execute(null);
            }
        }

        void VideoView_Tapped(object sender, EventArgs e)
        {
            // Taps toggle the controls only while playing. While the play overlay is showing, they
            // are ignored.
            if (playImage.IsVisible)
            {
                return;
            }

            controlGrid.IsVisible = !controlGrid.IsVisible;
        }
        #endregion
    }
}
