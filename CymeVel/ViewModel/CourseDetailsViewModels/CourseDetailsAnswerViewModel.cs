/*
 * Shows the quiz question for the module in the shared static ModuleId and sends the user's chosen
 * answer. The constructor loads the question with the percentages hidden. After a valid submit, it
 * marks the module completed in CourseDetailsLearn and ModulePager. It then sends the answer and
 * the completion to the modules service. Finally it reloads the question with percentages visible
 * and hides the submit button.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Services.Interfaces;
using static CymeVel.Views.Elements.RadioGroupView;
using Xamarin.Forms;

namespace CymeVel.ViewModel.CourseDetailsViewModels
{
    public class CourseDetailsAnswerViewModel : CourseDetailsViewModel
    {
        private readonly IModulesService _modulesService;

        #region Fields

        private ObservableCollection<CheckboxWithTextElement> _answers;
        private BusinessLogic.Models.API.Modules.Output.Question _question;
        private bool _submitVisibility;


        private Command _submitAnswerCommand;

        #endregion

        #region Constructors

        public CourseDetailsAnswerViewModel(INavigationService navigationService,
            IModulesService modulesService,
            IUserDialogs userDialogs, 
            ITranslationService translationService)
            : base(navigationService, userDialogs, translationService)
        {
            _modulesService = modulesService;
            SubmitVisibility = true;
            // Not awaited, so the constructor returns before Question and Answers are filled;
            // until the user answers, no result percentages are shown.
            LoadData(false);
        }

        #endregion

        #region Properties

        [ExcludeFromCoverage]
        public ObservableCollection<CheckboxWithTextElement> Answers
        {
            get => _answers;
            set
            {
                _answers = value;
                OnPropertyChanged(nameof(Answers));
            }
        }

        [ExcludeFromCoverage]
        public BusinessLogic.Models.API.Modules.Output.Question Question
        {
            get => _question;
            set
            {
                _question = value;
                OnPropertyChanged(nameof(Question));
            }
        }

        [ExcludeFromCoverage]
        public bool SubmitVisibility
        {
            get => _submitVisibility;
            set
            {
                _submitVisibility = value;
                OnPropertyChanged(nameof(SubmitVisibility));
            }
        }

        #endregion

        #region Commands

        [ExcludeFromCoverage]
        public Command SubmitAnswerCommand => _submitAnswerCommand ?? (_submitAnswerCommand = new Command(SubmitAnswerCommandExecute));

        #endregion

        #region Methods

        private async Task LoadData(bool percentageVisibility)
        {
            await Task.Run(() =>
            {
                using var loading = UserDialogsService.Loading("Loading");
                // Question is read right after this call, so the loop needs it to have been
                // assigned here.
                ExecuteAPICall(() => { Question = _modulesService.GetQuestion(ModuleId); });
                
                var result = new List<CheckboxWithTextElement>();

                foreach (var answer in Question.Answers)
                {
                    result.Add(new CheckboxWithTextElement
                    {
                        Id = answer.Id,
                        Text = answer.Name,
                        Checked = false,
                        Percentage = Math.Round(answer.Percentage * 100, 0),
                        PercentageVisibility = percentageVisibility
                    });
                }

                // Assigning a new collection raises the change notification for Answers once,
                // rather than once per item.
                Answers = new ObservableCollection<CheckboxWithTextElement>(result);
            });
        }

        private async void SubmitAnswerCommandExecute(object obj)
        {
            await Task.Run(() =>
            {
                using var loading = UserDialogsService.Loading("Sending...");
                // If more than one box is checked, the last checked answer in list order wins; 0
                // means none was checked, so an answer whose Id is 0 is treated as unchecked.
                var answerId = 0;
                foreach (var answer in Answers)
                {
                    if (answer.Checked)
                    {
                        answerId = answer.Id;
                    }
                }

                if (answerId == 0)
                {
                    UserDialogsService.Alert("Check answer.");
                    return;
                }

                // The local completion flags are set before the API call is made, so they do not
                // depend on the call's result.
                ViewModelLocator.CourseDetailsLearn.IsCompleted.Value = true;
                ViewModelLocator.ModulePager.MarkCurrentAsCompleted();

                ExecuteAPICall(() =>
                {
                    _modulesService.AnswerQuestion(ModuleId, Question.Id, answerId);
                    _modulesService.MarkCompleted(ModuleId);
                });
                // Reloads the question so the percentages are shown next to each answer. It is not
                // awaited, so SubmitVisibility turns false before the reload finishes.
                LoadData(true);
                SubmitVisibility = false;
            });
        }
        #endregion
    }
}
