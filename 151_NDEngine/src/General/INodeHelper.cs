/*
 * Extension helpers that turn INode trees into export objects and later find those objects again
 * from device identity data. GetExportedAttributes copies a node's internal attributes and adds a
 * device category. For UI use it also adds the serial number; otherwise it adds an "@"-prefixed
 * connectivity instance id, and the stack id and role readers use that second form. Generate
 * builds Output.Device objects, replacing a compound node by its unused children, and records
 * every created Device and Child against its source node in a caller-supplied mapping.
 * FindMathichingObject then walks those objects and uses the mapping to test each one by serial
 * number or entity instance id.
 */
using Newtonsoft.Json;
using NDEngine.Output;
using NDEngine.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NDEngine.General
{
	public static class INodeHelper
	{
		private const string CONNECTIVITY_INST_ID_ATTR_NAME = "ConnectivityInstId";

		public static Dictionary<string, string> GetExportedAttributes(this INode node, bool bForUI, string category)
		{
			var attrs = node.GetInternalAttributes();


			// A null attribute set yields an empty dictionary, and copying keeps the keys added
			// below out of the dictionary returned by GetInternalAttributes.
			var exportAttributes = attrs != null

					? new Dictionary<string, string>(attrs)

					: new Dictionary<string, string>();

			// An explicit category overrides the node type; with category null and node type
			// "Switch", devCategory is "Switch".
			string devCategory = !string.IsNullOrEmpty(category) ? category : node.GetNodeType();

			// An existing "Device Category" attribute is kept, and "Unknown" in any letter case is
			// never exported.
			if (!string.IsNullOrEmpty(devCategory) && !exportAttributes.ContainsKey("Device Category") && !devCategory.Equals("Unknown", StringComparison.InvariantCultureIgnoreCase))
			{
				exportAttributes["Device Category"] = devCategory;
			}


			if (bForUI)
			{
				if (!string.IsNullOrEmpty(node.SerialNumber))
				{
					exportAttributes["Serial Number"] = node.SerialNumber;
				}
			}
			else
			{
				string connInstId = node.GetConnectivityInstId();

				if (!string.IsNullOrEmpty(connInstId))
				{
					// The key becomes "@ConnectivityInstId".
					exportAttributes["@" + CONNECTIVITY_INST_ID_ATTR_NAME] = connInstId;
				}
			}

			return exportAttributes;
		}
		/// <summary>
		/// The same attribute name with a "." prefix, giving ".ConnectivityInstId".
		/// </summary>
		public static string CONNECTIVITY_INST_ID_ATTR_NAMEDX
		{
			get
			{
				return "." + CONNECTIVITY_INST_ID_ATTR_NAME;
			}
		}

		public static string GetConnectivityInstId(this INode node)
		{
			// Only HierachicalInfo nodes with an entity part yield an id; every other case returns
			// null.
			return (node as HierachicalInfo)?.EntityInfoPart?.InstanceID;
		}

		/// <summary>
		/// Returns null when there is no instance id; otherwise returns the JSON of a
		/// ConnectivityNodeKey holding nodeId and the instance id.
		/// </summary>
		public static string GetConnectivityKey(this INode node, int nodeId)
		{
			string instanceId = node.GetConnectivityInstId();

			if (string.IsNullOrEmpty(instanceId)) return null;

			return JsonConvert.SerializeObject(new ConnectivityNodeKey()
			{
				nodeId = nodeId,
				InstanceId = instanceId,
			});
		}
	
		/// <summary>
		/// Keys on the container's entity instance id, so it needs both a Container and a non-empty
		/// id.
		/// </summary>
		public static string GetConnectivityKey(this InterfaceInfo interfaceInfo, int nodeId)
		{
			if (string.IsNullOrEmpty(interfaceInfo?.Container?.EntityInstanceId)) return null;

			return JsonConvert.SerializeObject(new ConnectivityNodeKey()
			{
				nodeId = nodeId,
				InstanceId = interfaceInfo?.Container?.EntityInstanceId,
			});
		}

		/// <summary>
		/// The property names become the JSON field names, so renaming them changes every key
		/// produced.
		/// </summary>
		private class ConnectivityNodeKey
		{
			public int nodeId { get; set; }

			public string InstanceId { get; set; }
		}

		/// <summary>
		/// Returns null for a null node or for a compound node without Children. Without an export
		/// context every child is kept; otherwise only children not reported as used are kept.
		/// </summary>
		public static IEnumerable<Output.Device> Generate(this INode node, Device device, ExportContext exportContext, Dictionary<object, INode> mapping)
		{
			if (node == null) return null;

			if (node.IsCompound)
			{
				return node?.Children
										?.Where((cur) =>
										{
											IsUsedStatus isUsedStatus = exportContext?.VerifyIfUsed(device, cur);

											return isUsedStatus == null || !isUsedStatus.IsUsed;
										})
										?.Select((cur) =>
										{
											return GenerateDevice(cur, mapping);
										})
										?.ToList();
			}
			else
			{
				return new List<Output.Device>()
								{
									GenerateDevice(node, mapping)
								};
			}
		}

		/// <summary>
		/// Nested nodes become Child objects, and each created object is added to mapping so
		/// FindMathichingObject can test it later.
		/// </summary>
		private static Output.Device GenerateDevice(INode node, Dictionary<object, INode> mapping)
		{
			var dev = new Output.Device()
			{
				name = node.InstanceName,
				productModel = node.ModelName,
				serialNumber = node.SerialNumber,
				positionInParent = node.Position,
				description = node.Description,
				type = node.GetNodeType(),
				ipAddresses = node.GetIPAddresses()?.ToArray(),
				macAddresses = node.GetMACAddresses(true)?.Select(c => c.ToDisplayMACAddress())?.ToArray(),
				children = node.Children?.Select((cur) => GenerateChild(cur, mapping))?.ToArray(),

				stackId = node.GetStackId(),
				stackRole = node.GetStackRole()
			};

			
			mapping?.Add(dev, node);

			return dev;
		}

		
		private static string GetStackId(this INode node)
		{
			var attrs = node.GetExportedAttributes(false, null);
			
			if(attrs != null)
			{
				string stackId = null;
				if (attrs.TryGetValue("@VSS ID", out stackId))
				{
					return stackId;
				}

				if (attrs.TryGetValue("@Stack ID", out stackId))
				{
					return stackId;
				}
			}
		
			return null;	
		}

		/// <summary>
		/// The role keys carry no "@" prefix, and "VSSwitchRole" is checked before "Stack Role".
		/// </summary>
		private static string GetStackRole(this INode node)
		{
			var attrs = node.GetExportedAttributes(false, null);

			if (attrs != null)
			{
				string stackRole = null;
				if (attrs.TryGetValue("VSSwitchRole", out stackRole))
				{
					return stackRole;
				}

				if (attrs.TryGetValue("Stack Role", out stackRole))
				{
					return stackRole;
				}
			}
			return null;
		}

		private static Child GenerateChild(INode node, Dictionary<object, INode> mapping)
		{

			var child = new Child()
			{
				name = node.InstanceName,
				productModel = node.ModelName,
				serialNumber = node.SerialNumber,
				position = node.Position,
				description = node.Description,
				type = node.GetNodeType(),
				children = node.Children?.Select((cur) => GenerateChild(cur, mapping))?.ToArray()
			};

			mapping?.Add(child, node);

			return child;
		}

		public static bool IsMatch(this INode node, Output.DevNodeInfo matchDevInfo)
		{
			// Serials are trimmed and compared case-insensitively, so " abc1 " matches "ABC1"; an
			// empty node serial never matches.
			string nodeSNo = node.SerialNumber?.Trim();
			string snoToMatch = matchDevInfo.SerialNumber?.Trim();

			if (!string.IsNullOrEmpty(nodeSNo) && snoToMatch != null && nodeSNo.Equals(snoToMatch, StringComparison.InvariantCultureIgnoreCase))
			{
				return true;
			}

			var hierNode = node as HierachicalInfo;
			string nodeEntityInstId = hierNode?.EntityInfoPart?.InstanceID;

			// Falls back to an exact, case-sensitive instance id comparison.
			if (!string.IsNullOrEmpty(nodeEntityInstId) && nodeEntityInstId == matchDevInfo.EntityInstanceId)
			{
				return true;
			}

			return false;
		}


		/// <summary>
		/// Searches depth-first and tests each object before its children, returning the first
		/// match. mapping must not be null; objects missing from it are not tested, but their
		/// children are still searched.
		/// </summary>
		public static object FindMathichingObject(this IEnumerable<object> objs, Dictionary<object, INode> mapping, Output.DevNodeInfo matchDevInfo)
		{
			if (matchDevInfo == null || objs == null) return null;

			foreach (var obj in objs)
			{
				INode node = null;
				if (mapping.TryGetValue(obj, out node) && IsMatch(node, matchDevInfo))
				{
					return obj;
				}

				// Only Device and Child objects have children to descend into.
				var children = (obj as Output.Device)?.children?.Select(c => (object)c) ?? (obj as Child)?.children?.Select(c => (object)c);


				if (children != null)
				{
					var foundObj = children.FindMathichingObject(mapping, matchDevInfo);
					if (foundObj != null)
					{
						return foundObj;
					}
				}
			}

			return null;
		}

		//Find the object that matching the connecetivity info
		public static object FindMathichingObject(this IEnumerable<object> objs, Dictionary<object, INode> mapping, Output.InterfaceInfo interfaceInfo)
		{
			// Tries the current node, then the parent, then the container; a null DevNodeInfo
			// returns null, so the search moves on to the next one.
			var obj = objs.FindMathichingObject(mapping, interfaceInfo.Current);

			//if not found, then try find parent
			if (obj == null)
			{
				obj = objs.FindMathichingObject(mapping, interfaceInfo.Parent);
			}

			//if not found, then try find container, if there is.
			if (obj == null)
			{
				obj = objs.FindMathichingObject(mapping, interfaceInfo.Container);
			}

			return obj;
		}
	}
}
