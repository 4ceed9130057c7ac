/*
 * Holds an empty class with only a parameterless constructor.
 */
namespace DordaVik.Business
{
    class IrisServices
    {
        public IrisServices()
        {
        }
    }
}
