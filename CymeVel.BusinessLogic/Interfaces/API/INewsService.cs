/*
 * A single call that returns all news cards, with no paging or filter arguments.
 */
using System.Collections.Generic;
using CymeVel.BusinessLogic.Models.API.News.Output;
using CymeVel.BusinessLogic.Interfaces.API.Base;

namespace CymeVel.BusinessLogic.Interfaces.API
{
    public interface INewsService : IBaseAPIService
    {
        IList<NewsEntry> GetNews();
    }
}
