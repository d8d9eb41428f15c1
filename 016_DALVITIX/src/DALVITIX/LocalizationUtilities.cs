/*
 * Localizes Revit category and load-type names by reading strings from a language-specific Revit
 * resource DLL located beside the running executable. setUICulturePerRegistrySetting sets the
 * thread's UI culture from a registry CultureId. initializeRevitString then picks the resource DLL
 * from that culture's IETF tag and overwrites each public string with the resource text, keeping
 * the current value whenever a lookup yields null. The module handle is loaded on the first lookup
 * and cached, so the DLL must be chosen before any lookup happens. The public arrays list family
 * type names in several spellings.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;

namespace DALVITIX
{
    class LocalizationUtilities
    {
        /// <summary>
        /// Returns the module handle that getStringFromRevitResource passes as the module argument
        /// of LoadString.
        /// </summary>
        [DllImport("KERNEL32.DLL", SetLastError = true)]
        static extern IntPtr LoadLibrary(string libPath);

        /// <summary>
        /// Copies the string resource into the buffer and returns the number of characters copied,
        /// or 0 when nothing is found.
        /// </summary>
        [DllImport("User32.DLL", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int LoadString(IntPtr module,
            int resourceId,
            System.Text.StringBuilder strResource,
            int size);


        /// <summary>
        /// Fallback text that initializeRevitString keeps when the resource lookup returns null.
        /// </summary>
        public static string csAccidental = "우발";
        public static string csDead = "고정";
        public static string csLive = "적재";
        public static string csRoofLive = "지붕 활 하중";
        public static string csSeismic = "지진";
        public static string csSnow = "눈";
        public static string csTemperature = "온도";
        public static string csWind = "풍";
        public static string csStructuralFraming = "Structural Framing";
        public static string csStructuralColumns = "Structural Columns";
        public static string bFamilyParameter = "b";
        public static string hFamilyParameter = "h";
        public static string h1FamilyParameter = "h1";
        public static string seatFamilyParameter = "Seat";
        public static string widthFamilyParameter = "Width";
        public static string depthFamilyParameter = "Depth";
        public static string stemWidthFamilyParameter = "Stem Width";
        public static string slabDepthFamilyParameter = "Slab Depth";

        /// <summary>
        /// Holds a file name only; getResourcePath prefixes it with the executable's directory.
        /// This default stays in use when no culture case matches.
        /// </summary>
        static string csRevitResourcePath = "RevitENU.dll";
        /// <summary>
        /// Set after the culture is applied, so later calls skip the registry and return true.
        /// </summary>
        private static bool m_cultureIsSet = false;
        /// <summary>
        /// Zero until the first lookup loads the module. After that it is never reset, so a later
        /// change to csRevitResourcePath does not switch modules.
        /// </summary>
        private static IntPtr m_moduleRes = IntPtr.Zero;

        /// <summary>
        /// Resource identifiers passed to LoadString; initializeRevitString pairs each with one
        /// public string.
        /// </summary>
        private const int IDS_LOAD_NATURE_SNOW = 42602;
        private const int IDS_LOAD_NATURE_DEAD = 42599;
        private const int IDS_LOAD_NATURE_LIVE = 42600;
        private const int IDS_LOAD_NATURE_SEISMIC = 42606;
        private const int IDS_LOAD_NATURE_TEMP = 42605;
        private const int IDS_LOAD_NATURE_WIND = 42601;
        private const int IDS_LOAD_NATURE_ROOF_LIVE = 42603;
        private const int IDS_LOAD_NATURE_ACCIDENTAL = 42604;
        private const int IDS_STRUCTURAL_FRAMING = 10830;
        private const int IDS_STRUCTURAL_COLUMNS = 39970;

        /// <summary>
        /// Each array holds one family type name in several language spellings, and some entries
        /// differ only in the spacing around hyphens.
        /// </summary>
        public static string[] csConcreteRectangularBeam =
        {         
           "Concrete-Rectangular Beam", "콘크리트-직사각형 보", "コンクリート - 長方形梁", "Cemento - Trave rettangolare",  "Cemento-Trave rettangolare",
           "コンクリート-長方形-梁", "콘크리트-직사각형 보", "混凝土-矩形梁"
        };

        public static string[] csPrecastRectangularBeam =
        {   
            "Precast-Rectangular Beam", "프리캐스트-직사각형 보", "プレキャスト - 長方形梁", "Prefabbricato - Trave rettangolare",
            "预制-矩形梁"
        };

        public static string[] csConcreteRectangularColumn =
        {      
           "Concrete-Rectangular-Column", "콘크리트-직사각형-기둥", "コンクリート - 長方形 - 柱", "Pialstro Cemento - Rettangolare",  "Cemento-Rettangolare-Pilastro",
           "コンクリート-長方形-柱",  "콘트리트-직사각형-기둥", "混凝土-矩形-柱"
        };
        public static string[] csPrecastRectangularColumn =
        {
            "Precast-Rectangular Column", "프리캐스트-직사각형 기둥", "プレキャスト - 長方形柱", "Pilastro Prefabbricato - Rettangolare",
            "预制-矩形柱"
        };
        public static string[] csConcreteSquareBeam =
        {
            "Concrete-Square Beam"
        };
        public static string[] csConcreteSquareColumn =
        {                   
           "Concrete-Square-Column", "콘크리트-정사각형-기둥", "コンクリート - 正方形 - 柱", "Pialstro Cemento - Quadrato",
           "混凝土-正方形-柱"
        };
        public static string[] csPrecastLShapedBeam =
        {   
          "Precast-L Shaped Beam", "프리캐스트-L자형 보", "プレキャスト - L 字型梁", "Prefabbricato - Trave a L",
          "预制-L 形梁"
        };
        public static string[] csPrecastSingleTee =
        {                        
            "Precast-Single Tee", "프리캐스트-단일 T자형", "프리캐스트 - 단일 T자형", "プレキャスト - 一重 T 型", "Prefabbricato - Raccordo a T singolo",  "预制-单 T 形"
        };
        public static string[] csPrecastInvertedTee =
        {   
          "Precast-Inverted Tee", "프리캐스트-반전된 T자형", "プレキャスト - 逆T字型", "Trave T rovescia",
          "预制-倒 T 形"
        };

        public static string[] csConcreteRoundColumn =
        {  
           "Concrete-Round-Column", "콘크리트-원형-기둥", "コンクリート - 円形 - 柱", "Pialstro Cemento - Circolare",
           "混凝土-圆形-柱"  
        };
        public static string[] csPrecastDoubleTee =
        {   
            "Precast-Double Tee", "프리캐스트-이중 T자형", "프리캐스트 - 이중 T자형", "プレキャスト - 二重逆T字型", "プレキャスト - 二重 T 型", "Prefabbricato - Doppio raccordo a T",
            "预制-双 T 形"
        };

        /// <summary>
        /// 버전 및 시스템 UI 언어에 따라 리전 및 언어 설정 변경.
        /// </summary>
        /// <returns>언어 설정의 성공 / 실패를 판별하는 Flag</returns>
        public static bool setUICulturePerRegistrySetting()
        {
            // Repeated calls stop here once a culture has been applied.
            if (m_cultureIsSet == true) return true;

            try
            {
                // HKEY_LOCAL_MACHINE\SOFTWARE\Autodesk\Revit 버전에 따른 CultureId Open
                using (RegistryKey rsk = Registry.LocalMachine.OpenSubKey(@"Software\Autodesk\Revit\nGen Link 2021"))
                {
                    // A missing key returns false and leaves the flag unset, so a later call tries
                    // again.
                    if (rsk == null) return false;

                    // The value is used as a Windows LCID. A value that cannot be converted, or an
                    // LCID the runtime rejects, throws, and the catch returns false.
                    int cultureIndex = Convert.ToInt32(rsk.GetValue("CultureId"));
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(cultureIndex);
                    m_cultureIsSet = true;
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any failure leaves the current UI culture unchanged.
                return false;
            }
        }

        /// <summary>
        /// UI Culture에 따른 Revit String 언어 지원 설정.
        /// </summary>
        public static void initializeRevitString()
        {
            // Both the neutral tag and the region tag map to the same DLL; for example, "ko" and
            // "ko-KR" both give RevitKOR.dll. Any other tag, including "zh" without a region,
            // keeps the current path.
            switch (Thread.CurrentThread.CurrentUICulture.IetfLanguageTag)
            {
                case "ko":
                    csRevitResourcePath = "RevitKOR.dll";
                    break;
                case "ko-KR":
                    csRevitResourcePath = "RevitKOR.dll";
                    break;
                case "ja":
                    csRevitResourcePath = "RevitJPN.dll";
                    break;
                case "ja-JP":
                    csRevitResourcePath = "RevitJPN.dll";
                    break;
                case "it":
                    csRevitResourcePath = "RevitITA.dll";
                    break;
                case "it-IT":
                    csRevitResourcePath = "RevitITA.dll";
                    break;
                case "fr":
                    csRevitResourcePath = "RevitFRA.dll";
                    break;
                case "fr-FR":
                    csRevitResourcePath = "RevitFRA.dll";
                    break;
                case "zh-CN":
                    csRevitResourcePath = "RevitCHS.dll";
                    break;
                default:
                    break;
            }

            // The ?? keeps the existing text when the lookup returns null. Every lookup goes
            // through the one module loaded on the first call.
            csStructuralColumns = getStringFromRevitResource(IDS_STRUCTURAL_COLUMNS) ?? csStructuralColumns;
            csStructuralFraming = getStringFromRevitResource(IDS_STRUCTURAL_FRAMING) ?? csStructuralFraming;
            csAccidental = getStringFromRevitResource(IDS_LOAD_NATURE_ACCIDENTAL) ?? csAccidental;
            csDead = getStringFromRevitResource(IDS_LOAD_NATURE_DEAD) ?? csDead;
            csLive = getStringFromRevitResource(IDS_LOAD_NATURE_LIVE) ?? csLive;
            csRoofLive = getStringFromRevitResource(IDS_LOAD_NATURE_ROOF_LIVE) ?? csRoofLive;
            csSeismic = getStringFromRevitResource(IDS_LOAD_NATURE_SEISMIC) ?? csSeismic;
            csSnow = getStringFromRevitResource(IDS_LOAD_NATURE_SNOW) ?? csSnow;
            csTemperature = getStringFromRevitResource(IDS_LOAD_NATURE_TEMP) ?? csTemperature;
            csWind = getStringFromRevitResource(IDS_LOAD_NATURE_WIND) ?? csWind;
        }

        static string getResourcePath()
        {
            // Full path of the host executable; trimming after the last backslash keeps the
            // directory. For example, "C:\App\host.exe" becomes "C:\App\", and the resource name
            // is then appended.
            string strPath = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            strPath = strPath.Substring(0, strPath.LastIndexOf('\\') + 1);
            return strPath + csRevitResourcePath;
        }

        static string getStringFromRevitResource(int resId)
        {
            try
            {
                // The library is loaded only once. The path comes from csRevitResourcePath at the
                // moment of this first call.
                if (m_moduleRes == IntPtr.Zero)
                {
                    m_moduleRes = LoadLibrary(getResourcePath());
                }
                // The capacity is passed as the maximum length, so a resource string longer than
                // the buffer comes back truncated.
                var buf = new System.Text.StringBuilder(256);
                // A positive count means text was copied; 0 means the resource or the module was
                // not found.
                if (LoadString(m_moduleRes, resId, buf, buf.Capacity) > 0)
                {
                    return buf.ToString();
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Exceptions become null, so the callers' ?? keeps the fallback text.
                return null;
            }
        }
    }
}
