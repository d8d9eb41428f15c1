namespace REX.Common
{
	internal class REXFileProperties
	{
		public const string Major = "2021";
		public const string Minor = "0";
		public const string Patch = "1";
		public const string Compilation = "4642";
		/// <summary>
		/// Spells out Major, Minor, Patch and Compilation joined by dots, so update it whenever one
		/// of them changes.
		/// </summary>
		public const string Version = "2021.0.1.4642";
		public const string Company = "Example Software, Inc.";
		public const string Copyright = "© 2020 Example Software, Inc. All rights reserved.";
		public const string Trademark = "Example Software, Inc.";
	}
}
