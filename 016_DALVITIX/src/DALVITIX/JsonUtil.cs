/*
 * Reads integer and double values stored as strings under a key of a JSON token. A missing, empty
 * or unparseable value gives 0 instead of an exception.
 */
using System;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace DALVITIX
{
    class JsonUtil
    {
        internal static int ParseInt(JToken token, string key, IFormatProvider provider = null)
        {
            int val = 0;

            // A missing key gives a null string here, which the check below turns into 0.
            string str = token.Value<string>(key);

            int number;
            // TryParse uses the given provider, or the current culture when none is passed, so a
            // string is accepted only if it parses under that format. The value itself then comes from Parse with the given provider, when
            // one is passed. For example, "12" gives 12 and "abc" gives 0.
            if (!String.IsNullOrEmpty(str) && Int32.TryParse(str, NumberStyles.Integer, provider, out number))
            {
                if(null == provider)
                {
                    val = Int32.Parse(str);
                }
                else
                {
                    val = Int32.Parse(str, provider);
                }
            }

            return val;
        }

        internal static double ParseDouble(JToken token, string key, IFormatProvider provider = null)
        {
            double val = 0.0;

            string str = token.Value<string>(key);

            double number;
            // Follows the same rule as ParseInt. For example, "1.5" gives 1.5 under a culture that
            // uses '.' as the decimal separator, and "" gives 0.0.
            if (!String.IsNullOrEmpty(str) && Double.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands, provider, out number))
            {
                if (null == provider)
                {
                    val = Double.Parse(str);
                }
                else
                {
                    val = Double.Parse(str, provider);
                }
            }

            return val;
        }
    }
}
