/*
 * Data access exception for a lookup that finds no match; because it derives from DalException,
 * handlers catching DalException also receive it.
 */
namespace Solbetia.Foundation.Catalog.Services.Common
{
    public class ItemNotFoundException : DalException
    {
        public ItemNotFoundException()
        {
        }

        public ItemNotFoundException(string message) : base(message)
        {
        }

        public ItemNotFoundException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }
}
