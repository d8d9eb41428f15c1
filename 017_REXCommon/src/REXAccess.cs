/*
 * Forwards each lifecycle call to one access object per host product, held in a dictionary keyed
 * by the product names added in the constructor. The boolean methods combine results with a
 * non-short-circuit AND, so every entry runs even after one returns false. Event and Detach reach
 * only entries that also implement the newer interfaces.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using REX.Common;

namespace REX.Common
{
	public class REXAccess : IREXExtensionAccess3, IREXExtensionAccess2, IREXExtensionAccess
	{
		private REXApplication AppRef;

		/// <summary>
		/// Keys use the default string comparer, so lookups are case-sensitive.
		/// </summary>
		private Dictionary<string, IREXExtensionAccess> interfaces;
		public enum REXAccessEvent {
			LoadRegionalSettings,
			SaveRegionalSettings,
			LoadJournalingData,
			SaveJournalingData
		}

		public REXAccess(REXApplication App)
		{
			interfaces = new Dictionary<string, IREXExtensionAccess> ();
			AppRef = App;                      
			interfaces.Add("Revit", new REXRevitAccess(AppRef));
			interfaces.Add("ASD", new REXASDAccess (AppRef));
			interfaces.Add("Robot", new REXRobotAccess (AppRef));
			interfaces.Add ("Civil3D", new REXCivil3DAccess (AppRef));
			interfaces.Add ("Inventor", new REXInventorAccess (AppRef));
		}

		/// <summary>
		/// Entries lacking IREXExtensionAccess2 don't affect the result, so with none of them it
		/// returns true.
		/// </summary>
		public bool Event(REXAccessEvent Ev)
		{
			bool res = true;
			foreach(String k in interfaces.Keys)
			{
				IREXExtensionAccess2 e = interfaces [k] as IREXExtensionAccess2;
				if(e != null)
				{
					res &= e.Event(Ev);
				}
			}

			return res;
		}

		public void Initialize()
		{
			foreach(string k in interfaces.Keys)
			{
				interfaces [k].Initialize ();
			}
		}

		public bool Create()
		{
			bool res = true;
			foreach(string k in interfaces.Keys)
			{
				res &= interfaces [k].Create ();
			}

			return res;
		}

		public void Update()
		{
			foreach(string k in interfaces.Keys)
			{
				interfaces [k].Update ();
			}
		}

		public bool Destroy()
		{
			bool res = true;
			foreach(string k in interfaces.Keys)
			{
				res &= interfaces [k].Destroy ();
			}

			return res;
		}

		public void Detach()
		{
			foreach(string k in interfaces.Keys)
			{
				IREXExtensionAccess3 e = interfaces [k] as IREXExtensionAccess3;
				if(e != null)
				{
					e.Detach ();
				}
			}
		}

		/// <summary>
		/// Returns null rather than throwing for an unknown name such as "revit".
		/// </summary>
		public IREXExtensionAccess Access(string Interface)
		{
			if (interfaces.ContainsKey (Interface))
				return interfaces [Interface];
			else
				return null;
		}

		/// <summary>
		/// Exposes the live dictionary, so callers who add or remove entries change what every
		/// forwarding method reaches.
		/// </summary>
		public Dictionary<string, IREXExtensionAccess> Interfaces
		{ 
			get
			{
				return interfaces;
			}
		}
	}
}
