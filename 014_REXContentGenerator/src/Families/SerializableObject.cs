/*
 * Serializes an object through a versioned, reflection-driven property list. A derived type names
 * its properties per version through GetPropertyStringList. Save writes a "Version" entry followed
 * by each named public property, and Load reads the stored version and sets the properties listed
 * for it. GetObjectData and the deserialization constructor route into Save and Load.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Reflection;

namespace REX.ContentGenerator.Families
{
    [Serializable()]
    public abstract class SerializableObject : ISerializable
    {
        private long CurrentVersion = 5;
        protected long LoadedVersion;

        /// <summary>
        /// Load runs here, before any derived constructor body, so derived constructors run after
        /// the properties have been set and can overwrite them.
        /// </summary>
        protected SerializableObject(SerializationInfo info, StreamingContext context)
        {
            Load(info, context);
        }

        public SerializableObject()
        {
        }

        protected virtual List<string> GetPropertyStringList(long Version)
        {
            return new List<string>();
        }
        public virtual void Save(SerializationInfo info, StreamingContext context)
        {
            SaveVersion(info);
            // Names with no matching public property are skipped. Properties are written, and
            // later set, in list order, and each setter runs with whatever side effects it has.
            foreach (string prop in GetPropertyStringList(CurrentVersion))
            {
                PropertyInfo pi = GetType().GetProperty(prop);
                if (pi != null)
                {
                    object val = pi.GetValue(this, null);
                    info.AddValue(prop, val, pi.PropertyType);
                }               
            }
        }
        public virtual void Load(SerializationInfo info, StreamingContext context)
        {
            LoadVersion(info);
            foreach (string prop in GetPropertyStringList(LoadedVersion))
            {
                PropertyInfo pi = GetType().GetProperty(prop);
                if (pi != null)
                {
                    object val = info.GetValue(prop, pi.PropertyType);
                    pi.SetValue(this, val, null);
                }
            }
        }

        protected void SaveVersion(SerializationInfo info)
        {
            info.AddValue("Version", CurrentVersion);
        }
        protected void LoadVersion(SerializationInfo info)
        {
            LoadedVersion = (long)(info.GetValue("Version", typeof(long)));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Save(info, context);
        }      
    }
}
