/*
 * Declares an assertion type whose constructor ignores its message and does nothing.
 */
namespace REX.Common
{
    public class REXAssert
    {
        /// <param name="Message"></param>
        public REXAssert(string Message)
        {
        }
    }

}
