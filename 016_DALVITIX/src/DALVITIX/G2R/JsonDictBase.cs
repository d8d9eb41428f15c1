/*
 * Integer-keyed dictionary that fills itself from the JSON property named by m_cmdName, handing
 * each element to the subclass's AddData override.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json.Linq;

namespace DALVITIX.G2R
{   
    /// <summary>
    /// Base class for dictionaries read from JSON commands
    /// </summary>
  internal class JsonDictBase<T> : Dictionary<int, T>
    {
        protected string m_cmdName; // command name



        internal void ReadRevisedJsonCmd(ref JObject jobj)
        {
            
            try
            {
               JToken jtoken = jobj.GetValue(m_cmdName);

                // An absent command leaves the dictionary unchanged.
                if(jtoken==null)
                {
                    return;
                }
                if (jtoken.Type == JTokenType.Array)
                {
                    foreach (JToken cur in jtoken)
                    {
                        // Errors are caught per element, so one bad array item is logged to the
                        // console and the rest still load; a lone non-array token relies on the
                        // outer catch instead.
                        try
                        {
                            this.AddData(cur);
                        }
                        catch (Exception error)
                        {
                            System.Console.WriteLine(error);
                        }
                    }
                }
                else
                {
                    this.AddData(jtoken);
                }

            }
            catch(Exception error)
            {
                error.ToString();
                System.Console.WriteLine(error);
            }
        }

        /// <summary>
        /// The base version adds nothing and reports success; subclasses override it to parse and
        /// add one entry.
        /// </summary>
        public virtual bool AddData(JToken token)
        {
            return true;
        }
    }
}
