/*
 * Carries the settings of a reinforcement run and moves them in and out of a binary stream. Write
 * lays the fields out with a BinaryWriter in a fixed order, and Read reads them back in the same
 * order, using the leading version number to decide which trailing blocks exist. The REXContext
 * overloads store and fetch that stream in the extension's References under the shared
 * StructureName key, so Write must run before Read can find anything. Set copies another instance
 * by writing it to a fresh stream and reading it back, and the copy constructor duplicates each
 * list so the two objects share no list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Autodesk.REX.Framework;

namespace REX.API.Reinforcement
{
    public class ReinforcementSettings
    {
        /// <summary>
        /// Key under which both REXContext overloads store the serialized stream. It is static and
        /// writable, so changing it moves the storage slot for every instance.
        /// </summary>
        public static string StructureName = "ReinforcementSettings";

        /// <summary>
        /// Written as the first value of every stream. Read does not copy the stored number back
        /// into this field; it only uses it to skip blocks absent from older streams, so raising it
        /// requires a matching gate in Read.
        /// </summary>
        public int Version = 3;

        public string ReinfCode = "";                                                                   // Norma di calcolo

        public List<string> Levels = new List<string>();                                                //Levels in the active model
        public List<int> Indexes = new List<int>();
        public List<string> ElementNames = new List<string>();
        public List<int> ElementIDs = new List<int>();

        public bool IsLongSteelRibbed = true;                                                           // Longitudinal bars need to be ribbed or smooth
        public string LongSteelName = "";                                                               //the name of the main (longitudinal) steel type


        public bool IsTranSteelRibbed = true;                                                           // Transverse bars need to be ribbed or smooth
        public string TranSteelName = "";                                                               //the name of the transverse steel
        public double LongSteelStrength;                                                                //main reinforcement steel strength
        public double TranSteelStrength;                                                                //transverse reinforcement steel strength
        public bool FromRobot;
        public bool IsFreezed;
        /// <summary>
        /// The only instance field left out of the binary layout; Set and the copy constructor
        /// carry it over directly.
        /// </summary>
        public bool ClosestDiam;

        /// <summary>
        /// Each diameter list is written with its own count, so nothing ties the two lengths
        /// together.
        /// </summary>
        public List<double> REXdiams = new List<double>();
        public List<double> ROBOTdiams = new List<double>();

        public bool IsReinfObject;
        public bool IncorrectElement;
        public string WarningMessage = "";

        public List<int> RstBarRebarBarFamilyId = new List<int>();
        public List<int> RstStirRebarBarFamilyId = new List<int>();
        public string BarDbName = "";
        public string ShapeDbName = "";
        public List<string> RsaBarDiamName = new List<string>();
        public List<string> RsaStirDiamName = new List<string>();
        public List<string> RsaBarSteel = new List<string>();
        public List<string> RsaStirSteel = new List<string>();
        public List<string> BarFuncDesc = new List<string>();
        public List<string> StirFuncDesc = new List<string>();
        public string CultureInfoName = "";

        public bool FormworkOnly;

		public ReinforcementSettings()
		{
		}

        /// <summary>
        /// Copies scalar fields and strings by assignment and creates a new list for each list
        /// field, so adding to or removing from a list in either object does not affect the other.
        /// Passing null throws when the first field is read.
        /// </summary>
        public ReinforcementSettings(ReinforcementSettings s)
        {
            Version = s.Version;
            ReinfCode = s.ReinfCode;

            Levels = new List<string>(s.Levels);
            Indexes = new List<int>(s.Indexes);
            ElementNames = new List<string>(s.ElementNames);
            ElementIDs = new List<int>(s.ElementIDs);

            IsLongSteelRibbed = s.IsLongSteelRibbed;
            LongSteelName = s.LongSteelName;
            LongSteelStrength = s.LongSteelStrength;

            IsTranSteelRibbed = s.IsTranSteelRibbed;
            TranSteelName = s.TranSteelName;
            TranSteelStrength = s.TranSteelStrength;

            FromRobot = s.FromRobot;
            IsFreezed = s.IsFreezed;

            ClosestDiam = s.ClosestDiam;
            REXdiams = new List<double>(s.REXdiams);
            ROBOTdiams = new List<double>(s.ROBOTdiams);

            IsReinfObject = s.IsReinfObject;
            IncorrectElement = s.IncorrectElement;
            WarningMessage = s.WarningMessage;

            RstBarRebarBarFamilyId =new List<int>(s.RstBarRebarBarFamilyId);
            RstStirRebarBarFamilyId = new List<int>(s.RstStirRebarBarFamilyId);
            BarDbName = s.BarDbName;
            ShapeDbName = s.ShapeDbName;
            RsaBarDiamName = new List<string>(s.RsaBarDiamName);
            RsaStirDiamName = new List<string>(s.RsaStirDiamName);
            RsaBarSteel = new List<string>(s.RsaBarSteel);
            RsaStirSteel = new List<string>(s.RsaStirSteel);
            BarFuncDesc = new List<string>(s.BarFuncDesc);
            StirFuncDesc = new List<string>(s.StirFuncDesc);

            FormworkOnly =s.FormworkOnly;
            CultureInfoName = s.CultureInfoName;
        }

        /// <summary>
        /// Serializes into a new MemoryStream and, only on success, stores it in References,
        /// replacing any entry already held under StructureName. On failure nothing is stored and
        /// false is returned. The stored stream is left positioned at its end, which does not
        /// matter because the stream Read overload seeks to the start before reading.
        /// </summary>
        public bool Write(ref REXContext REXCtx)
        {
            MemoryStream S = new MemoryStream();
            bool R = Write(ref S);
            if (R)
            {
                if (REXCtx.Extension.References.ContainsKey(StructureName))
                    REXCtx.Extension.References[StructureName] = S;
                else
                    REXCtx.Extension.References.Add(StructureName, S);

                return true;
            }
            return R;
        }

        /// <summary>
        /// Returns false when no entry exists under StructureName. The cast to MemoryStream sits
        /// outside the try block of the stream overload, so an entry of another type throws instead
        /// of returning false.
        /// </summary>
        public bool Read(ref REXContext REXCtx)
        {
            if (REXCtx.Extension.References.ContainsKey(StructureName))
            {
                MemoryStream S = (MemoryStream)REXCtx.Extension.References[StructureName];
                return Read(ref S);
            }
            return false;
        }

        /// <summary>
        /// Round-trips Data through a scratch stream into this instance, reusing this object's
        /// lists: they are cleared and refilled rather than replaced. Version keeps this instance's
        /// value. ClosestDiam is not in the stream layout, so it is copied by hand afterwards.
        /// </summary>
        public void Set(ReinforcementSettings Data)
        {
            MemoryStream S = new MemoryStream();
            Data.Write(ref S);
            Read(ref S);
            ClosestDiam = Data.ClosestDiam;
        }

        /// <summary>
        /// Writes at the stream's current position without seeking, so a caller reusing a stream
        /// appends after existing data. Each list is written as an Int32 count followed by its
        /// items; for example, Levels holding two names becomes the count 2 and then two
        /// length-prefixed strings. Any exception, such as one from a null string field, which
        /// BinaryWriter rejects, is caught and reported as false, and the bytes already written
        /// stay in the stream.
        /// </summary>
        public bool Write(ref MemoryStream Stream)
        {
            try
            {
                // The writer is not disposed, since disposing it would also close the caller's
                // stream.
                BinaryWriter wr = new BinaryWriter(Stream);
                wr.Write(Version);
                wr.Write(ReinfCode);

                wr.Write(Levels.Count);
                for (int i = 0; i < Levels.Count; i++)
                    wr.Write(Levels[i]);

                wr.Write(Indexes.Count);
                for (int i = 0; i < Indexes.Count; i++)
                    wr.Write(Indexes[i]);

                wr.Write(ElementNames.Count);
                for (int i = 0; i < ElementNames.Count; i++)
                    wr.Write(ElementNames[i]);

                wr.Write(ElementIDs.Count);
                for (int i = 0; i < ElementIDs.Count; i++)
                    wr.Write(ElementIDs[i]);

                wr.Write(IsLongSteelRibbed);
                wr.Write(LongSteelName);
                wr.Write(LongSteelStrength);

                wr.Write(IsTranSteelRibbed);
                wr.Write(TranSteelName);
                wr.Write(TranSteelStrength);

                wr.Write(FromRobot);
                wr.Write(IsFreezed);

                wr.Write(IsReinfObject);
                wr.Write(IncorrectElement);
                 
                // CultureInfoName sits here, between IncorrectElement and the diameter lists, and
                // Read expects it at the same spot; moving a field in either method breaks every
                // stored stream.
                wr.Write(CultureInfoName);

                wr.Write(REXdiams.Count);
                foreach (double diam in REXdiams)
                    wr.Write(diam);

                wr.Write(ROBOTdiams.Count);
                foreach (double diam in ROBOTdiams)
                    wr.Write(diam);

                // Everything from here through FormworkOnly is read back only when the stream's
                // version is above 1.
                wr.Write(RstBarRebarBarFamilyId.Count);
                foreach (int BarFamilyId in RstBarRebarBarFamilyId)
                    wr.Write(BarFamilyId);
                wr.Write(RstStirRebarBarFamilyId.Count);
                foreach (int BarFamilyId in RstStirRebarBarFamilyId)
                    wr.Write(BarFamilyId);

                wr.Write(RsaBarDiamName.Count);
                foreach (string BarDiamName in RsaBarDiamName)
                    wr.Write(BarDiamName);
                wr.Write(RsaStirDiamName.Count);
                foreach (string BarDiamName in RsaStirDiamName)
                    wr.Write(BarDiamName);

                wr.Write(RsaBarSteel.Count);
                foreach (string BarStl in RsaBarSteel)
                    wr.Write(BarStl);
                wr.Write(RsaStirSteel.Count);
                foreach (string BarStl in RsaStirSteel)
                    wr.Write(BarStl);

                wr.Write(BarFuncDesc.Count);
                foreach (string Str in BarFuncDesc)
                    wr.Write(Str);
                wr.Write(StirFuncDesc.Count);
                foreach (string Str in StirFuncDesc)
                    wr.Write(Str);

                wr.Write(BarDbName);
                wr.Write(ShapeDbName);
                wr.Write(FormworkOnly);

                // Written last; only streams with a version above 2 have it read back.
                wr.Write(WarningMessage);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Rewinds to the start, so a stream just filled by Write can be passed in directly. Fields
        /// are overwritten as they are read. A truncated or malformed stream raises an exception
        /// that is caught and returns false with the object partly updated: fields read before the
        /// failure hold new values and the rest keep their old ones.
        /// </summary>
        public bool Read(ref MemoryStream Stream)
        {
            try
            {
                Stream.Seek(0, SeekOrigin.Begin);
                BinaryReader rd = new BinaryReader(Stream);
                // A version of 1 stops after ROBOTdiams; 2 adds the block from the family ids
                // through FormworkOnly; 3 or higher also reads WarningMessage.
                int ver = rd.ReadInt32();
                int i;
                ReinfCode = rd.ReadString();

                Levels.Clear();
                int cnt = rd.ReadInt32();
                for (i = 0; i < cnt; i++)
                    Levels.Add(rd.ReadString());

                Indexes.Clear();
                cnt = rd.ReadInt32();
                for (i = 0; i < cnt; i++)
                    Indexes.Add(rd.ReadInt32());

                ElementNames.Clear();
                cnt = rd.ReadInt32();
                for (i = 0; i < cnt; i++)
                    ElementNames.Add(rd.ReadString());

                ElementIDs.Clear();
                cnt = rd.ReadInt32();
                for (i = 0; i < cnt; i++)
                    ElementIDs.Add(rd.ReadInt32());

                IsLongSteelRibbed = rd.ReadBoolean();
                LongSteelName = rd.ReadString();
                LongSteelStrength = rd.ReadDouble();

                IsTranSteelRibbed = rd.ReadBoolean();
                TranSteelName = rd.ReadString();
                TranSteelStrength = rd.ReadDouble();

                FromRobot = rd.ReadBoolean();
                IsFreezed = rd.ReadBoolean();

                IsReinfObject = rd.ReadBoolean();
                IncorrectElement = rd.ReadBoolean();

                CultureInfoName = rd.ReadString();

                REXdiams.Clear();
                cnt = rd.ReadInt32();
                // A zero or negative count leaves the list empty, and the next read starts right
                // after the count.
                if(cnt>0)
                    for (i = 0; i < cnt; i++)
                        REXdiams.Add(rd.ReadDouble());

                ROBOTdiams.Clear();
                cnt = rd.ReadInt32();
                if (cnt > 0)
                    for (i = 0; i < cnt; i++)
                        ROBOTdiams.Add(rd.ReadDouble());

                // For a version 1 stream this block is skipped entirely. Because each Clear call
                // is inside it, the family ids, the name and description lists, BarDbName,
                // ShapeDbName and FormworkOnly all keep the values they held before Read.
                if (ver > 1)
                {
                    RstBarRebarBarFamilyId.Clear();
                    cnt = rd.ReadInt32();
                    if (cnt > 0)
                        for (i = 0; i < cnt; i++)
                            RstBarRebarBarFamilyId.Add(rd.ReadInt32());
                    RstStirRebarBarFamilyId.Clear();
                    cnt = rd.ReadInt32();
                    if (cnt > 0)
                        for (i = 0; i < cnt; i++)
                            RstStirRebarBarFamilyId.Add(rd.ReadInt32());

                    RsaBarDiamName.Clear();
                    cnt = rd.ReadInt32();
                    if (cnt > 0)
                        for (i = 0; i < cnt; i++)
                            RsaBarDiamName.Add(rd.ReadString());
                    RsaStirDiamName.Clear();
                    cnt = rd.ReadInt32();
                    if (cnt > 0)
                        for (i = 0; i < cnt; i++)
                            RsaStirDiamName.Add(rd.ReadString());

                    RsaBarSteel.Clear();
                    cnt = rd.ReadInt32();
                    if (cnt > 0)
                        for (i = 0; i < cnt; i++)
                            RsaBarSteel.Add(rd.ReadString());
                    RsaStirSteel.Clear();
                    cnt = rd.ReadInt32();
                    if (cnt > 0)
                        for (i = 0; i < cnt; i++)
                            RsaStirSteel.Add(rd.ReadString());

                    BarFuncDesc.Clear();
                    cnt = rd.ReadInt32();
                    if (cnt > 0)
                        for (i = 0; i < cnt; i++)
                            BarFuncDesc.Add(rd.ReadString());
                    StirFuncDesc.Clear();
                    cnt = rd.ReadInt32();
                    if (cnt > 0)
                        for (i = 0; i < cnt; i++)
                            StirFuncDesc.Add(rd.ReadString());

                    BarDbName = rd.ReadString();
                    ShapeDbName = rd.ReadString();

                    FormworkOnly =rd.ReadBoolean();
                }

                // For versions 1 and 2, WarningMessage keeps its previous value.
                if(ver>2)
                    WarningMessage = rd.ReadString();

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
