/*
 * Backs the invitations tab, a BaseUserTabViewModel using the Invitations list type, with a toggle
 * between sent and received invitations. The inherited selectedInvitationsType records which of
 * the two is shown. The two button commands change it, recolor the buttons from the application's
 * resource dictionary and reload the users under a loading dialog. InitIfNeeded runs the first
 * load once, without a dialog, so the tab can call it each time it appears.
 */
using Acr.UserDialogs;
using GalaSoft.MvvmLight.Command;
using CymeVel.BusinessLogic;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Community.Input;
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.ViewModel.CommunityViewModels.TabPages
{
    public class InvitationsTabViewModel : BaseUserTabViewModel
    {
        private Color _sentButtonColor;
        private Color _receivedButtonColor;

        /// <summary>
        /// Guards InitIfNeeded so the first load happens only once per instance.
        /// </summary>
        private bool isAfterInit = false;

        private Command _sentButtonCommand;
        private Command _receivedButtonCommand;

        public InvitationsTabViewModel(INavigationService navigationService, 
            ICommunityService communityService, IUserDialogs userDialogsService, 
            ITranslationService translationService) : base(UserListType.Invitations, 
                navigationService, communityService, userDialogsService, translationService)
        {
            // Colors are set at construction so the buttons show the current selection before any
            // load.
            UpdateButtonsState();
        }

        [ExcludeFromCoverage]
        public Color SentButtonColor
        {
            get { return _sentButtonColor; }
            set
            {
                _sentButtonColor = value;
                OnPropertyChanged("SentButtonColor");
            }
        }

        [ExcludeFromCoverage]
        public Color ReceivedButtonColor
        {
            get { return _receivedButtonColor; }
            set
            {
                _receivedButtonColor = value;
                OnPropertyChanged("ReceivedButtonColor");
            }
        }

        public void InitIfNeeded()
        {
            if(!isAfterInit)
            {
                isAfterInit = true;
                UpdateButtonsState();
                SearchUsers(false);
            }
        }

        /// <summary>
        /// The selected button gets the OrangeCustom resource and the other gets GreyCustom. A type
        /// other than SENT or RECEIVED leaves both colors unchanged. Both keys must exist in the
        /// application resources, or the lookup fails.
        /// </summary>
        private void UpdateButtonsState()
        {
            switch (selectedInvitationsType)
            {
                case InvitationsType.SENT:
                    SentButtonColor = (Color)Xamarin.Forms.Application.Current.Resources["OrangeCustom"];
                    ReceivedButtonColor = (Color)Xamarin.Forms.Application.Current.Resources["GreyCustom"];
                    break;
                case InvitationsType.RECEIVED:
                    SentButtonColor = (Color)Xamarin.Forms.Application.Current.Resources["GreyCustom"];
                    ReceivedButtonColor = (Color)Xamarin.Forms.Application.Current.Resources["OrangeCustom"];
                    break;
            }
        }

        /// <summary>
        /// Tapping the button that is already selected does nothing, so it triggers no extra
        /// reload.
        /// </summary>
        private void ExecuteSentButtonCommand()
        {
            if(selectedInvitationsType != InvitationsType.SENT)
            {
                selectedInvitationsType = InvitationsType.SENT;
                UpdateButtonsState();
                SearchUsers(true);
            }
        }

        /// <summary>
        /// Works like the sent button, selecting RECEIVED and reloading only on an actual change.
        /// </summary>
        private void ExecuteReceivedButtonCommand()
        {
            if (selectedInvitationsType != InvitationsType.RECEIVED)
            {
                selectedInvitationsType = InvitationsType.RECEIVED;
                UpdateButtonsState();
                SearchUsers(true);
            }
        }

        #region Commands

        [ExcludeFromCoverage]
        public Command SentButtonCommand
        {
            get
            {
                // Both commands are created on first access and cached.
                return _sentButtonCommand ?? (_sentButtonCommand = new Command(ExecuteSentButtonCommand));
            }
        }

        [ExcludeFromCoverage]
        public Command ReceivedButtonCommand
        {
            get
            {
                return _receivedButtonCommand ?? (_receivedButtonCommand = new Command(ExecuteReceivedButtonCommand));
            }
        }

        #endregion
    }
}
