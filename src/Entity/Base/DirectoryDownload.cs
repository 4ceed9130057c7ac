/*
 * Declares an empty class with no members and no base type.
 */
namespace DordaVik.Entity.Base
{
    internal class DirectoryDownload
    {
    }
}
