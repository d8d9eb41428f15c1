/*
 * Names unit categories as string constants, grouped into dimensions, geometry, forces, mass,
 * time, energy, temperature, other and cost. Each value is a fixed "UC_" key that identifies the
 * kind of quantity a stored value carries. Because the members are const,
 * GeneralFunctions.GetDataType can use them directly as switch case labels, and
 * Convert2ProperValue then picks how to parse a stored string. Nothing here holds state or
 * converts values.
 */
namespace REX.ContentGenerator.Converters
{
    /// <summary>
    /// In GetDataType, Other_Number is the only constant that yields eInt. The dimension, surface,
    /// volume, force, moment, stress, mass, percent, coefficient and temperature constants listed
    /// there yield eDbl. Every Time, Energy and Cost constant, along with Other_Text,
    /// Geometry_MomentOfInertia, Geometry_SectionArea and the others not listed there, falls to
    /// eString, so such values stay as raw text.
    /// </summary>
    class UnitsNames
    {
        #region Dimensions

        //Length 
        public const string Dimensions_Length = "UC_Length";

        //Angle 
        public const string Dimensions_Angle = "UC_Angle";

        //SectionDimension 
        public const string Dimensions_SectionDim = "UC_SectionDim";

        //StructureDimension 
        public const string Dimensions_StructureDim = "UC_StructureDim";

        // SectionCharacter 
        public const string Dimensions_SectionChar = "UC_SectionChar";

        // SectionDiameter
        public const string Dimensions_SectionDiam = "UC_SectionDiam";

        // Displacement 
        public const string Dimensions_Displacement = "UC_Displacement";

        // SectionDistributedLength 
        public const string Dimensions_SecDimDistLen = "UC_SecDimDistLen";

        // DisplacementDistributedLength 
        public const string Dimensions_DispDistLen = "UC_DispDistLen";

        // AngleLength 
        public const string Dimensions_AngleLen = "UC_AngleLen";

        // ConnectionDimension 
        public const string Dimensions_ConnectionDim = "UC_ConnectionDim";

        // CoverCharacter 
        public const string Dimensions_CoverChar = "UC_CoverChar";

        // Spacing
        public const string Dimensions_Spacing = "UC_Spacing";

        #endregion

        #region Geometry

        // Surface 
        public const string Geometry_Surface = "UC_Surface";

        // volume 
        public const string Geometry_Volume = "UC_Volume";

        // moment of inertia : second moment of area
        public const string Geometry_MomentOfInertia = "UC_MomentOfInertia";

        // area : cross-section area
        public const string Geometry_SectionArea = "UC_SectionArea";

        #endregion

        #region Force

        // Force 
        public const string Forces_Force = "UC_Force";

        // Force distributed on length 
        public const string Forces_ForceDistLen = "UC_ForceDistLen";

        // Force distributed on surface 
        public const string Forces_ForceDistSurf = "UC_ForceDistSurf";

        // Force distributed on volume 
        public const string Forces_ForceDistVol = "UC_ForceDistVol";

        // SurfaceForce 
        public const string Forces_SurfForce = "UC_SurfForce";

        // Moment 
        public const string Forces_Moment = "UC_Moment";

        // Stress 
        public const string Forces_Stress = "UC_Stress";

        // Pressure 
        public const string Forces_Pressure = "UC_Pressure";

        // MomentDistributedLength 
        public const string Forces_MomentDistLen = "UC_MomentDistLen";

        #endregion

        #region Mass

        // Mass 
        public const string MassWeight_Mass = "UC_Mass";

        // Density 
        public const string MassWeight_MassDens = "UC_MassDens";

        // DistributedMass 
        public const string MassWeight_MassDistLen = "UC_MassDistLen";

        #endregion

        #region Time

        // Time 
        public const string Time_Time = "UC_Time";

        // Speed 
        public const string Time_Speed = "UC_Speed";

        // Acceleration 
        public const string Time_Accel = "UC_Accel";

        // MassFlux 
        public const string Time_Flux = "UC_Flux";

        // Frequency 
        public const string Time_Frequency = "UC_Frequency";

        // FrequencyPolar 
        public const string Time_FrequencyPolar = "UC_FrequencyPolar";

        // SpeedPolar 
        public const string Time_SpeedPolar = "UC_SpeedPolar";

        // AccelerationPolar 
        public const string Time_AccelPolar = "UC_AccelPolar";

        #endregion

        #region Energy

        // Energy 
        public const string Energy_Energy = "UC_Energy";

        // Power 
        public const string Energy_Power = "UC_Power";

        // PowerPerTime 
        public const string Energy_PowerTime = "UC_PowerTime";

        // PowerPerMassFlux 
        public const string Energy_PowerFlux = "UC_PowerFlux";

        // ImpactResistance 
        public const string Energy_ImpactRes = "UC_ImpactRes";

        #endregion

        #region Temperature

        //Temperature 
        public const string Temperature_Temp = "UC_Temp";

        //TemperatureGradient 
        public const string Temperature_TempGradient = "UC_TempGradient";

        #endregion

        #region Other

        // Percentage 
        public const string Other_Percent = "UC_Percent";

        // Coefficient 
        public const string Other_Coefficient = "UC_Coefficient";

        // Number 
        public const string Other_Number = "UC_Number";

        // Text 
        public const string Other_Text = "UC_Text";

        #endregion

        #region Cost

        // CostTimeWork 
        public const string Cost_CostTimeWork = "UC_CostTimeWork";

        // CostTimeMachine 
        public const string Cost_CostTimeMachine = "UC_CostTimeMachine";

        // MonetaryValue 
        public const string Cost_CostCurr = "UC_CostCurr";

        // MonetaryValuePerLength 
        public const string Cost_CostCurrDivLen = "UC_CostCurrDivLen";

        // MonetaryValuePerArea 
        public const string Cost_CostCurrDivArea = "UC_CostCurrDivArea";

        // MonetaryValuePerVolume 
        public const string Cost_CostCurrDivVol = "UC_CostCurrDivVol";

        // MonetaryValuePerMass 
        public const string Cost_CostCurrDivMass = "UC_CostCurrDivMass";

        // MonetaryValuePerTimeWork 
        public const string Cost_CostCurrDivTimeWork = "UC_CostCurrDivTimeWork";

        // MonetaryValuePerTimeMachine 
        public const string Cost_CostCurrDivTimeMachine = "UC_CostCurrDivTimeMachine";

        #endregion

    }
}
