using REX;
using System;

namespace REX.Common
{
    internal class REXFileProperties
    {
        /// <summary>
        /// Product Version Aggregation Level
        /// </summary>
        public const string Major = "2021";
        /// <summary>
        /// Product Version Functionality Level
        /// </summary>
        public const string Minor = "0";
        /// <summary>
        /// Product Version Patch Level
        /// </summary>
        public const string Patch = "0";
        /// <summary>
        /// Product Version Compilation Number
        /// </summary>
        public const string Compilation = "4634";
        /// <summary>
        /// Composite of Major, Minor, Patch, and Compilation
        /// </summary>
        public const string Version = Major + "." + Minor + "." + Patch + "." + Compilation;

        /// <summary>
        /// Assembly Company
        /// </summary>
        public const string Company = "Example Corp.";
        /// <summary>
        /// Assembly Copyright
        /// </summary>
        public const string Copyright = "© 2020 Example Corp. All rights reserved.";
        /// <summary>
        /// Assembly Trademark
        /// </summary>
        public const string Trademark = "Example Corp.";
    }
}
