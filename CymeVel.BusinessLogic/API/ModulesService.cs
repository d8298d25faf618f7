/*
 * Sends a user's progress in a module to the server: it fetches the module's question, posts an
 * answer, marks the module completed and rates it. Each call targets a path under
 * /mobile/modules/{moduleId}.
 */
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Modules.Output;
using CymeVel.NetworkingService.Interfaces;

namespace CymeVel.BusinessLogic.API
{
    public class ModulesService : BaseAPIService, IModulesService
    {
        private readonly INetworkClient networkClient;

        public ModulesService(INetworkClient networkClient)
        {
            this.networkClient = networkClient;
        }

        /// <summary>
        /// The question and answer ids travel in the query string and the POST has no body. Module
        /// 3, question 7 and answer 2 give
        /// "/mobile/modules/3/question/answer?questionId=7&amp;answerId=2".
        /// </summary>
        public void AnswerQuestion(int moduleId, int questionId, int answerId)
        {
            string uri = $"{BaseUrl}/mobile/modules/{moduleId}/question/answer?questionId={questionId}&answerId={answerId}";
            networkClient.Post(uri);
        }

        public Question GetQuestion(int moduleId)
        {
            string uri = $"{BaseUrl}/mobile/modules/{moduleId}/question";
            return networkClient.Get<Question>(uri);
        }

        public void MarkCompleted(int moduleId)
        {
            string uri = $"{BaseUrl}/mobile/modules/{moduleId}/markCompleted";
            networkClient.Post(uri);
        }

        /// <summary>
        /// Unlike the other posts here, the rating value itself is sent as the request body.
        /// </summary>
        public void Rate(int moduleId, int rate)
        {
            string uri = $"{BaseUrl}/mobile/modules/{moduleId}/rate";
            networkClient.Post(uri, rate);
        }
    }
}
