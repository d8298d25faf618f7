namespace CymeVel.BusinessLogic.Models.Enums
{
    /// <summary>
    /// The recipient programs a community search can filter on; each maps to a flag of RecipientsOptions.
    /// </summary>
    public enum RecipientsEnum
    {
        AABP,
        AAEP,
        AAVMC,
        EXTERNSHIP
    }
}
