/*
 * Holds shared enums, here ProcessArchitecture: x86, x64 or Other.
 */
namespace REX.Common
{
    public static class REXEnums
    {
        public enum ProcessArchitecture
        {
            x86, 
            x64, 
            Other
        }
    }
}
