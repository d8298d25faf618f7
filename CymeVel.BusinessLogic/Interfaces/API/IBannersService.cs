/*
 * A single call that returns the banner list, with no filter or paging arguments.
 */
using System.Collections.Generic;
using CymeVel.BusinessLogic.Models.API.Banners.Output;
using CymeVel.BusinessLogic.Interfaces.API.Base;

namespace CymeVel.BusinessLogic.Interfaces.API
{
    public interface IBannersService : IBaseAPIService
    {
        IList<Banner> GetBanners();
    }
}
