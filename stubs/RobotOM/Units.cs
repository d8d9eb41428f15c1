// Stand-in for the structural analysis host's COM API (RobotOM), written from its callers in 017_REXCommon
// (REXRobotContextAccess, Robot/Units/REXUnitsControl): a project's unit preferences, the unit (name,
// precision, exponential form) of each kind of quantity.
using System;
using System.Collections.Generic;

namespace RobotOM
{
    /// <summary>
    /// Kinds of quantities that have a unit. The names are the ones the units engine's data
    /// (Framework/Engine/units.xml) gives for this host.
    /// </summary>
    public enum IRobotUnitType
    {
        I_UT_LENGTH = 0,
        I_UT_SECTION = 1,
        I_UT_FORCE = 2,
        I_UT_STRESS = 3,
        I_UT_ANGLE = 4,
        I_UT_DISPLACEMENT = 5,
        I_UT_BAR_DIAMETER = 6,
    }

    public interface IRobotUnits
    {
        bool UseMetricAsDefault { get; set; }
        RobotUnitData Get(IRobotUnitType Type);
    }

    /// <summary>
    /// The units of a project: the unit data it was given, one per kind of quantity.
    /// </summary>
    public class RobotUnitsClass : IRobotUnits
    {
        private readonly Dictionary<IRobotUnitType, RobotUnitData> units = new Dictionary<IRobotUnitType, RobotUnitData>();

        public bool UseMetricAsDefault { get; set; }

        /// <summary>
        /// The unit of a kind of quantity; an error when the project was given none for it.
        /// </summary>
        public RobotUnitData Get(IRobotUnitType Type)
        {
            RobotUnitData data;
            if (!units.TryGetValue(Type, out data))
                throw new ArgumentException("The project has no unit for " + Type + ".");
            return data;
        }

        /// <summary>
        /// Gives the unit of the kind of quantity Data.Type (replacing the one it had).
        /// </summary>
        public void Set(RobotUnitData Data)
        {
            units[Data.Type] = Data;
        }
    }

    public interface IRobotUnitData
    {
        IRobotUnitType Type { get; }
        string Name { get; }
        int Precision { get; }
        bool E { get; }
    }

    public interface RobotUnitData : IRobotUnitData
    {
    }

    /// <summary>
    /// A unit written in two parts (Name and Name2).
    /// </summary>
    public interface IRobotUnitComplexData : IRobotUnitData
    {
        string Name2 { get; }
    }

    /// <summary>
    /// A unit: its name, its number of decimals (Precision) and whether values show in exponential form (E).
    /// </summary>
    public class RobotUnitDataClass : RobotUnitData
    {
        public RobotUnitDataClass(IRobotUnitType Type)
        {
            this.Type = Type;
            Name = "";
        }

        public IRobotUnitType Type { get; private set; }
        public string Name { get; set; }
        public int Precision { get; set; }
        public bool E { get; set; }
    }

    public class RobotUnitComplexDataClass : RobotUnitDataClass, IRobotUnitComplexData
    {
        public RobotUnitComplexDataClass(IRobotUnitType Type)
            : base(Type)
        {
            Name2 = "";
        }

        public string Name2 { get; set; }
    }
}
