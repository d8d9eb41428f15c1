using System;
using System.Reflection;
using Autodesk.Common;

namespace REX.Common
{
    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Information about build version to be used in Assembly properties. 
    /// Update this when you change an assembly version
    /// </summary>
    internal class REXFileProperties
    {
        public const string Major = "2021";
        public const string Minor = "0";
        public const string Patch = "1";
        public const string Compilation = "4642";
        public const string Version = "2021.0.1.4642";
        public const string Company = "Autodesk, Inc.";
        public const string Copyright = "© 2020 Autodesk, Inc. All rights reserved.";
        public const string Trademark = "Autodesk, Inc.";
    }
}
