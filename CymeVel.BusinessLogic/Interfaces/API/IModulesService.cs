/*
 * Module actions keyed by module id: fetching its quiz question, answering by question and answer
 * ids, marking it completed, and rating it.
 */
using CymeVel.BusinessLogic.Models.API.Modules.Output;
using CymeVel.BusinessLogic.Interfaces.API.Base;

namespace CymeVel.BusinessLogic.Interfaces.API
{
    public interface IModulesService : IBaseAPIService
    {
        void AnswerQuestion(int moduleId, int questionId, int answerId);

        Question GetQuestion(int moduleId);

        void MarkCompleted(int moduleId);

        void Rate(int moduleId, int rate);
    }
}
