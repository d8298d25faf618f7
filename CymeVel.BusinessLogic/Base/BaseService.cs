/*
 * Abstract base for services; its protected constructor does nothing.
 */
using CymeVel.BusinessLogic.Interfaces.Base;

namespace CymeVel.BusinessLogic.Base
{
    public abstract class BaseService : IBaseService
    {
        protected BaseService()
        {
          
        }
    }
}
