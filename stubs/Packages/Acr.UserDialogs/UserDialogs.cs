// Stands in for the Acr.UserDialogs package (not served here): UserDialogs.Instance and the dialogs
// a phone would draw. Here they are state that the host prints and answers: the open dialogs
// (oldest first), the loading indicator and the last toast. Changed is raised on every change.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Acr.UserDialogs
{
    public class UserDialogs : IUserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new UserDialogs();

        private readonly object sync = new object();
        private readonly List<OpenDialog> openDialogs = new List<OpenDialog>();
        private readonly List<ProgressDialog> showing = new List<ProgressDialog>();
        private ProgressDialog sharedLoading;

        public event EventHandler Changed;

        /// <summary>
        /// The dialogs waiting for an answer, oldest first.
        /// </summary>
        public IReadOnlyList<OpenDialog> OpenDialogs
        {
            get { lock (sync) return openDialogs.ToList(); }
        }

        public bool IsLoading
        {
            get { lock (sync) return showing.Count > 0; }
        }

        /// <summary>
        /// The title of the newest loading indicator still shown.
        /// </summary>
        public string LoadingTitle
        {
            get { lock (sync) return showing.Count > 0 ? showing[showing.Count - 1].Title : null; }
        }

        /// <summary>
        /// The toast on screen, until the host has shown it and calls ClearToast.
        /// </summary>
        public string LastToast { get; private set; }

        public void Alert(string message, string title = null, string okText = null)
        {
            Alert(new AlertConfig { Message = message, Title = title, OkText = okText });
        }

        public void Alert(AlertConfig config)
        {
            Open(new OpenDialog(config.Title, config.Message, config.OkText ?? "Ok", null, ok => config.OnAction?.Invoke()));
        }

        public void Confirm(ConfirmConfig config)
        {
            Open(new OpenDialog(config.Title, config.Message, config.OkText ?? "Ok", config.CancelText ?? "Cancel",
                ok => config.OnAction?.Invoke(ok)));
        }

        public void Toast(string message)
        {
            LastToast = message;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void ClearToast()
        {
            LastToast = null;
        }

        public IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true)
        {
            var dialog = new ProgressDialog(this, title);
            if (show) dialog.Show();
            return dialog;
        }

        public void ShowLoading(string title = null)
        {
            lock (sync)
            {
                sharedLoading = sharedLoading ?? new ProgressDialog(this, title);
                sharedLoading.Title = title;
            }
            sharedLoading.Show();
        }

        public void HideLoading()
        {
            sharedLoading?.Hide();
        }

        /// <summary>
        /// Answers the oldest open dialog (the host's ok/cancel) and runs its action: true is OK,
        /// false is Cancel; an alert has only OK, so either closes it. False when none is open.
        /// </summary>
        public bool Answer(bool ok)
        {
            OpenDialog dialog;
            lock (sync)
            {
                if (openDialogs.Count == 0) return false;
                dialog = openDialogs[0];
                openDialogs.RemoveAt(0);
            }
            Changed?.Invoke(this, EventArgs.Empty);
            dialog.OnAnswer(ok);
            return true;
        }

        private void Open(OpenDialog dialog)
        {
            lock (sync) openDialogs.Add(dialog);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        private void SetShowing(ProgressDialog dialog, bool show)
        {
            lock (sync)
            {
                if (showing.Contains(dialog) == show) return;
                if (show) showing.Add(dialog);
                else showing.Remove(dialog);
            }
            Changed?.Invoke(this, EventArgs.Empty);
        }

        private class ProgressDialog : IProgressDialog
        {
            private readonly UserDialogs owner;

            public ProgressDialog(UserDialogs owner, string title)
            {
                this.owner = owner;
                Title = title;
            }

            public string Title { get; set; }

            public void Show() => owner.SetShowing(this, true);

            public void Hide() => owner.SetShowing(this, false);

            public void Dispose() => Hide();
        }
    }

    /// <summary>
    /// An alert (CancelText null) or a question waiting for the host's answer.
    /// </summary>
    public class OpenDialog
    {
        internal OpenDialog(string title, string message, string okText, string cancelText, Action<bool> onAnswer)
        {
            Title = title;
            Message = message;
            OkText = okText;
            CancelText = cancelText;
            OnAnswer = onAnswer;
        }

        public string Title { get; }

        public string Message { get; }

        public string OkText { get; }

        public string CancelText { get; }

        internal Action<bool> OnAnswer { get; }
    }
}
