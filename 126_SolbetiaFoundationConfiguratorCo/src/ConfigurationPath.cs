using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
	/// <summary>
	/// Pairs where a component sits in the selection tree with where it sits in the physical tree.
	/// </summary>
	[DataContract()]
	public class ConfigurationPath
	{
		#region Properties
		[DataMember()]
		public SelectionTreePath SelectionPath { get; set; }

		[DataMember()]
		public PhysicalTreePath PhysicalPath { get; set; }

		/// <summary>
		/// A general way to pass custom information between the customer and the configurator.
		/// </summary>
		[DataMember()]
		public ICustomData CustomData {get; set; }
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor for the ConfigurationPath
		/// </summary>
		public ConfigurationPath()
		{
			SelectionPath = new SelectionTreePath(false);
			PhysicalPath = new PhysicalTreePath();
		}

		/// <summary>
		/// Full constructor for the ConfigurationPath
		/// </summary>
		/// <param name="selectionPath"></param>
		/// <param name="physicalPath"></param>
		/// <param name="customData"></param>
		public ConfigurationPath(SelectionTreePath selectionPath, PhysicalTreePath physicalPath, ICustomData customData)
		{
			this.SelectionPath = selectionPath;
			this.PhysicalPath = physicalPath;
			this.CustomData = customData;
		}
		#endregion

	
		public ConfigurationPath Clone () 
		{
			// Both paths are cloned but CustomData is shared by reference with the original.
			return new ConfigurationPath(this.SelectionPath.Clone(), this.PhysicalPath.Clone(), this.CustomData);
		}

		public override string ToString()
		{
			return "Selection Path = " + SelectionPath.ToString() + " | Physical Path = " + PhysicalPath.ToString();
		}

		/// <summary>
		/// Creates a new ConfigurationPath from the given one with the additional SelectionNodeDescription added.
		/// </summary>
		/// <param name="description"></param>
		/// <returns></returns>
		public ConfigurationPath CreateChildSelectionPath(SelectionNodeDescription description)
		{
			if (description == null)
				throw new ArgumentNullException("description");
			// Works on a clone so this path is left unchanged.
			ConfigurationPath configurationPath = this.Clone();
			configurationPath.SelectionPath.AddChild(description);
			return configurationPath;
		}

		/// <summary>
		/// Returns the sub selection path between the given positions.
		/// </summary>
		/// <param name="start"></param>
		/// <param name="end"></param>
		/// <returns></returns>
		public SelectionTreePath GetSubSelectionPath(int start, int end)
		{
			return this.SelectionPath.GetSubPath( start, end);
		}
		/// <summary>
		/// Copies the physical path from the given configurationPath overwriting the current one.
		/// </summary>
		/// <param name="configurationPath"></param>
		public void CopyPhysicalPath(ConfigurationPath configurationPath)
		{
			if (configurationPath == null)
				throw new ArgumentNullException("configurationPath");

			this.PhysicalPath = configurationPath.PhysicalPath.Clone();
		}

		/// <summary>
		/// Adds a new child to the physical path.
		/// </summary>
		/// <param name="newNode"></param>
		public void AddPhysicalChild (PhysicalNodeDescription newNode)
		{
			if (newNode == null)
				throw new ArgumentNullException("newNode");
			this.PhysicalPath.AddChild(newNode);
			
		}

		/// <summary>
		/// Returns the predecesor to this selection path in order to get context.
		/// </summary>
		/// <param name="selectionNodeType"></param>
		/// <returns></returns>
		public SelectionTreePath FindSelectionPredecessor(SelectionNodeType selectionNodeType)
		{
			return this.SelectionPath.FindPredecessor(selectionNodeType);
		}

		/// <summary>
		/// Adds a new child to this path
		/// </summary>
		/// <param name="newNode"></param>
		public void AddSelectionChild(SelectionNodeDescription newNode)
		{
			if (newNode == null)
				throw new ArgumentNullException("newNode");
			this.SelectionPath.AddChild(newNode);
			
		}

		/// <summary>
		/// Returns a copy of the path with the latest node removed
		/// </summary>
		/// <returns></returns>
		public ConfigurationPath GetPathWithoutLastNode()
		{
			ConfigurationPath configurationPath = this.Clone();
			configurationPath.SelectionPath.RemoveLastNode();
			// Removes one node from each path, keeping both trees at the same depth when they were
			// aligned.
			configurationPath.PhysicalPath.RemoveLastNode();
			return configurationPath;
		}

		/// <summary>
		/// Gets the last node in the selection path, or null if it is empty
		/// </summary>
		/// <returns></returns>
		public SelectionNodeDescription GetLastSelectionNode()
		{
			if (SelectionPath.Count() > 0)
				return this.SelectionPath.Last();
			else
				return null;
		}

		/// <summary>
		/// Gets the last node in the physcial path
		/// </summary>
		/// <returns></returns>
		public PhysicalNodeDescription GetLastPhysicalNode()
		{
			// Last throws on an empty physical path, unlike GetLastSelectionNode, which returns
			// null.
			return this.PhysicalPath.Last();
		}

		/// <summary>
		/// Returns the selection path without the root node in it.
		/// </summary>
		/// <returns></returns>
		public SelectionTreePath GetRelativeSelectionPath()
		{
			return this.SelectionPath.GetRelativePath();
				
		}
	}

}
