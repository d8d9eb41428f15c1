/*
 * Holds steel cross-section records and gathers them into a numbered list without duplicates,
 * which is then written out as a JSON array. Section carries a shape code and either a catalog
 * code and name or up to ten dimensions, plus placement and check options, and its CompareTo
 * decides which records count as the same section. MgtCmdSection keys a SortedList by Section, so
 * adding an equal record fails with -1 while a new one gets the next 1-based number. Lookups turn
 * a record, or a name with dimensions, back into that number, and writeCmd emits the entries in
 * number order under the command name.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using DALVITIX;
using DB = DALVITIX.DB;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Gen
{
	/// <summary>
	/// One cross-section record, ordered and compared through CompareTo, so it can serve directly
	/// as a SortedList key in MgtCmdSection.
	/// </summary>
	internal class Section : IComparable
	{
		/// <summary>
		/// Count of shape codes; GetSectionIndex loops up to it, so it must match the length of
		/// Shapes, Params and Images.
		/// </summary>
		internal static readonly int Num = 9;

		/// <summary>
		/// Shape codes, index-aligned with Params and Images; for example "2L" sits at index 6, so
		/// its parameter names are Params[6] and its picture is Images[6].
		/// </summary>
		internal static readonly string[] Shapes =
		{"L", "C", "H", "T", "B", "P", "2L", "SB", "SR"};

		/// <summary>
		/// Parameter names for each shape, in the same order as Shapes, and every list ends with
		/// "Ignore"; for example "P" (index 5) has D, tw and Ignore.
		/// </summary>
		internal static readonly string[][] Params =
		{
			new string[] {"H", "B", "tw", "tf", "Ignore"},
            new string[] {"H", "B1", "tw", "tf1", "B2", "tf2", "Ignore"},
            new string[] {"H", "B1", "tw", "tf1", "B2", "tf2", "r1", "r2", "Ignore"},
			new string[] {"H", "B", "tw", "tf", "Ignore"},
			new string[] {"H", "B", "tw", "tf1", "C", "tf2", "Ignore"},
			new string[] {"D", "tw", "Ignore"},
			new string[] {"H", "B", "tw", "tf", "C", "Ignore"},
			new string[] {"H", "B", "Ignore"},
			new string[] {"D", "Ignore"}
		};

		/// <summary>
		/// Pictures are built from resources once, when the class is first used, and are shared by
		/// all callers.
		/// </summary>
		internal static readonly System.Drawing.Image[] Images =
		{
			new System.Drawing.Bitmap(ResourcesSection.Sec01),		// "L"
			new System.Drawing.Bitmap(ResourcesSection.Sec02),		// "C"
			new System.Drawing.Bitmap(ResourcesSection.Sec03),		// "H"
			new System.Drawing.Bitmap(ResourcesSection.Sec04),		// "T"
			new System.Drawing.Bitmap(ResourcesSection.Sec05),		// "B"
			new System.Drawing.Bitmap(ResourcesSection.Sec06),		// "P"
			new System.Drawing.Bitmap(ResourcesSection.Sec07),     // "2L"
			new System.Drawing.Bitmap(ResourcesSection.Sec08),		// "SB"
			new System.Drawing.Bitmap(ResourcesSection.Sec09)		// "SR"
		};

		/// <summary>
		/// Linear, case-sensitive exact match against Shapes; an unknown or null code returns -1,
		/// so callers must check the result before using it to index Params or Images.
		/// </summary>
		internal static int GetSectionIndex(string s)
		{//形鋼形状の番号を返す
			for (int i = 0; i < Section.Num; ++i)
			{
				if (s == Section.Shapes[i])
					return i;
			}
			return -1;
		}

		#region 定数

		/// <summary>
		/// Tolerance for the D1..D10 comparisons in CompareTo; for example 100.0 and
		/// 100.00000000001 differ by 1E-11, so they count as equal and comparison moves on to the
		/// next dimension.
		/// </summary>
		private const double PRECISION = 1E-10;

		#endregion	// 定数

		#region メンバフィールド

		public int iSEC;			//<断面番号>
		public SectionType type;	//<断面形状タイプ>

		public string sName;		//<断面符号>
		public string offset;		//<オフセット>

		public int iCent;			//<重心位置>
		public int iRef;			//<基準線位置>
		public int iHorz;			//<ハンチ長さ（水平）指定>
		public double hUser;		//<ユーザ値>
		public int iVert;			//<ハンチ長さ（鉛直）指定>
		public double vUser;		//<ユーザ値>

		public bool bSD;			//<応力度検定を行う>
		public bool bWE;			//<Ｗ／Ｅ終局時に保証する>

		public string shape; //形鋼の形状
		public string DB; //断面表
		public string name; //断面名称
		public double D1; //寸法1
		public double D2; //寸法2
		public double D3; //寸法3
		public double D4; //寸法4
		public double D5; //寸法5
		public double D6; //寸法6
		public double D7; //寸法7
		public double D8; //寸法8
		public double D9; //寸法9
		public double D10; //寸法10

		/// <summary>
		/// Row status; every constructor, the copy constructor included, starts it at Original.
		/// </summary>
		public DALVITIX.DB.MemberStatus m_flag;		// 行ステータスフラグ

		#endregion  // メンバフィールド

		#region Constructor

		/// <summary>
		/// Defaults to a DBUSER type with stress checking on (bSD true), with empty strings rather
		/// than null so the string comparisons in CompareTo and writeCmd do not throw. bWE keeps
		/// the field default false.
		/// </summary>
		public Section()
		{
			iSEC = 0;
			type = SectionType.DBUSER;

			sName = "";
			offset = "";

			iCent = 0;
			iRef = 0;
			iHorz = 0;
			hUser = 0.0;
			iVert = 0;
			vUser = 0.0;

			bSD = true;

			shape = "";
			DB = "";
			name = "";
			D1 = D2 = D3 = D4 = D5 = D6 = D7 = D8 = D9 = D10 = 0.0;

			m_flag = DALVITIX.DB.MemberStatus.Original;
		}

		/// <summary>
		/// For catalog sections: stores the catalog code in DB and the catalog name, and zeroes all
		/// ten dimensions.
		/// </summary>
		public Section(int iSEC, SectionType type, string sName, string offset,
			bool bSD, string shape, string DB, string name)
		{
			this.iSEC = iSEC;
			this.type = type;

			this.sName = sName;
			this.offset = offset;

			this.bSD = bSD;

			this.shape = shape;
			this.DB = DB;
			this.name = name;

			iCent = 0;
			iRef = 0;
			iHorz = 0;
			hUser = 0.0;
			iVert = 0;
			vUser = 0.0;

			D1 = D2 = D3 = D4 = D5 = D6 = D7 = D8 = D9 = D10 = 0.0;
			m_flag = DALVITIX.DB.MemberStatus.Original;
		}

		/// <summary>
		/// For sections given by dimensions: D1..D5 come from the caller, D6..D10 are zero, and DB
		/// and name are empty, so writeCmd emits such a record as DATATYPE 2 with its dimensions.
		/// </summary>
		public Section(int iSEC, SectionType type, string sName, string offset, bool bSD,
			string shape, double D1, double D2, double D3, double D4, double D5)
		{
			this.iSEC = iSEC;
			this.type = type;

			this.sName = sName;
			this.offset = offset;

			this.bSD = bSD;

			this.shape = shape;
			DB = "";
			name = "";

			iCent = 0;
			iRef = 0;
			iHorz = 0;
			hUser = 0.0;
			iVert = 0;
			vUser = 0.0;

			this.D1 = D1;
			this.D2 = D2;
			this.D3 = D3;
			this.D4 = D4;
			this.D5 = D5;

			D6 = D7 = D8 = D9 = D10 = 0.0;

			m_flag = DALVITIX.DB.MemberStatus.Original;
		}

		/// <summary>
		/// Field-by-field copy. bWE is not copied and keeps its default false.
		/// </summary>
		public Section(Section objSec)
		{
			this.iSEC = objSec.iSEC;
			this.type = objSec.type;

			this.sName = objSec.sName;
			this.offset = objSec.offset;

			this.bSD = objSec.bSD;

			this.shape = objSec.shape;
			this.DB = objSec.DB;
			this.name = objSec.name;

			this.iCent = objSec.iCent;
			this.iRef = objSec.iRef;
			this.iHorz = objSec.iHorz;
			this.hUser = objSec.hUser;
			this.iVert = objSec.iVert;
			this.vUser = objSec.vUser;

			this.D1 = objSec.D1;
			this.D2 = objSec.D2;
			this.D3 = objSec.D3;
			this.D4 = objSec.D4;
			this.D5 = objSec.D5;
			this.D6 = objSec.D6;
			this.D7 = objSec.D7;
			this.D8 = objSec.D8;
			this.D9 = objSec.D9;
			this.D10 = objSec.D10;

			// The copy always starts as Original, whatever status the source had.
			this.m_flag = DALVITIX.DB.MemberStatus.Original;
		}

		#endregion	// Constructor

		#region Methords

		/// <summary>
		/// Returns a fresh array of D1..D10 in that order; writing to it leaves the fields
		/// unchanged.
		/// </summary>
		public double[] GetDimensionArray()
		{
			double[] ret = {D1, D2, D3, D4, D5, D6, D7, D8, D9, D10};
			return ret;
		}

		#endregion	// Methords


		#region Property methods

		public DALVITIX.DB.MemberStatus Flag
		{
			get { return m_flag; }
			set { m_flag = value; }
		}

        #endregion


        /// <summary>
        /// Total order used as the SortedList key order. It compares sName, then D1..D10 within
        /// PRECISION, then offset, iCent, iRef, iHorz, hUser, iVert and vUser. type, shape, DB,
        /// name, bSD, bWE and iSEC do not take part, so two records that differ only in those
        /// fields are equal.
        /// </summary>
        public int CompareTo(object obj)
        {
            // An argument that is not a Section throws InvalidCastException here; null passes the
            // cast and fails on the sName access below.
            Section objOld = (Section)obj;

            if (this.sName.CompareTo(objOld.sName) > 0)
                return 1;
            else if (this.sName.CompareTo(objOld.sName) < 0)
                return -1;

            // Dimensions use a tolerance because they are doubles that may come from computation.
            // The later hUser and vUser checks compare exactly.
            if (this.D1 - objOld.D1 > PRECISION)
                return 1;
            else if (this.D1 - objOld.D1 < -PRECISION)
                return -1;

            if (this.D2 - objOld.D2 > PRECISION)
                return 1;
            else if (this.D2 - objOld.D2 < -PRECISION)
                return -1;

            if (this.D3 - objOld.D3 > PRECISION)
                return 1;
            else if (this.D3 - objOld.D3 < -PRECISION)
                return -1;

            if (this.D4 - objOld.D4 > PRECISION)
                return 1;
            else if (this.D4 - objOld.D4 < -PRECISION)
                return -1;

            if (this.D5 - objOld.D5 > PRECISION)
                return 1;
            else if (this.D5 - objOld.D5 < -PRECISION)
                return -1;

            if (this.D6 - objOld.D6 > PRECISION)
                return 1;
            else if (this.D6 - objOld.D6 < -PRECISION)
                return -1;

            if (this.D7 - objOld.D7 > PRECISION)
                return 1;
            else if (this.D7 - objOld.D7 < -PRECISION)
                return -1;

            if (this.D8 - objOld.D8 > PRECISION)
                return 1;
            else if (this.D8 - objOld.D8 < -PRECISION)
                return -1;

            if (this.D9 - objOld.D9 > PRECISION)
                return 1;
            else if (this.D9 - objOld.D9 < -PRECISION)
                return -1;

            if (this.D10 - objOld.D10 > PRECISION)
                return 1;
            else if (this.D10 - objOld.D10 < -PRECISION)
                return -1;

            // offset is compared as a string, so a null offset on this instance throws.
            if (this.offset.CompareTo(objOld.offset) > 0)
                return 1;
            else if (this.offset.CompareTo(objOld.offset) < 0)
                return -1;

            if (this.iCent > objOld.iCent)
                return 1;
            else if (this.iCent < objOld.iCent)
                return -1;

            if (this.iRef > objOld.iRef)
                return 1;
            else if (this.iRef < objOld.iRef)
                return -1;

            if (this.iHorz > objOld.iHorz)
                return 1;
            else if (this.iHorz < objOld.iHorz)
                return -1;

            if (this.hUser > objOld.hUser)
                return 1;
            else if (this.hUser < objOld.hUser)
                return -1;

            if (this.iVert > objOld.iVert)
                return 1;
            else if (this.iVert < objOld.iVert)
                return -1;

            if (this.vUser > objOld.vUser)
                return 1;
            else if (this.vUser < objOld.vUser)
                return -1;

            // Zero means a duplicate in the list; the SortedList in MgtCmdSection then rejects the
            // Add.
            return 0;
        }
    }

    /// <summary>
    /// Numbered set of sections for one command; each value in the SortedList is the 1-based
    /// section number, and each key is the Section itself.
    /// </summary>
    internal class MgtCmdSection : MgtCmdBase
    {
        protected SortedList m_cmdData;
        public MgtCmdSection(string cmdName) : base(cmdName)
        {
            m_cmdData = new SortedList();
        }
        /// <summary>
        /// Returns the new number, or -1 when an equal section is already present. s.iSEC is set
        /// before the Add, so the caller's object is renumbered even when -1 comes back.
        /// </summary>
        public int addSection(Section s)
        {
            // Numbers are Count + 1, so they run 1, 2, 3 and so on because entries are only ever
            // added or cleared all at once; a rejected duplicate uses no number.
            int index = m_cmdData.Count + 1;
            s.iSEC = index;
            try
            {
                // SortedList.Add throws ArgumentException when CompareTo finds an existing equal
                // key; that is the duplicate signal caught below.
                m_cmdData.Add(s, index);
                return index;
            }
            catch (System.ArgumentException)
            {
                return -1;
            }
        }

        /// <summary>
        /// Catalog variant. A section with the same sName and the same all-zero dimensions and
        /// placement values is a duplicate even when the catalog code or name differs, because
        /// CompareTo ignores DB and name.
        /// </summary>
        public int addSection(SectionType type, string sName, string offset, bool bSD,
            string shape, string DB, string name)
        {
            int index = m_cmdData.Count + 1;
            try
            {
                m_cmdData.Add(new Section(index, type, sName, offset, bSD, shape, DB, name), index);
                return index;
            }
            catch (System.ArgumentException)
            {
                return -1;
            }
        }
        /// <summary>
        /// Dimension variant; duplicates are judged on sName and D1..D5 within PRECISION, since
        /// every other compared field starts at zero or empty.
        /// </summary>
        public int addSection(SectionType type, string sName, string offset, bool bSD, string shape,
            double D1, double D2, double D3, double D4, double D5)
        {
            int index = m_cmdData.Count + 1;
            try
            {
                m_cmdData.Add(new Section(index, type, sName, offset, bSD, shape, D1, D2, D3, D4, D5), index);
                return index;
            }
            catch (System.ArgumentException)
            {
                return -1;
            }
        }
        public void Clear()
        {
            m_cmdData.Clear();
        }
        /// <summary>
        /// Returns the number stored for an equal section, or -1; the non-generic SortedList
        /// indexer yields null for a missing key instead of throwing.
        /// </summary>
        public int getSection(Section s)
        {
            object obj;
            obj = m_cmdData[s];
            if (obj == null)
                return -1;
            else
                return (int)obj;
        }
        /// <summary>
        /// Builds a probe with an empty offset and zero placement values, so it finds only entries
        /// whose D6..D10 are zero and whose offset and placement fields are at their defaults.
        /// </summary>
        public int getSectionNumber(string sName, double D1, double D2, double D3, double D4, double D5)
        {
            object obj;
            obj = m_cmdData[new Section(0, SectionType.DBUSER, sName, "", false, "", D1, D2, D3, D4, D5)];
            if (obj == null)
                return -1;
            else
                return (int)obj;

        }
        /// <summary>
        /// The probe carries genCode as DB, but DB and name are ignored by CompareTo, so the match
        /// rests on sName alone among entries with all-zero dimensions and placement values.
        /// </summary>
        public int getSectionNumber(string sName, string genCode)
        {
            object obj;
            obj = m_cmdData[new Section(0, SectionType.DBUSER, sName, "", false, "", genCode, sName)];
            if (obj == null)
                return -1;
            else
                return (int)obj;
        }

        /// <summary>
        /// Reverse lookup from number to shape; IndexOfValue scans the values one by one. An
        /// unknown number falls back to "SB".
        /// </summary>
        public string getSectionShape(int iSect)
        {
            int index = m_cmdData.IndexOfValue(iSect);
            if (index == -1)
                return "SB";
            else
                return ((Section)m_cmdData.GetKey(index)).shape;
        }

        /// <summary>
        /// Intentionally does nothing for this command; the data is ready as soon as it is added.
        /// </summary>
        public override void Convert(bool bMakeData)
        {
        }

        /// <summary>
        /// Adds one JSON array under m_cmdName. When no sections exist, nothing is added at all,
        /// not even an empty array.
        /// </summary>
        public override void writeCmd(ref JObject root)
        {
            if (m_cmdData.Count == 0)
                return;
            JArray jary = new JArray();
            IDictionaryEnumerator etor = m_cmdData.GetEnumerator();
            SortedList tmpSorted = new SortedList();
            String sSectNm = string.Empty;
            while (etor.MoveNext())
            {
                // Re-keys by section number so the output follows numbering order instead of the
                // CompareTo order of the main list.
                tmpSorted.Add(etor.Value, etor.Key);
            }
            IList valueList = tmpSorted.GetValueList();
            for (int i = 0; i < valueList.Count; i++)
            {
                Section sec = (Section)valueList[i];
                sSectNm = sec.name;
                // Names are cut to 26 characters; a 30-character name keeps its first 26.
                if (sec.name.Length > 26)
                {
                    sSectNm = sec.name.Substring(0, 26);
                }
                JObject json = new JObject();
                // A non-empty DB marks a catalog section: it is emitted as DATATYPE 1 with
                // CODENAME and SECTNAME and without dimensions, and its SNAME is the catalog name,
                // not sName.
                if (sec.DB != "")
                {//構造用の断面ではない　　// 断面番号
                    json.Add("iSEC", sec.iSEC);
                    // 断面形状タイプ
                    json.Add("TYPE", sec.type.ToString());
                    // 断面符号
                    json.Add("SNAME", sSectNm);
                    // オフセット
                    json.Add("OFFSET", sec.offset);
                    // 重心位置
                    json.Add("iCENT", sec.iCent);
                    // 基準線位置
                    json.Add("iREF", sec.iRef);
                    // ハンチ長さ（水平）指定
                    json.Add("iHORZ", sec.iHorz);
                    // ユーザ値
                    json.Add("HUSER", sec.hUser);
                    // ハンチ長さ（鉛直）指定
                    json.Add("iVERT", sec.iVert);
                    // ユーザ値
                    json.Add("VUSER", sec.vUser);
                    // 応力度検定を行う
                    json.Add("bSD", sec.bSD);
                    // Ｗ／Ｅ終局時に保証する
                    json.Add("bWE", sec.bWE);
                    // 形状
                    json.Add("SHAPE", sec.shape == null ? "" : sec.shape);
                    // データタイプ
                    json.Add("DATATYPE", 1);
                    json.Add("CODENAME", sec.DB);
                    json.Add("SECTNAME", sSectNm);
                }
                else
                {//構造用の断面である
                    // Dimension sections are named "USER_" plus sName and then cut to 26
                    // characters, so at most 21 characters of sName survive; a 25-character sName
                    // gives 30 and is trimmed to 26.
                    sSectNm = "USER_" + sec.sName;
                    if (sSectNm.Length > 26)
                    {
                        sSectNm = sSectNm.Substring(0, 26);
                    }
                    // 断面番号
                    json.Add("iSEC", sec.iSEC);
                    // 断面形状タイプ
                    json.Add("TYPE", sec.type.ToString());
                    // 断面符号
                    json.Add("SNAME", sSectNm);
                    // オフセット
                    json.Add("OFFSET", sec.offset);
                    // 重心位置
                    json.Add("iCENT", sec.iCent);
                    // 基準線位置
                    json.Add("iREF", sec.iRef);
                    // ハンチ長さ（水平）指定
                    json.Add("iHORZ", sec.iHorz);
                    // ユーザ値
                    json.Add("HUSER", sec.hUser);
                    // ハンチ長さ（鉛直）指定
                    json.Add("iVERT", sec.iVert);
                    // ユーザ値
                    json.Add("VUSER", sec.vUser);
                    // 応力度検定を行う
                    json.Add("bSD", sec.bSD);
                    // Ｗ／Ｅ終局時に保証する
                    json.Add("bWE", sec.bWE);
                    // 形状
                    json.Add("SHAPE", sec.shape == null ? "" : sec.shape);
                    // データタイプ
                    json.Add("DATATYPE", 2);
                    // 寸法1
                    json.Add("D1", sec.D1);
                    // 寸法2
                    json.Add("D2", sec.D2);
                    // 寸法3
                    json.Add("D3", sec.D3);
                    // 寸法4
                    json.Add("D4", sec.D4);
                    // 寸法5
                    json.Add("D5", sec.D5);
                    // 寸法6
                    json.Add("D6", sec.D6);
                    // 寸法7
                    json.Add("D7", sec.D7);
                    // 寸法8
                    json.Add("D8", sec.D8);
                    // 寸法9
                    json.Add("D9", sec.D9);
                    // 寸法10
                    json.Add("D10", sec.D10);

                }
                jary.Add(json);
            }
            // Newtonsoft's JObject.Add throws when root already holds a property named m_cmdName,
            // so this runs once per root.
            root.Add(m_cmdName, jary);
        }
    }
}
