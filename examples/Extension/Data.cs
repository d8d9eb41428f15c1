using System.IO;
using Autodesk.REX.Framework;
using REX.Common;

namespace REX.Example
{
    /// <summary>
    /// The extension's data: a beam's name, its span (a length, in metres) and how many there are.
    /// </summary>
    public class Data : REXData
    {
        public string Name;
        public double Span;
        public int Count;

        public Data(REXExtension Ext) : base(Ext)
        {
            VersionCurrent = 1;
        }

        protected override void OnSetDefaults(REXUnitsSystemType UnitsSystem)
        {
            Name = "B1";
            Span = UnitsSystem == REXUnitsSystemType.REX_METRIC ? 6.0 : 6.096;
            Count = 1;
        }

        protected override bool OnSave(ref BinaryWriter Data)
        {
            Data.Write(Name);
            Data.Write(Span);
            Data.Write(Count);
            return true;
        }

        protected override bool OnLoad(ref BinaryReader Data)
        {
            Name = Data.ReadString();
            Span = Data.ReadDouble();
            Count = Data.ReadInt32();
            return true;
        }
    }

    /// <summary>
    /// What a run computed: the total length of the beams (metres).
    /// </summary>
    public class Results : REXResults
    {
        public double TotalLength;

        public Results(REXExtension Ext) : base(Ext)
        {
            VersionCurrent = 1;
        }

        protected override bool OnSave(ref BinaryWriter Data)
        {
            Data.Write(TotalLength);
            return true;
        }

        protected override bool OnLoad(ref BinaryReader Data)
        {
            TotalLength = Data.ReadDouble();
            return true;
        }
    }
}
