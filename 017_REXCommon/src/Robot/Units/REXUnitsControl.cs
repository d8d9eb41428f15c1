/*
 * Copies the open Robot project's unit settings into the framework's unit categories. Setup
 * fetches the project, and SetREXCategories stores it in TempPrj, attaches a handler, asks the
 * engine to set categories for the current product, then detaches the handler and clears the
 * field. The handler reads from TempPrj, so it does nothing outside that window. Each category
 * request names a Robot unit type by name, by a braced list of names or by number, and
 * SetUnitCategory copies that unit's data into the event arguments.
 */
using Autodesk.REX.Framework;
using RobotOM;
using System;
using System.Collections.Generic;

namespace REX.Common.Robot.Units
{
	internal class REXUnitsControl : REXExtensionObject
	{
		private RobotProject TempPrj;

		public REXUnitsControl(REXExtension Ext)
			: base(Ext)
		{
		}

		public bool Setup()
		{
			// The as-cast gives null when the host object is not a RobotApplication, so Setup
			// returns false.
			RobotApplication robotApplication = ThisExtension.Robot.RobotApplication as RobotApplication;
			if (robotApplication == null)
			{
				return false;
			}
			RobotProject project = robotApplication.Project;
			if (project == null)
			{
				return false;
			}
			return SetREXCategories(project);
		}

		public void Update()
		{
			Setup();
		}

		private bool SetREXCategories(RobotProject Prj)
		{
			// TempPrj must be set before SetCategories raises its events, and the handler is
			// attached only for that call.
			TempPrj = Prj;
			ThisContext.Engine.Units.CategoryEventHandler += Units_CategoryEventHandler;
			ThisContext.Engine.Units.SetCategories(ThisContext.Product.Type);
			ThisContext.Engine.Units.CategoryEventHandler -= Units_CategoryEventHandler;
			TempPrj = null;
			return true;
		}

		private void Units_CategoryEventHandler(object sender, ref REXUnitsCategorySettingsEventArgs e)
		{
			try
			{
				if (TempPrj == null)
				{
					return;
				}
				if (e.ExternalUnitId.GetType().Equals(typeof(string)))
				{
					string text = (string)e.ExternalUnitId;
					// A string such as "{A;B}" is stripped of its braces and split into "A" and
					// "B". The first unit fills e itself, each later unit fills a fresh args
					// object, and all their Units strings are joined back into e with semicolons.
					if (text.StartsWith("{"))
					{
						text = text.Replace("{", "").Replace("}", "");
						string[] array = text.Split(';');
						List<REXUnitsCategorySettingsEventArgs> list = new List<REXUnitsCategorySettingsEventArgs>();
						for (int i = 0; i < array.Length; i++)
						{
							object obj = Enum.Parse(typeof(IRobotUnitType), array[i], ignoreCase: true);
							if (!obj.GetType().Equals(typeof(int)) && !obj.GetType().Equals(typeof(IRobotUnitType)))
							{
								continue;
							}
							REXUnitsCategorySettingsEventArgs e2 = e;
							if (i > 0)
							{
								e2 = new REXUnitsCategorySettingsEventArgs();
							}
							SetUnitCategory(TempPrj.Preferences.Units.Get((IRobotUnitType)obj), ref e2);
							if (i > 0)
							{
								list.Add(e2);
							}
						}
						List<string> list2 = new List<string>();
						if (e.Data.ContainsKey("Units"))
						{
							list2.Add((string)e.Data["Units"]);
						}
						for (int j = 0; j < list.Count; j++)
						{
							if (list[j].Data.ContainsKey("Units"))
							{
								list2.Add((string)list[j].Data["Units"]);
							}
						}
						e.Data["Units"] = string.Join(";", list2.ToArray());
						return;
					}
					object obj2 = Enum.Parse(typeof(IRobotUnitType), text, ignoreCase: true);
					if (obj2.GetType().Equals(typeof(int)) || obj2.GetType().Equals(typeof(IRobotUnitType)))
					{
						SetUnitCategory(TempPrj.Preferences.Units.Get((IRobotUnitType)obj2), ref e);
					}
				}
				else
				{
					if (!e.ExternalUnitId.GetType().Equals(typeof(int)))
					{
						return;
					}
					// A numeric id is used only if it equals a defined IRobotUnitType value;
					// otherwise the request is left as it was.
					Array values = Enum.GetValues(typeof(IRobotUnitType));
					foreach (int num in values)
					{
						if (num == (int)e.ExternalUnitId)
						{
							SetUnitCategory(TempPrj.Preferences.Units.Get((IRobotUnitType)num), ref e);
							return;
						}
					}
				}
			}
			catch (Exception Ex)
			{
				// Errors, such as a name that Enum.Parse rejects, are logged at Info level with
				// the category name and swallowed.
				REXLogger.Set("");
				REXLogger.Log(REXLogger.Level.Info, "Setting unit exception!: " + e.Name, Ex);
			}
		}

		private void SetUnitCategory(RobotUnitData UnitData, ref REXUnitsCategorySettingsEventArgs e)
		{
			// Precision arrives as a count of decimals: 3 becomes 1 / 10^3 = 0.001.
			e.Precision = 1.0 / Math.Pow(10.0, UnitData.Precision);
			if (e.Data.ContainsKey("Suffix"))
			{
				e.Data.Remove("Suffix");
			}
			if (e.Data.ContainsKey("Units"))
			{
				e.Data.Remove("Units");
			}
			e.Data.Add("Suffix", "");
			// Complex units carry two names joined by a semicolon, the same separator the handler
			// uses when joining a list.
			if (UnitData is IRobotUnitComplexData robotUnitComplexData)
			{
				e.Data.Add("Units", robotUnitComplexData.Name + ";" + robotUnitComplexData.Name2);
			}
			else
			{
				e.Data.Add("Units", UnitData.Name);
			}
			// Id and Exponential are overwritten only when the request already carried an Id
			// entry.
			if (e.Data.TryGetValue("Id", out var _))
			{
				e.Data.Remove("Id");
				string value = UnitData.Type.ToString();
				e.Data.Add("Id", value);
				e.Exponential = UnitData.E;
			}
		}
	}
}
