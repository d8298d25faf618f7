using System;
using Xamarin.Forms;

namespace CymeVel.Common
{
    /// <summary>
    /// Calls an action every Interval on the UI thread between Start and Stop.
    /// </summary>
    public class SystemTimer
    {
        private readonly Action _callback;

        /// <summary>
        /// Each Start and Stop begins a new run; a tick from an older run ends its timer.
        /// </summary>
        private int _run;

        public SystemTimer(TimeSpan interval, Action callback)
        {
            Interval = interval;
            _callback = callback;
        }

        public TimeSpan Interval { get; set; }

        public void Start()
        {
            var run = ++_run;
            Device.StartTimer(Interval, () =>
            {
                if (run != _run) return false;

                _callback();
                return run == _run;
            });
        }

        public void Stop()
        {
            _run++;
        }
    }
}
