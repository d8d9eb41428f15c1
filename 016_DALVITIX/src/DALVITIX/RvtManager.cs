/*
 * Holds the Revit session objects that the import code shares, in one lazily created singleton,
 * plus fixed comparison tolerances.
 */
#region 네임 스페이스
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System;
using System.Windows.Forms;
#endregion

namespace DALVITIX
{
    public class RvtManager
    {
        static readonly Lazy<RvtManager> _instance =
    new Lazy<RvtManager>(() => { return new RvtManager(); });

        public static RvtManager Instance => _instance.Value;

        public ExternalCommandData RvtCmdContext { get; set; }
        public UIApplication RvtUIApp { get; set; }
        public UIDocument RvtUIDoc { get; set; }
        public Autodesk.Revit.DB.Document RvtDoc { get; set; }

        /// <summary>
        /// Created once with the singleton; its values have private setters, so callers can read
        /// them but never change them.
        /// </summary>
        public Tolerance CalcTolerance { get; private set; }
            = new Tolerance();

    }

    public class Tolerance
    {
        public double Location { get; private set; } = 0.000001; //ft
        public double Degree { get; private set; } = 0.30;
        /// <summary>
        /// The 0.30 degrees of Degree above, converted to radians: 0.30 × π / 180 ≈
        /// 0.0052359877559829882.
        /// </summary>
        public double Radian { get; private set; } = 0.0052359877559829882;
    }
}
