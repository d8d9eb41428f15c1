namespace REX.Common
{
	internal class REXFileProperties
	{
		// Version information for an assembly consists of four values:
		//	Major Version, Minor Version, Build Number, and Revision
		//
		public const string Major = "2021";
		public const string Minor = "0";
		public const string Patch = "1";
		public const string Compilation = "4642";
		public const string Version = Major + "." + Minor + "." + Patch + "." + Compilation;

		// Company Name
		public const string Company = "Autodesk, Inc.";

		// Copyright Notice
		public const string Copyright = "© 2020 Autodesk, Inc. All rights reserved.";

		// Trademark Notice
		public const string Trademark = "Autodesk, Inc.";
	}
}
