/*
 * Holds the product version parts and the full version text as constants; Version repeats Major,
 * Minor, Patch and Compilation joined by dots, so they must be changed together.
 */
using System;

namespace REX.Common
{
    class REXFileProperties
    {
        public const string Major = "2021";
        public const string Minor = "0";
        public const string Patch = "1";
        public const string Compilation = "4642";
        public const string Version = "2021.0.1.4642";
        public const string Company = "Example Corp.";
        public const string Copyright = "© 2020 Example Corp. All rights reserved.";
        public const string Trademark = "Example Corp.";
    }
}
