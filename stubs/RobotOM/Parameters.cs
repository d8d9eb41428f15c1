// Stand-in for the structural analysis host's COM API (RobotOM), written from its callers in 017_REXCommon
// (Robot/Parameters/REXParameters): the parameter server of the application, which keeps named text
// parameters per object (by the object's number) in schemas, in memory.
using System.Collections.Generic;

namespace RobotOM
{
    public interface IRobotParamServer
    {
        IRobotParamSchema GetSchema(string Name);
    }

    /// <summary>
    /// The parameter schemas by name (names ignore case); a schema is made empty when first asked for.
    /// </summary>
    public class RobotParamServerClass : IRobotParamServer
    {
        private readonly Dictionary<string, RobotParamSchemaClass> schemas = new Dictionary<string, RobotParamSchemaClass>(System.StringComparer.OrdinalIgnoreCase);

        public IRobotParamSchema GetSchema(string Name)
        {
            RobotParamSchemaClass schema;
            if (!schemas.TryGetValue(Name, out schema))
            {
                schema = new RobotParamSchemaClass();
                schemas.Add(Name, schema);
            }
            return schema;
        }
    }

    public interface IRobotParamSchema
    {
        void GetParam(int Object, string Name, out string Value);
        void SetParam(int Object, string Name, string Value);
    }

    /// <summary>
    /// Text parameters by object number and name.
    /// </summary>
    public class RobotParamSchemaClass : IRobotParamSchema
    {
        private readonly Dictionary<int, Dictionary<string, string>> values = new Dictionary<int, Dictionary<string, string>>();

        /// <summary>
        /// The value last set; a parameter never set on the object reads as empty text.
        /// </summary>
        public void GetParam(int Object, string Name, out string Value)
        {
            Dictionary<string, string> parameters;
            Value = null;
            if (values.TryGetValue(Object, out parameters))
                parameters.TryGetValue(Name, out Value);
            Value = Value ?? "";
        }

        public void SetParam(int Object, string Name, string Value)
        {
            Dictionary<string, string> parameters;
            if (!values.TryGetValue(Object, out parameters))
            {
                parameters = new Dictionary<string, string>();
                values.Add(Object, parameters);
            }
            parameters[Name] = Value;
        }
    }
}
