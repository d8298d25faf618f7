/*
 * Lets the user send a message on a chosen topic and then returns to the previous page. The
 * constructor starts LoadPickers in the background; it fetches the topics from the dictionary
 * service, keeps the full list in the topics field and publishes only their names to
 * TopicsSelectList for the picker. On submit, both fields are validated and the picked name is
 * mapped back to a Topic to get its Id. The message, that Id and the device information then go to
 * the message service under a loading dialog. A toast and GoBack follow only after a send
 * completes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Dictionary.Output;
using CymeVel.Common;
using CymeVel.Common.Validators;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.ViewModel.ContactUsViewModels
{
    public class ContactUsViewModel : BaseViewModel
    {
        private readonly IDeviceInfoService deviceInfoService;
        private readonly IDictionaryService dictionaryService;
        private readonly IMessageService messageService;

        #region Fields

        /// <summary>
        /// Created on first read of SubmitCommand and reused after that.
        /// </summary>
        private Command _submitCommand;
        /// <summary>
        /// Holds the full Topic objects, because the picker only holds names and submit needs the
        /// matching Id.
        /// </summary>
        private IList<Topic> topics;

        #endregion

        #region Constructors

        public ContactUsViewModel(
            IDeviceInfoService deviceInfoService,
            IMessageService messageService,
            IDictionaryService dictionaryService,
            INavigationService navigationService,
            IUserDialogs userDialogs, 
            ITranslationService translationService)
            : base(navigationService, userDialogs, translationService)
        {
            PageTitle = "Contact Us";
            this.dictionaryService = dictionaryService;
            this.messageService = messageService;
            this.deviceInfoService = deviceInfoService;
            TopicsSelectList = new ObservableProperty<ObservableCollection<string>>();

            // Both SelectedTopic and Message use NotEmptyValidator, so a topic must be picked and
            // the message must have content before submit goes on.
            SelectedTopic = new ObservableProperty<string>(x => new NotEmptyValidator().Validate(x));

            Message = new ObservableProperty<string>(x => new NotEmptyValidator().Validate(x));

            // LoadPickers is async void and is not awaited, so the constructor returns before the
            // topics arrive.
            LoadPickers();
        }
        #endregion

        #region Properties

        public ObservableProperty<string> Message { get; set; }

        public ObservableProperty<string> SelectedTopic { get; set; }
        #endregion

        #region Commands

        [ExcludeFromCoverage]
        public Command SubmitCommand => _submitCommand ?? (_submitCommand = new Command(ExecuteSubmitCommand));

        #endregion

        #region Pickers

        public ObservableProperty<ObservableCollection<string>> TopicsSelectList { get; set; }

        #endregion

        #region Methods

        private async void ExecuteSubmitCommand()
        {
            // The submit stops whenever EventDebouncer.ShouldBounce returns false for the
            // "SubmitCommand" key.
            if(!EventDebouncer.ShouldBounce("SubmitCommand"))
            {
                return;
            }

           // Both properties are validated before either IsValid is checked, so an invalid Message
           // does not stop SelectedTopic from being validated too.
           Message.Validate();
           SelectedTopic.Validate();

            if (!Message.IsValid)
            {
                return;
            }

            if (!SelectedTopic.IsValid)
            {
                return;
            }

            // Topics are matched by display name, and the first match wins when two topics share a
            // name.
            var topic = topics.FirstOrDefault(x => x.Name == SelectedTopic.Value);

            // If no loaded topic has the selected name, the submit ends with no message and no
            // dialog.
            if (topic == null)
            {
                return;
            }

            // The toast and the navigation back run only when the message was sent; a failure
            // shows ExecuteAPICall's alert instead.
            bool sent = false;
            await Task.Run(() =>
            {
                using var loading = UserDialogsService.Loading("Loading");
                // sent is set only after SendMessage returns, because it is the last statement in
                // the action.
                ExecuteAPICall(() => { messageService.SendMessage(Message.Value, topic.Id, deviceInfoService.GetInformation()); sent = true; });
            });

            if (!sent)
            {
                return;
            }

            UserDialogsService.Toast("Message sent");

            NavigationService.GoBack();
        }

        private async void LoadPickers()
        {
            await Task.Run(() =>
            {
                using var loading = UserDialogsService.Loading("Loading");
                ExecuteAPICall(() =>
                {
                    topics = dictionaryService.GetTopics();
                });

                RecreateTopicsSelectList(topics);
            });
            
        }

        private void RecreateTopicsSelectList(IList<Topic> topics)
        {
            // Names keep the order the dictionary service returned them in.
            var topicsNamesList = topics.Select(topic => topic.Name).ToList();
            TopicsSelectList.Value = new ObservableCollection<string>(topicsNamesList);
        }

        #endregion
    }
}
