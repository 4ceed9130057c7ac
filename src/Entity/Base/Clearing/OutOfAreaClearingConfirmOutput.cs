/*
 * Empty response type that only inherits EntityBase's JSON and grid helpers.
 */
namespace DordaVik.Entity.Base.Clearing
{
    internal class OutOfAreaClearingConfirmOutput : EntityBase
    {
    }
}
