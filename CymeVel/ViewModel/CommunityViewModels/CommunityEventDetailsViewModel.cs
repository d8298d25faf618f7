/*
 * Holds one community event for the event details page. The page hands the event to
 * OnParameterArrived, which stores it and notifies bindings through the Event setter, and the
 * constructor sets a fixed title.
 */
using System.Collections.Generic;
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Community.Output;
using CymeVel.Common;
using CymeVel.Services.Interfaces;
using static CymeVel.Views.Community.ProfileCard;

namespace CymeVel.ViewModel.CommunityViewModels
{
    public class CommunityEventDetailsViewModel: CommunityViewModel
    {
        private CommunityEvent _event;

        /// <summary>
        /// Has no initialiser and is never assigned here, so it stays null until set from outside.
        /// </summary>
        public ObservableProperty<IList<ProfileItem>> MutualConnections { get; set; }

        [ExcludeFromCoverage]
        public CommunityEvent Event
        {
            get => _event;
            set
            {
                _event = value;
                OnPropertyChanged(nameof(Event));
            }
        }

        public CommunityEventDetailsViewModel(INavigationService navigationService, IUserDialogs userDialogsService, ITranslationService translationService) : base(navigationService, userDialogsService, translationService)
        {
            PageTitle = "Event details";
        }

        public void OnParameterArrived(CommunityEvent e)
        {
            Event = e;
        }
    }
}
