/*
 * Holds the switches for normalizing section names during automatic mapping, and saves or loads
 * them as XML in a per-name .aconfig file. Each switch pairs with a Convert method that rewrites a
 * string in place: keeping only an AxBxT or AxB dimension token, removing spaces or hyphens, or
 * converting to upper case. Serialize writes every public property. Deserialize reads the file
 * into a fresh instance and copies back only the four active switches. filename must be set before
 * either file call.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace DALVITIX
{
    public class AutoMappingConfig
    {
        private static string pattern1 = @"[0-9]{1,}[x|X][0-9]{1,}[x|X][0-9 /]{1,}";
        private static string pattern2 = @"[0-9]{1,}[x|X][0-9]{1,}";
        private static Regex rx1 = new Regex(pattern1, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static Regex rx2 = new Regex(pattern2, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        public bool bCompareSDB { get; set; }
        public string basecode { get; set; }

        #region conversion configure
        public bool numbersOnly { set; get; }
        /// <summary>
        /// For example, "RH-300x150x6/9" becomes "300x150x6/9", and "BOX 200x200" becomes
        /// "200x200". "100x50 200x60" has no AxBxT match and two AxB matches, so it stays
        /// unchanged.
        /// </summary>
        internal void ConvertNumbersOnly(ref string str)
        {
            // 우선 regex1을 통해 AxBxT형식이 일치하는가?
            MatchCollection mc1 = rx1.Matches(str);
            // A rule applies only when it matches exactly once. Zero or several matches pass the
            // string on to the next check. The third part of pattern1 also accepts spaces, so
            // trailing spaces after T are kept.
            if(mc1.Count == 1)
            {
                string s = mc1[0].Groups[0].ToString();
                str = s;

                return;
            }

            // 그 다음 regex2를 통해 AxB 형식이 일치하는가?
            MatchCollection mc2 = rx2.Matches(str);
            if(mc2.Count == 1)
            {
                string s = mc2[0].Groups[0].ToString();
                str = s;
            }
        }
        public bool ignoreSpace { set; get; }
        internal void ConvertIgnoreSpace(ref string str)
        {
            str = str.Replace(" ", String.Empty);
        }
        public bool ignoreCapital { set; get; }
        internal void ConvertIgnoreCapital(ref string str)
        {
            // ToUpper uses the current culture's casing rules.
            str = str.ToUpper();
        }
        public bool ignoreHyphen { set; get; }
        internal void ConvertIgnoreHyphen(ref string str)
        {
            str = str.Replace("-", String.Empty);
        }
        public bool ignoreZeroBeforePointBeforeX { get; set; }
        internal void ConvertIgnoreZeroBeforePointBeforeX(ref string str)
        {
            // 쓰지 않는다. 필요하다면 final Delegate로써만 사용자 삽입 부분을 만든다.
        }
        public bool ignoreZeroAfterPointBefore0 { get; set; }
        internal void ConvertIgnoreZeroAfterPointBefore0(ref string str)
        {
            // 쓰지 않는다. 필요하다면 final Delegate로써만 사용자 삽입 부분을 만든다.
        }
        public bool useRegularExpression { set; get; }
        public string regexpr { set; get; }
        internal void ConvertUsingRegularExpression(ref string str)
        {
            // final Delegate로 사용자 삽입 부분을 만든다.
        }
        #endregion conversion configure

        #region file
        /// <summary>
        /// Being internal, this property is not written by XmlSerializer; it only forms the file
        /// name.
        /// </summary>
        internal string filename
        {
            set;
            get;
        }

        internal AutoMappingConfig()
        {
        }

        /// <summary>
        /// Sets bCompareSDB to true and basecode to "All"; every conversion switch starts false.
        /// </summary>
        internal AutoMappingConfig(string filename)
        {
            this.filename = filename;

            bCompareSDB = true;
            basecode = "All";
        }

        internal void Serialize()
        {
            // For example, a filename of "beam" gives Location + \nGenDB\Mapping\beam.aconfig.
            string filepath = NorbeviaCommonAppDataPath.Location + @"\nGenDB\Mapping\" + filename + ".aconfig";

			FileStream fs = null;
			try
			{
				XmlSerializer s = new XmlSerializer(typeof(AutoMappingConfig));
                // FileMode.Create replaces an existing file. Errors other than the two caught
                // below, such as a missing folder, reach the caller, and finally still closes the
                // stream.
                fs = new FileStream(filepath, FileMode.Create, FileAccess.Write);
				s.Serialize(fs, this);
			}
			catch (System.Security.SecurityException)
			{
				MessageBox.Show(String.Format("Access to the file '{0}' is denied. Please run Revit with administrator privilege.", filepath));
			}
			catch (System.UnauthorizedAccessException)
			{
				MessageBox.Show(String.Format("Access to the file '{0}' is denied.", filepath));
			}
			finally
			{
				if(fs != null)
				{
					fs.Close();
				}
			}
        }

        /// <summary>
        /// Returns false for any failure other than the two access errors, such as a missing or
        /// malformed file. After an access error it shows a message and returns true with the
        /// settings unchanged.
        /// </summary>
        internal bool Deserialize()
        {
            string filepath = NorbeviaCommonAppDataPath.Location + @"\nGenDB\Mapping\" + filename + ".aconfig";

			FileStream fs = null;
            AutoMappingConfig aconfig = new AutoMappingConfig(filename);
			try
			{
				XmlSerializer xs = new XmlSerializer(typeof(AutoMappingConfig));
				fs = new FileStream(filepath, FileMode.Open);
				// Only these four switches are copied. bCompareSDB, basecode, the regex settings
				// and the zero switches keep their current values.
				aconfig = (AutoMappingConfig)xs.Deserialize(fs);

                // 기본 conversion 설정
                numbersOnly = aconfig.numbersOnly;
                ignoreSpace = aconfig.ignoreSpace;
                ignoreCapital = aconfig.ignoreCapital;
                ignoreHyphen = aconfig.ignoreHyphen;
				
			}
			catch (System.Security.SecurityException)
			{
				MessageBox.Show(String.Format("Access to the file '{0}' is denied. Please run Revit with administrator privilege.", filepath));
			}
			catch (System.UnauthorizedAccessException)
			{
				MessageBox.Show(String.Format("Access to the file '{0}' is denied.", filepath));
			}
			catch(Exception)
			{
				if(fs != null)
				{
					fs.Close();
				}

				return false;
			}

			// Closes the stream after a successful read and after an access error.
			if (fs != null)
			{
				fs.Close();
			}

			return true;
        }
        #endregion file

    }
}
