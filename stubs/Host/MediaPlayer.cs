// Stand-in for the phone's media player (the platform renderer behind the app's MediaElement): it
// opens each source on screen as a one-minute 1280x720 clip (no real media plays here), moves the
// position on while the element plays, and reports the end, as the phone's player does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CymeVel.Renderers;

namespace CymeVel.Host
{
    public class MediaPlayer
    {
        public static readonly TimeSpan ClipLength = TimeSpan.FromMinutes(1);

        private static readonly TimeSpan Step = TimeSpan.FromMilliseconds(200);

        private readonly MainThread mainThread;
        private readonly Screen screen;
        private readonly Dictionary<MediaElement, Uri> opened = new Dictionary<MediaElement, Uri>();
        private readonly HashSet<MediaElement> ended = new HashSet<MediaElement>();
        private readonly Timer timer;

        public MediaPlayer(MainThread mainThread, Screen screen)
        {
            this.mainThread = mainThread;
            this.screen = screen;
            timer = new Timer(_ => Tick(), null, Step, Step);
        }

        /// <summary>Works on the main thread only while a media element on screen has something to do.</summary>
        private void Tick()
        {
            var media = screen.Media;
            bool busy;
            lock (opened)
            {
                busy = media.Any(m => m.CurrentState == MediaElementState.Playing
                    || (m.Source != null && (!opened.TryGetValue(m, out var source) || source != m.Source)));
            }
            if (busy)
            {
                mainThread.Post(_ => Advance(media), null);
            }
        }

        private void Advance(IEnumerable<MediaElement> media)
        {
            foreach (var element in media)
            {
                lock (opened)
                {
                    if (element.Source != null && (!opened.TryGetValue(element, out var source) || source != element.Source))
                    {
                        opened[element] = element.Source;
                        element.OnMediaOpened(ClipLength, 1280, 720);
                    }
                }
                if (element.CurrentState != MediaElementState.Playing || element.NaturalDuration == TimeSpan.Zero)
                {
                    continue;
                }
                // Playing again after the end starts over.
                if (ended.Remove(element))
                {
                    element.Position = TimeSpan.Zero;
                }
                element.Position += Step;
                if (element.Position >= element.NaturalDuration)
                {
                    element.Position = element.NaturalDuration;
                    ended.Add(element);
                    element.OnMediaEnded();
                }
            }
        }
    }
}
