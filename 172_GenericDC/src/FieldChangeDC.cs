/*
 * Runs after a grid cell's value changes. It remembers the new value as the next old value. Unless
 * the root device's ".CheckedIn" attribute is "No", it checks the old-to-new pair against the
 * transition map that OpenDCForm stored on the device. If the pair is allowed, it sets the option
 * list to the states reachable from the new value and marks the root as not checked in.
 */
using System;
using System.Linq;

using ElterixAPI;
using NreAPI;

namespace GenericDC
{
	internal class FieldChangeDC : Rule
	{
		public override int Evaluate()
		{
			string old_val = (string)(base.ThisDevice.Variable["oldValue"]);
			string new_val = (string)(base.ThisDevice.Value);
			// Stored before any early return, so the next evaluation compares against this value
			// on every path.
			base.ThisDevice.Variable["oldValue"] = new_val;

			string is_checked_in = (string)base.RootDevice.GetAttribute(".CheckedIn").Value;

			if (is_checked_in != null && is_checked_in == "No")
				return 1;

			System.Collections.Generic.Dictionary<WorkFlowName, WorkFlowTransition> mapWorkFlowTransitions;

			bool res = false;
			mapWorkFlowTransitions = (System.Collections.Generic.Dictionary<WorkFlowName, WorkFlowTransition>)(base.ThisDevice.Variable["workflow"]);
			// A device that OpenDCForm never gave a workflow has no map here, so the rule returns
			// 0 and leaves options alone.
			if (mapWorkFlowTransitions == null)
				{
				return 0;
				}

			// The "default" reason is looked up first; a transition stored under a named reason
			// matches by its from and to states.
			var key = new WorkFlowName(old_val, new_val, "default");

			WorkFlowTransition wft = null;
			res = mapWorkFlowTransitions.TryGetValue(key, out wft);
			if (res == false)
				res = mapWorkFlowTransitions.Values.Any(t => t.CurrentState == old_val && t.NextState == new_val);
			if (res == false)
				{
				// A change with no matching transition clears the device's option list.
				base.ThisDevice.OptionalValuesArrayEx = null;
				return 1;
				}

			System.Collections.Generic.List<string> newOptionalValues = null;
			res = ((System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>)(base.ThisDevice.Variable["workflowValues"])).TryGetValue(new_val, out newOptionalValues);
			if (res == false)
			{
				base.ThisDevice.OptionalValuesArrayEx = null;
				return 1;
			}

			// A state present in the values map with a null list returns 0 and keeps the current
			// options.
			if (newOptionalValues == null)
				return 0;


			OptionalValue[] values = OptionalValue.CreateArray(newOptionalValues.Count);
			for (int i = 0; i < newOptionalValues.Count; i++)
			{
				values[i].Caption = newOptionalValues[i];
			}

			base.ThisDevice.OptionalValuesArrayEx = values;



			is_checked_in = (string)base.RootDevice.GetAttribute(".CheckedIn").Value;

			// A null attribute value is left unchanged; any value other than "No" is overwritten
			// with "No".
			if (is_checked_in != null && is_checked_in != "No")
				base.RootDevice.GetAttribute(".CheckedIn").Value = "No";

			return 1;
		}
	}
}
