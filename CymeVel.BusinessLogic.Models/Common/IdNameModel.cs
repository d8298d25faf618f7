/*
 * Holds an integer Id paired with a Name; the constructor stores both as given, and either can be
 * reassigned later.
 */
namespace CymeVel.BusinessLogic.Models.Common
{
    public class IdNameModel
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public IdNameModel(int id, string name)
        {
            Id = id;
            Name = name;
        }
    }
}
