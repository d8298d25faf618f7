using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Services.Interfaces;

namespace CymeVel.ViewModel.CommunityViewModels
{
    /// <summary>
    /// Base of the community page models. SearchData is what a community search hands to the
    /// search results page.
    /// </summary>
    public class CommunityViewModel : BaseViewModel
    {
        protected IChatService _chatService;

        public CommunityViewModel(INavigationService navigationService, IUserDialogs userDialogsService, ITranslationService translationService)
            : base(navigationService, userDialogsService, translationService)
        {
        }

        public class SearchData
        {
            /// <summary>
            /// True searches only among the user's connected members.
            /// </summary>
            public bool Connected { get; set; }

            public string SearchText { get; set; }
        }
    }
}
