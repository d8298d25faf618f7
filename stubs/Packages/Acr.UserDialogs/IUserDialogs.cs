// Stands in for the Acr.UserDialogs package (not served here): the dialog service interface and
// the configurations the app passes to it. The implementation is UserDialogs.cs.
using System;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        void Alert(string message, string title = null, string okText = null);

        void Alert(AlertConfig config);

        void Confirm(ConfirmConfig config);

        void Toast(string message);

        /// <summary>
        /// Shows a loading indicator until the returned dialog is disposed.
        /// </summary>
        IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true);

        void ShowLoading(string title = null);

        void HideLoading();
    }

    public interface IProgressDialog : IDisposable
    {
    }

    public class AlertConfig
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public string OkText { get; set; }

        /// <summary>
        /// Runs when the alert is closed.
        /// </summary>
        public Action OnAction { get; set; }
    }

    public class ConfirmConfig
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public string OkText { get; set; }

        public string CancelText { get; set; }

        /// <summary>
        /// Runs when the question is answered: true for OK, false for Cancel.
        /// </summary>
        public Action<bool> OnAction { get; set; }
    }
}
