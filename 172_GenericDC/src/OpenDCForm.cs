/*
 * Loads ProjectProperties.xml from db/files/favorites beside the executing assembly. For each
 * child named "WorkFlowGrid" it takes the first son, then parses each device under that son
 * against the XML. A device that has a workflow stores its transition map and per-state option
 * lists in the Variable slots "workflow" and "workflowValues". It also gets FieldChangeDC attached
 * to run after its other rules, and its option list is filled from its current value.
 * FieldChangeDC reads those slots later, so this rule must run first.
 */
using ElterixAPI;
using NreAPI;
using System;
using System.IO;
using System.Xml;

namespace GenericDC
{
	internal class OpenDCForm : Rule
	{
		public override int Evaluate()
		{
			String filename;

			var assembly = System.Reflection.Assembly.GetExecutingAssembly();

			if (assembly == null)
			{
				return 0;
			}

			var projectFolderName = assembly.Location;
			// Example: an assembly at /app/GenericDC.dll gives
			// /app/db/files/favorites/ProjectProperties.xml, since the +1 keeps the trailing
			// separator.
			filename = projectFolderName.Remove(projectFolderName.LastIndexOf(Path.DirectorySeparatorChar) + 1) + "db\\files\\favorites\\ProjectProperties.xml".Replace('\\', Path.DirectorySeparatorChar);

			if (File.Exists(filename) == false)
			{
				return 0;
			}

			XmlDocument doc;

			doc = new XmlDocument();

			if (doc == null)
				return 0;

			doc.Load(filename);


			foreach (Device fd in ThisDevice.GetSons(CollectFilter.cfNone))
			{
				if (fd.Name != "WorkFlowGrid")
					continue;

				if (fd == null)
				{
					continue;
				}


				Device de = null;
				// Only the first son of the grid is used; the loop breaks after one item.
				foreach (Device sons in fd.GetSons(CollectFilter.cfNone))
				{
					de = sons;
					break;
				}

				if (de == null)
				{
					continue;
				}


				foreach (Device iDev in de.GetSons(CollectFilter.cfNone))
				{
					bool bIsWorkFlow = false;

					// Seeds the value that FieldChangeDC compares against on its first run.
					iDev.Variable["oldValue"] = iDev.Value;

					var workFlowMap = new System.Collections.Generic.Dictionary<WorkFlowName, WorkFlowTransition>();
					var optionalValues = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
					var parser = new XmlWorkFlowParser();

					// The parser returns false only when the XML has no "fields" element. That
					// stops the whole rule with 0, and devices handled earlier keep their
					// settings.
					if (parser.LoadWorkFlowFile(doc, iDev, ref bIsWorkFlow, ref workFlowMap, ref optionalValues) == false)
					{
						return 0;
					}

					if (bIsWorkFlow == true)
					{
						iDev.Variable["workflow"] = workFlowMap;
						iDev.Variable["workflowValues"] = optionalValues;
						iDev.AddRuleDefenitionInfo("GenericDC.FieldChangeDC", "GenericDC.dll", RuleOrderMode.roAfter, true);


						System.Collections.Generic.List<string> optValues = null;

						// If the current value is null or has no entry, the option list is left as
						// it was.
						if (iDev.Value != null && optionalValues.TryGetValue((string)iDev.Value, out optValues) == true)
						{
							OptionalValue[] values = OptionalValue.CreateArray(optValues.Count);
							for (int i = 0; i < optValues.Count; i++)
							{
								values[i].Caption = optValues[i];
							}

							iDev.OptionalValuesArrayEx = values;
						}
					}
				}
			}
			return 1;
		}
	}




}
