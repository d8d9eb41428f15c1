// Stand-in for DAO, the MS-Access data access library (a Windows COM library over the Jet engine), written from
// its one caller, 014_REXContentGenerator's REXFamilyFactoryDbRootAdo.GetPropertiesADO (the units and material of
// a catalogue database are read from its properties). There is no Jet engine here: opening a database fails, as the
// library does where the engine is missing, and the caller's own error path answers.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DAO
{
    public class DBEngine
    {
        public Database OpenDatabase(string name)
        {
            throw new COMException("The MS-Access database engine is not available: " + name);
        }
    }

    public class Database
    {
        public List<Property> Properties { get; } = new List<Property>();

        public void Close() { }
    }

    public class Property
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
