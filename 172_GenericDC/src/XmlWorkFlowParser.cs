/*
 * Reads one device's workflow from the project XML. In the first "fields" element, each child with
 * type="GridField" is searched for a column whose refName equals the device name. Each
 * "transitions" list under that column's "workflow" children goes to CreateTransition. That fills
 * the map passed in and, through CreateOptionalValues, a list of states per from state. Both maps
 * are filled in place.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using NreAPI;

namespace GenericDC
{
	internal class XmlWorkFlowParser
	{
		public bool LoadWorkFlowFile(XmlDocument doc, Device dev, ref bool bIsWorkFlow, ref Dictionary<WorkFlowName, WorkFlowTransition> workFlowMap, ref Dictionary<string, List<string>> optionalValues)
		{
			const string refName = "refName";


			XmlNodeList fields = doc.GetElementsByTagName("fields");

			if (fields == null || fields.Count == 0)
				return false;

			foreach (XmlNode element in fields.Item(0).ChildNodes)
			{
				if (element.Attributes == null)
					continue;

				foreach (XmlAttribute attributeName in element.Attributes)
				{
					if (attributeName.Name == "type" && attributeName.Value == "GridField")
					{
						foreach (XmlNode fieldNode in element.ChildNodes)
						{
							if (fieldNode.Name != "columns")
								continue;

							foreach (XmlNode col in fieldNode.ChildNodes)
							{
								if (col.Attributes == null)
									continue;

								foreach (XmlAttribute xma in col.Attributes)
								{
									if (xma.Name != refName)
										continue;

									if (dev.Name != xma.Value)
										continue;

									foreach (XmlNode wf in col.ChildNodes)
									{
										if (wf.Name != "workflow")
											continue;

										// Set as soon as a matching workflow element exists, even
										// if it holds no transitions.
										bIsWorkFlow = true;


										foreach (XmlNode transitionNode in wf.ChildNodes)
										{
											if (transitionNode.Name != "transitions")
												continue;

											XmlNodeList transitionList = transitionNode.ChildNodes;

											CreateTransition(transitionList, ref workFlowMap, ref optionalValues);

										}
									}
								}
							}
						}
					}
				}
			}

			return true;
		}

		private bool CreateTransition(XmlNodeList transitionList, ref Dictionary<WorkFlowName, WorkFlowTransition> workFlowMap, ref Dictionary<string, List<string>> optionalValues)
		{
			if (transitionList == null)
				return false;

			foreach (XmlNode transitionNode in transitionList)
			{
				if (transitionNode.Attributes == null)
					continue;

				// A missing from or to attribute leaves the state as an empty string.
				var currentState = "";
				var nextState = "";
				var reason = "default";
				var wfActionsList = new List<WorkFlowAction>();


				foreach(XmlAttribute xmlA in transitionNode.Attributes)
				{
					if (xmlA.Name == "from")
					{
						currentState = xmlA.Value;
					}

					if (xmlA.Name == "to")
					{
						nextState = xmlA.Value;
					}
				}
					
				// A from-to-from entry under "default" is added once per from state. Reselecting
				// the current value, for example "Open" to "Open", then passes FieldChangeDC's
				// lookup. Its actions list is empty because it is copied before the child nodes
				// are read.
				var  wfNameLed = new WorkFlowName(currentState, currentState, reason);
				var wftLed = new WorkFlowTransition(currentState, currentState, reason, wfActionsList);
					
				if( workFlowMap.ContainsKey(wfNameLed) == false)
				workFlowMap.Add(wfNameLed, wftLed);

				// Only the states are needed here, so this can run before the reason and actions
				// are read.
				CreateOptionalValues(currentState, nextState, ref optionalValues);

				foreach (XmlNode child in transitionNode.ChildNodes)
				{

				  if (child.Name == "reason")
				  {
				    // The first attribute of the reason element is used whatever its name. A later
				    // reason child overwrites an earlier one.
				    var attribute = child.Attributes.Item(0);
				    if (attribute == null)
				      continue;

				    reason = attribute.Value;
				  }

				   if (child.Name == "actions")
				   {
				     CreateActions(child, ref wfActionsList);
				   }
				}

				var wfName = new WorkFlowName(currentState, nextState, reason);
				var wft = new WorkFlowTransition(currentState, nextState, reason, wfActionsList);
				// Each from, to and reason triple must be unique across the lists, because Add
				// throws on a repeated key.
				workFlowMap.Add(wfName, wft);
			}


			return true;

		}

		private bool CreateActions(XmlNode transitionNode, ref List<WorkFlowAction> wfActionsList)
		{
			if (transitionNode == null)
			{
				return false;
			}

			// Every child node with attributes becomes an action. A missing field or action
			// attribute stays an empty string.
			foreach (XmlNode actionNode in transitionNode.ChildNodes)
			{
				if (actionNode.Attributes == null)
					continue;

				var field = "";
				var action = "";

				foreach(XmlAttribute xma in actionNode.Attributes)
				{
					if (xma.Name == "field")
					{
						field = xma.Value;
					}
					if (xma.Name == "action")
					{
						action = xma.Value;
					}
				}


				WorkFlowAction wfAction = new WorkFlowAction(field, action);
				wfActionsList.Add(wfAction);
			}




			return true;
		}

		/// <summary>
		/// Example: Open to Review, then Open to Closed gives optionalValues["Open"] = [Open,
		/// Review, Closed]. A repeated to state is appended again.
		/// </summary>
		private void CreateOptionalValues(string currentState, string nextState, ref Dictionary<string, List<string>> optionalValues)
		{
			bool alreadyExists;
			List<string> states;

			alreadyExists = optionalValues.TryGetValue(currentState, out states);

			if (states == null)
				states = new List<string>();

			if (states.Contains(currentState) == false)
				states.Add(currentState);

			states.Add(nextState);

			// The stored list is the same object as states, so removing and re-adding just puts it
			// back under the same key.
			if(alreadyExists)
				optionalValues.Remove(currentState);

			optionalValues.Add(currentState, states);

		}
	}

}
