/*
 * Wraps a media element named videoView in a Xamarin.Forms view with play and pause images, a time
 * slider and a time label. Playback starts by itself once media opens. Play and pause swap the
 * images and start or stop a one-second timer whose callback, UpdateTime, writes the position to
 * the slider, the label and PositionChangedCommand. Moving the slider seeks the media, except
 * while UpdateTime itself is setting the slider. OnDisappearing pauses playback and saves the
 * position, and the next play seeks back to it.
 */
using System;
using System.Windows.Input;
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public partial class PodcastPlayerView : ContentView
    {
        /// <summary>
        /// When Source changes, the current media is stopped, the new source is assigned and the
        /// controls are reset to the stopped state.
        /// </summary>
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(Uri), typeof(PodcastPlayerView),
        default(Uri), BindingMode.OneWay, propertyChanged: SourceChanged);

        public static readonly BindableProperty VideoEndedCommandProperty = BindableProperty.Create(nameof(VideoEndedCommand), typeof(ICommand), typeof(PodcastPlayerView),
            default(ICommand), BindingMode.OneWay, propertyChanged: VideoEndedCommandPropertyChanged);

        public static readonly BindableProperty PositionChangedCommandProperty = BindableProperty.Create(nameof(PositionChangedCommand), typeof(ICommand), typeof(PodcastPlayerView),
            default(ICommand), BindingMode.OneWay, propertyChanged: PositionChangedCommandPropertyChanged);

        public static readonly BindableProperty VideoOpenedCommandProperty = BindableProperty.Create(nameof(VideoOpenedCommand), typeof(ICommand), typeof(PodcastPlayerView),
            default(ICommand), BindingMode.OneWay, propertyChanged: VideoOpenedCommandPropertyChanged);

        /// <summary>
        /// Built once in the constructor with a one-second interval and UpdateTime as its callback;
        /// OnVideoStart starts it and OnVideoStop stops it.
        /// </summary>
        private SystemTimer intervalTimer;

        /// <summary>
        /// True only while UpdateTime writes the slider, so that TimeSlider_ValueChanged treats the
        /// change as programmatic and does not seek.
        /// </summary>
        private bool isUpdating;

        /// <summary>
        /// Set by OnDisappearing; the next PlayImage_Tapped seeks to savedPosition and clears it,
        /// so the restore happens once.
        /// </summary>
        private bool isVideoPausedByExit;

        private TimeSpan savedPosition;

        public PodcastPlayerView()
        {
            InitializeComponent();
            intervalTimer = new SystemTimer(TimeSpan.FromSeconds(1), UpdateTime);
        }

        [TypeConverter(typeof(Xamarin.Forms.UriTypeConverter))]
        public Uri Source
        {
            get => (Uri)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public event EventHandler PauseButtonClicked;

        public event EventHandler PlayButtonClicked;

        private static void SourceChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((PodcastPlayerView)bindableObject).OnSourceChanged((Uri)oldValue);
        }

        private void TogglePlay(object sender, EventArgs e)
        {
            // The pause image is visible only while playing, because OnVideoStart hides the play
            // image and shows the pause image.
            if (pauseImage.IsVisible)
            {
                PauseImage_Tapped(this, EventArgs.Empty);
            }
            else
            {
                PlayImage_Tapped(this, EventArgs.Empty);
            }
        }

        private void PauseImage_Tapped(object sender, EventArgs e)
        {
            videoView.Pause();
            OnVideoStop();
            PauseButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        private void PlayImage_Tapped(object sender, EventArgs e)
        {
            videoView.Play();
            // The seek comes after Play, so the saved position is applied to the media that is now
            // playing.
            if (isVideoPausedByExit)
            {
                videoView.Position = savedPosition;
                isVideoPausedByExit = false;
            }

            OnVideoStart();
            PlayButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        private void TimeSlider_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            if (isUpdating)
            {
                return;
            }

            // The slider holds a fraction of the duration: a value of 0.25 with a 240000 ms
            // duration seeks to 60000 ms, shown as 01:00.
            videoView.Position = TimeSpan.FromMilliseconds(timeSlider.Value * videoView.NaturalDuration.TotalMilliseconds);

            // The "mm\:ss" format prints only the minutes and seconds parts of each TimeSpan;
            // hours are not shown.
            timeLabel.Text = $"{videoView.Position.ToString("mm\\:ss")} / {videoView.NaturalDuration.ToString("mm\\:ss")}";
        }

        protected virtual void OnSourceChanged(Uri oldValue)
        {
            videoView.Stop();
            videoView.Source = Source;
            OnVideoStop();
        }

        private static void VideoEndedCommandPropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((PodcastPlayerView)bindableObject).OnVideoEndedCommandChanged((ICommand)oldValue);
        }

        /// <summary>
        /// These three hooks are empty; each command is read from its property only when the
        /// matching media event or timer tick fires.
        /// </summary>
        protected virtual void OnVideoEndedCommandChanged(ICommand oldValue)
        {
        }

        private static void PositionChangedCommandPropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((PodcastPlayerView)bindableObject).OnPositionChangedCommandChanged((ICommand)oldValue);
        }

        protected virtual void OnPositionChangedCommandChanged(ICommand oldValue)
        {
        }

        private static void VideoOpenedCommandPropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((PodcastPlayerView)bindableObject).OnVideoOpenedCommandChanged((ICommand)oldValue);
        }

        protected virtual void OnVideoOpenedCommandChanged(ICommand oldValue)
        {
        }

        private void VideoView_MediaEnded(object sender, EventArgs e)
        {
            // VideoEnded is raised before the controls are reset; the command then runs with a
            // null parameter only if it is set and CanExecute allows it.
            VideoEnded?.Invoke(this, EventArgs.Empty);
            OnVideoStop();

            if (VideoEndedCommand is null)
            {
                return;
            }

            if (VideoEndedCommand.CanExecute(null))
            {
                VideoEndedCommand.Execute(null);
            }
        }

        private void VideoView_MediaOpened(object sender, EventArgs e)
        {
            // Starting playback here shows the pause image and starts the timer, and it also
            // restores any position saved by OnDisappearing.
            PlayImage_Tapped(null, EventArgs.Empty);
            VideoLoaded?.Invoke(this, EventArgs.Empty);

            if (VideoOpenedCommand is null)
            {
                return;
            }

            if (VideoOpenedCommand.CanExecute(null))
            {
                VideoOpenedCommand.Execute(null);
            }
        }

        private void TogglePlayPauseButton(bool isPlayVisible)
        {
            playImage.IsVisible = isPlayVisible;
            pauseImage.IsVisible = !isPlayVisible;
        }

        private void UpdateTime()
        {
            isUpdating = true;
            // Position over duration gives the slider fraction: 30 s of 120 s gives 0.25.
            // isUpdating stops this write from seeking the media again.
            timeSlider.Value = videoView.Position.TotalMilliseconds / videoView.NaturalDuration.TotalMilliseconds;
            timeLabel.Text = $"{videoView.Position.ToString("mm\\:ss")} / {videoView.NaturalDuration.ToString("mm\\:ss")}";
            isUpdating = false;
            if (PositionChangedCommand is null)
            {
                return;
            }

            // The current position, as a TimeSpan, is the parameter for both CanExecute and
            // Execute.
            if (PositionChangedCommand.CanExecute(videoView.Position))
            {
                PositionChangedCommand.Execute(videoView.Position);
            }
        }

        /// <summary>
        /// The position is saved and the flag is set even when the media was not playing, so any
        /// later play seeks back to this point.
        /// </summary>
        public void OnDisappearing()
        {
            if (videoView.CurrentState == Renderers.MediaElementState.Playing)
            {
                videoView.Pause();
                OnVideoStop();
            }

            savedPosition = videoView.Position;
            isVideoPausedByExit = true;
        }

        public event EventHandler VideoEnded;

        public event EventHandler VideoLoaded;

        private void OnVideoStop()
        {
            // UpdateTime runs once more after the timer stops, so the slider and the label show
            // the position where playback stopped.
            TogglePlayPauseButton(true);
            intervalTimer.Stop();
            UpdateTime();
        }

        private void OnVideoStart()
        {
            TogglePlayPauseButton(false);
            intervalTimer.Start();
        }

        /// <summary>
        /// Empty; the position is restored on the next play instead.
        /// </summary>
        public void OnAppearing()
        {
        }

        public ICommand VideoEndedCommand
        {
            get => (ICommand)GetValue(VideoEndedCommandProperty);
            set => SetValue(VideoEndedCommandProperty, value);
        }

        public ICommand PositionChangedCommand
        {
            get => (ICommand)GetValue(PositionChangedCommandProperty);
            set => SetValue(PositionChangedCommandProperty, value);
        }

        public ICommand VideoOpenedCommand
        {
            get => (ICommand)GetValue(VideoOpenedCommandProperty);
            set => SetValue(VideoOpenedCommandProperty, value);
        }
    }
}
