using System.Threading.Tasks;
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Community.Input;
using CymeVel.BusinessLogic.Models.API.Community.Output;
using CymeVel.BusinessLogic.Models.API.Profile.Output;
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.BusinessLogic.Models.Enums;
using CymeVel.Common;
using CymeVel.Services.Interfaces;
using CymeVel.ViewModel.CommunityViewModels.TabPages;
using Xamarin.Forms;

namespace CymeVel.ViewModel.CommunityViewModels
{
    /// <summary>
    /// Another member's profile, opened with the member's id. It lists the member's connections
    /// (mutual ones first) and carries the connection and invitation actions for that member.
    /// </summary>
    public class CommunityUserProfileViewModel : BaseUserTabViewModel
    {
        private readonly IProfileService _profileService;
        private Profile _profile;
        private bool _isConnected;
        private bool _isInvitationInitiator;
        private InvitationStatus _invitationStatus;
        private Command _mutualConnectionsCommand;
        private Command _allConnectionsCommand;
        private Command _connectionActionCommand;

        public CommunityUserProfileViewModel(INavigationService navigationService,
            ICommunityService communityService, IProfileService profileService,
            IUserDialogs userDialogsService, ITranslationService translationService)
            : base(UserListType.UserConnections, navigationService, communityService, userDialogsService, translationService)
        {
            PageTitle = "Community";
            _profileService = profileService;
        }

        [ExcludeFromCoverage]
        public Profile Profile
        {
            get => _profile;
            set
            {
                _profile = value;
                OnPropertyChanged(nameof(Profile));
            }
        }

        /// <summary>
        /// Connected with the member: Disconnect applies.
        /// </summary>
        [ExcludeFromCoverage]
        public bool IsConnected => _isConnected;

        /// <summary>
        /// Not connected and no invitation pending either way: Connect applies.
        /// </summary>
        public bool CanConnect => !_isConnected && _invitationStatus != InvitationStatus.Pending;

        /// <summary>
        /// The user's invitation to the member is pending: Remove invitation applies.
        /// </summary>
        public bool InvitationSent => !_isConnected && _invitationStatus == InvitationStatus.Pending && _isInvitationInitiator;

        /// <summary>
        /// The member's invitation to the user is pending: Accept and Reject apply.
        /// </summary>
        public bool InvitationReceived => !_isConnected && _invitationStatus == InvitationStatus.Pending && !_isInvitationInitiator;

        /// <summary>
        /// Takes the connection and invitation state with the member, from the loaded profile or from
        /// an action's reply, and shows the actions that apply to it.
        /// </summary>
        private void SetConnectionState(bool isConnected, InvitationStatus invitationStatus, bool isInvitationInitiator)
        {
            _isConnected = isConnected;
            _invitationStatus = invitationStatus;
            _isInvitationInitiator = isInvitationInitiator;
            OnPropertyChanged(nameof(IsConnected));
            OnPropertyChanged(nameof(CanConnect));
            OnPropertyChanged(nameof(InvitationSent));
            OnPropertyChanged(nameof(InvitationReceived));
        }

        /// <summary>
        /// Sets the member whose profile and connections are shown, then loads both.
        /// </summary>
        public void OnParameterArrived(int userId)
        {
            this.userId = userId;
            LoadProfile();
            SearchUsers();
        }

        private async void LoadProfile()
        {
            await Task.Run(() =>
            {
                using (UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() =>
                    {
                        Profile = _profileService.GetProfile(userId);
                        SetConnectionState(Profile.AdditionalInfo.IsConnected, Profile.AdditionalInfo.InvitationStatus, Profile.AdditionalInfo.IsInvitationInitiator);
                    });
                }
            });
        }

        private void ExecuteMutualConnectionsCommand()
        {
            if (selectedUserConnectionsType != UserConnectionsType.MUTUAL)
            {
                selectedUserConnectionsType = UserConnectionsType.MUTUAL;
                SearchUsers(true);
            }
        }

        private void ExecuteAllConnectionsCommand()
        {
            if (selectedUserConnectionsType != UserConnectionsType.CYMEVEL)
            {
                selectedUserConnectionsType = UserConnectionsType.CYMEVEL;
                SearchUsers(true);
            }
        }

        /// <summary>
        /// The parameter names the action: Connect, Disconnect, Accept, Reject or Remove (an
        /// invitation the user sent). The member's state is taken from the reply.
        /// </summary>
        private async void ExecuteConnectionActionCommand(object o)
        {
            var action = (string)o;
            if (!EventDebouncer.ShouldBounce(action))
                return;

            await Task.Run(() =>
            {
                using (UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() =>
                    {
                        SuccessFailResponse<ApiUpdatedUserResponse> response;
                        switch (action)
                        {
                            case "Connect":
                                response = _communityService.Connect(new ApiSendInvitationToUserRequest { UserId = userId });
                                break;
                            case "Disconnect":
                                response = _communityService.Disconnect(userId);
                                break;
                            case "Accept":
                                response = _communityService.AcceptInvitationFromUser(userId);
                                break;
                            case "Reject":
                                response = _communityService.RejectInvitationFromUser(userId);
                                break;
                            case "Remove":
                                response = _communityService.RemoveInvitationFromUser(userId);
                                break;
                            default:
                                return;
                        }

                        if (!response.IsSuccess)
                        {
                            UserDialogsService.Alert(response.Message);
                            return;
                        }

                        // A pending invitation after an action is the one the user has just sent.
                        SetConnectionState(response.Data.IsConnected, response.Data.InvitationStatus, action == "Connect");
                    });
                }
            });
        }

        [ExcludeFromCoverage]
        public Command MutualConnectionsCommand => _mutualConnectionsCommand ?? (_mutualConnectionsCommand = new Command(ExecuteMutualConnectionsCommand));

        [ExcludeFromCoverage]
        public Command AllConnectionsCommand => _allConnectionsCommand ?? (_allConnectionsCommand = new Command(ExecuteAllConnectionsCommand));

        [ExcludeFromCoverage]
        public Command ConnectionActionCommand => _connectionActionCommand ?? (_connectionActionCommand = new Command(ExecuteConnectionActionCommand));
    }
}
