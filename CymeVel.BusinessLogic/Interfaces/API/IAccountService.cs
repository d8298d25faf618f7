/*
 * Session calls: Login returns an AuthorizationSuccessResult, RefreshToken takes a token and
 * returns a RefreshTokenResponse, and Logout and ResetPassword return nothing.
 */
using CymeVel.BusinessLogic.Models.API;
using static CymeVel.NetworkingService.NetworkClient;
using CymeVel.BusinessLogic.Interfaces.API.Base;

namespace CymeVel.BusinessLogic.Interfaces.API
{
    public interface IAccountService : IBaseAPIService
    {
        RefreshTokenResponse RefreshToken(string token);

        AuthorizationSuccessResult Login(string login, string password);

        void Logout();

        void ResetPassword(string mail);
    }
}
