/*
 * Base type whose default short description is an empty string; subclasses can override the
 * virtual method to supply their own.
 */
namespace REX.API
{
    public class REXElementData
    {
        public virtual string GetShortDescription()
        {
            return "";
        }
    }
}
