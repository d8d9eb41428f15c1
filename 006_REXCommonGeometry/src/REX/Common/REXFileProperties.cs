using System;
using System.Security;
using System.Security.Permissions;

namespace REX.Common
{
    class REXFileProperties
    {
        public const string Major = "2021";
        public const string Minor = "0";
        public const string Patch = "1";
        public const string Compilation = "4642";
        /// <summary>
        /// Joined at compile time, giving the four parts separated by dots.
        /// </summary>
        public const string Version = Major + "." + Minor + "." + Patch + "." + Compilation;
        public const string Company = "Autodesk, Inc.";
        public const string Copyright = "© 2020 Autodesk, Inc. All rights reserved.";
        public const string Trademark = "Autodesk, Inc.";
    }
}
