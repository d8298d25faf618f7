/*
 * Holds featured and other community events for binding and opens an event's details page when one
 * is tapped. Neither list is assigned in this class, so both stay null until something sets them.
 */
using Acr.UserDialogs;
using System.Collections.Generic;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Community.Output;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.ViewModel.CommunityViewModels.TabPages
{
    public class EventsTabViewModel : BaseViewModel
    {
        public EventsTabViewModel(INavigationService navigationService,
            IUserDialogs userDialogsService,
            ITranslationService translationService)
            : base(navigationService, userDialogsService, translationService)
        {
        }

        [ExcludeFromCoverage]
        public ObservableProperty<IList<CommunityEvent>> FeaturedEvents
        {
            get
            {
                return _featuredEvents;
            }
            set
            {
                _featuredEvents = value;
                OnPropertyChanged(nameof(FeaturedEvents));
            }
        }

        [ExcludeFromCoverage]
        public ObservableProperty<IList<CommunityEvent>> OtherEvents
        {
            get
            {
                return _otherEvents;
            }
            set
            {
                _otherEvents = value;
                OnPropertyChanged(nameof(OtherEvents));
            }
        }

        /// <summary>
        /// Ignores null taps, then navigates only when EventDebouncer.ShouldBounce returns true for
        /// the key "EventDetails". The whole event object is passed to the details page as its
        /// parameter.
        /// </summary>
        public void ExecuteItemTappedCommand(CommunityEvent e)
        {
            if (e is null) { return; }

            if (!EventDebouncer.ShouldBounce(eventName: "EventDetails")) { return; }
            NavigationService.NavigateTo(AppPages.CommunityEventDetailsPage, e);
        }

        [ExcludeFromCoverage]
        public Command ItemTappedCommand
            => _itemTappedCommand ?? (_itemTappedCommand = new Command<CommunityEvent>(ExecuteItemTappedCommand));

        private ObservableProperty<IList<CommunityEvent>> _featuredEvents;
        private ObservableProperty<IList<CommunityEvent>> _otherEvents;

        private Command<CommunityEvent> _itemTappedCommand;
    }
}
