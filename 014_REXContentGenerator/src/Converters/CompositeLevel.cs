/*
 * Holds a tree of XML-like elements in memory. Each node keeps its element tag in level, an
 * optional name, a text value and string attributes. It also keeps a dictionary of children and a
 * back link to its parent. Children are keyed by name, and a second child whose name is already
 * taken is stored under a fresh GUID key, so name lookups only reach the first one. Lookups search
 * direct children by name, attributes or both, while GetChildOfLevel walks the whole subtree.
 * Positional access through GetChild and the indexer counts along the dictionary's enumeration,
 * the same order that foreach over a node uses.
 */
using System.Collections.Generic;
using System;
using System.Collections;

namespace REX.ContentGenerator.Converters
{
    /// <summary>
    /// Class used to save xml case
    /// </summary>
    class CompositeLevel : IEnumerable<CompositeLevel>
    {
        /// <summary>
        /// Back link that GetLevel follows to count depth; AddChild does not set it, so it comes
        /// from the constructor or is assigned by the caller.
        /// </summary>
        public CompositeLevel parent;

        /// <summary>
        /// Keyed by child name, or by a GUID string when that name was already taken (see
        /// AddChild); GetKeyOfChild recovers either kind of key.
        /// </summary>
        private Dictionary<string, CompositeLevel> children;
        public string name; // Level name
        /// <summary>
        /// Element tag of the node, matched by GetChildOfLevel.
        /// </summary>
        public string level;
        public object value;  // Element value -> can be double, string or int
        /// <summary>
        /// Holds every attribute except the name, which lives in the name field; GetAllAttributes
        /// merges the two.
        /// </summary>
        public Dictionary<string, string> Attributes;

        public object Tag; //Add any object use on dev mode

        /// <summary>
        /// Attribute key under which GetAllAttributes exposes the name field.
        /// </summary>
        public static string xmlName = "name";

        public CompositeLevel(CompositeLevel in_parent, string in_level, string in_name)
        {
            this.parent = in_parent;
            this.children = new Dictionary<string, CompositeLevel>();
            this.name = in_name;
            this.level = in_level;
            this.Attributes = new Dictionary<string, string>();
        }

        public Dictionary<string, string> GetAllAttributes()
        {
            // Works on a copy, so adding the name entry never alters Attributes itself.
            Dictionary<string, string> dico = new Dictionary<string, string>(this.Attributes);

            // An explicit name entry already in Attributes wins over the name field; e.g.
            // Attributes {name=A} with name B yields name=A.
            if (!dico.ContainsKey(xmlName))
                dico.Add(xmlName, name);
            return dico;
        }

        /// <summary>
        /// Get child of the index-th child
        /// </summary>
        /// <returns></returns>
        public CompositeLevel GetChild(int i)
        {
            int indey = 0;
            // Rejects an index at or past the child count up front; a negative index passes this
            // check but matches nothing below and yields null.
            if (this.children.Count <= i)
                return null; //Child not found
            foreach (CompositeLevel cl in this)
            {
                if (i == indey)
                    return cl;
                indey++;
            }
            return null;
        }

        /// <summary>
        /// Check if one of the child has the same level
        /// </summary>
        /// <returns></returns>
        public CompositeLevel GetChildOfLevel(string level)
        {
            // The node itself is checked first, so a match returns this. Otherwise children are
            // searched depth-first, and the first hit anywhere in the subtree wins, not only among
            // direct children.
            if (this.level == level)
                return this;
            foreach (CompositeLevel cl in this.children.Values)
            {
                CompositeLevel returned = cl.GetChildOfLevel(level);
                if (returned != null)
                    return returned;
            }
            return null;
        }

        /// <summary>
        /// GetKey of child
        /// </summary>
        /// <returns></returns>
        public string GetKeyOfChild(CompositeLevel child)
        {
            // Fast path for a child stored under its own name. A child that went in under a GUID
            // key fails this test and is found by scanning the keys, and a node that is not a
            // child gets the empty string.
            if (GetChildOfName(child.name) == child)
                return child.name;
            else if (this.children.ContainsValue(child))
            {
                foreach (string key in this.children.Keys)
                    if (this.children[key] == child)
                        return key;
            }
            return "";
        }

        /// <summary>
        /// Check if one of the child has the same name
        /// </summary>
        /// <returns></returns>
        public CompositeLevel GetChildOfName(string in_name)
        {
            CompositeLevel cl;
            if (this.children.TryGetValue(in_name, out cl))
                return cl;
            return null;
        }

        /// <summary>
        /// Check if one of the child has the same name, 
        /// does not care off upper and lower cases
        /// </summary>
        /// <param name="in_name"></param>
        /// <param name="setName2Lower"></param>
        /// <returns></returns>
        public CompositeLevel GetChildOfNameCaseUncensitive(string in_name, bool setName2Lower)
        {
            string used_name;
            if (setName2Lower)
                used_name = in_name.ToLower();
            else
                used_name = in_name;

            // Child names are always lowered, so with setName2Lower false the caller must already
            // pass a lowercase name; e.g. "Beam" then never matches a child named Beam.
            foreach (CompositeLevel cl in this.children.Values)
                if (cl.name.ToLower() == used_name)
                    return cl;
            return null;
        }

        /// <summary>
        /// Check if one of the child has the same attribute
        /// </summary>
        /// <returns></returns>
        public CompositeLevel GetChildOfAttribute(string in_attribute, string name)
        {
            foreach (CompositeLevel cl in this.children.Values)
            {
                // Only Attributes is searched, so the name field is not seen here; the value must
                // match exactly, case included.
                object val = cl.GetAttribute(in_attribute);
                if (val != null && val.ToString() == name)
                    return cl;
            }
            return null;
        }

        /// <summary>
        /// Check if one of the child has the same attribute
        /// </summary>
        /// <returns></returns>
        public CompositeLevel GetChildOfAttributes(Dictionary<string, string> attributes)
        {
            foreach (CompositeLevel cl in this.children.Values)
            {
                bool goodcl = true;
                // Every requested pair must match, while the child may carry extra attributes; an
                // empty dictionary makes the first child match.
                foreach (string key in attributes.Keys)
                {
                    object val = cl.GetAttribute(key);
                    if (val == null || val.ToString() != attributes[key])
                    {
                        goodcl = false;
                        break;
                    }
                }
                if (goodcl)
                    return cl;
            }
            return null;
        }

        /// <summary>
        /// Same test as GetChildOfAttributes, limited to children whose name is equal,
        /// case-sensitive.
        /// </summary>
        public CompositeLevel GetChildOfAttributesAndName(Dictionary<string, string> attributes, string name)
        {
            foreach (CompositeLevel cl in this.children.Values)
                if (cl.name == name)
                {
                    bool goodcl = true;
                    foreach (string key in attributes.Keys)
                    {
                        object val = cl.GetAttribute(key);
                        if (val == null || val.ToString() != attributes[key])
                        {
                            goodcl = false;
                            break;
                        }
                    }
                    if (goodcl)
                        return cl;
                }
            return null;
        }

        public CompositeLevel GetSameChild(CompositeLevel child)
        {
            // The match is one-sided: a candidate counts as the same if it has this name and all
            // of child's attributes, even if it has more of its own.
            return this.GetChildOfAttributesAndName(child.Attributes, child.name);
        }

        public void AddChild(CompositeLevel in_el)
        {
            // Never overwrites: a repeated name goes in under a new GUID key, so both children
            // stay enumerable, but GetChildOfName still returns the first.
            if (!this.children.ContainsKey(in_el.name))
                this.children.Add(in_el.name, in_el);
            else
            {
                Guid guid = Guid.NewGuid();
                this.children.Add(guid.ToString(), in_el);
            }
        }

        public void AddAttribute(string in_name, string in_value)
        {
            // Inserts or replaces the value for the key, so an attribute name is never duplicated.
            if (Attributes.ContainsKey(in_name))
                Attributes[in_name] = in_value;
            else
                Attributes.Add(in_name, in_value);
        }

        public object GetAttribute(string in_name)
        {
            string att;
            if (Attributes.TryGetValue(in_name, out att))
                return att;
            return null;
        }

        public string GetAttributeString(string in_name)
        {
            // A missing attribute and one set to the empty string both come back as "".
            object val = GetAttribute(in_name);
            if (val != null)
                return val.ToString();
            return "";
        }

        public void RemoveChild(string in_name)
        {
            // Removing a key that is not present does nothing.
            children.Remove(in_name);
        }

        public void RemoveChild(CompositeLevel cl)
        {
            string keyOfChild = GetKeyOfChild(cl);
            RemoveChild(keyOfChild);
        }

        public void RemoveChildren()
        {
            children.Clear();
        }

        /// <summary>
        /// Clear all children of CompositeLevel and Dictionnary attached
        /// </summary>
        public void Clear()
        {
            // Descendants are cleared first, so the whole subtree drops its children and
            // attributes, not just this node; name, level and value stay as they were.
            foreach (CompositeLevel cl in children.Values)
                cl.Clear();
            children.Clear();
            Attributes.Clear();
        }

        /// <summary>
        /// Check how many parents up to get level 0 composite level 
        /// </summary>
        /// <returns></returns>
        public int GetLevel()
        {
            // Counts parent links up to the root: a root gives 0, its child 1 and a grandchild 2.
            if (this.parent != null)
                return this.parent.GetLevel() + 1;
            else
                return 0;
        }

        public CompositeLevel this[int i]
        {
            get
            {
                // Starts at -1 so the first child gets index 0. Once the count passes i the loop
                // stops with null, and a negative i returns null on the first child.
                int indey = -1;
                foreach (CompositeLevel cl in this)
                {
                    indey++;
                    if (indey > i)
                        return null;
                    if (indey == i)
                        return cl as CompositeLevel;
                }
                return null;
            }
        }

        public int Count
        {
            get
            {
                // Counts direct children only, not the whole subtree.
                return this.children.Count;
            }
        }

        public virtual string GetName()
        {
            return this.name;
        }

        #region IEnumerable<CompositeLevel> Members

        /// <summary>
        /// Enumerates the children dictionary directly, so adding or removing children inside a
        /// foreach over this node throws InvalidOperationException.
        /// </summary>
        public IEnumerator<CompositeLevel> GetEnumerator()
        {
            return this.children.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.children.Values.GetEnumerator();
        }

        #endregion

    }
}
