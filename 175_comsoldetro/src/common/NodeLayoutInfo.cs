using System;

namespace com.soldetro.common
{
	/// <summary>
	/// A group of nodes that is placed as a single entity.
	/// </summary>
	internal class NodeLayoutInfo : java.lang.Object
	{
		/// <summary>
		/// The list of objects in this group.
		/// </summary>
		private java.util.List items;


		/// <summary>
		/// The x coordinate of the group.
		/// </summary>
		private double x;


		/// <summary>
		/// The y coordinate of the group.
		/// </summary>
		private double y;


		/// <summary>
		/// The height of the group.
		/// </summary>
		private double height;


		/// <summary>
		/// The weight of the group.
		/// </summary>
		private double weight;

		internal virtual double GetX()
		{
			return x;
		}

		internal virtual double GetY()
		{
			return y;
		}


		/// <summary>
		/// Constructs an empty group.
		/// </summary>
		internal NodeLayoutInfo()
		{
			// Setup
			x = 0.0;
			// Every numeric field starts at zero, so an unplaced group reports position (0, 0) and
			// no height or weight.
			y = 0.0;
			height = 0.0;
			weight = 0.0;

			// Create
			items = new NodeList();

		}


		/// <summary>
		/// Gets the collection of objects in the group.
		/// </summary>
		/// <returns> The collection of objects in the group. </returns>
		internal virtual java.util.List GetItems()
		{
			// Returns the live list rather than a copy, so callers that add or remove items change
			// this group directly.
			return (items);
		}


		/// <summary>
		/// Sets the x coordinate of the group.
		/// </summary>
		internal virtual void SetX(double f)
		{
			x = f;
		}

		/// <summary>
		/// Copies the coordinates out of the point, so later changes to that point do not move the
		/// group.
		/// </summary>
		internal virtual void SetPosition(com.soldetro.drawing.geometry.TSConstPoint f)
		{
			x = f.getX();
			y = f.getY();
		}


		/// <summary>
		/// Sets the collection of objects in the group.
		/// </summary>
		internal virtual void SetItems(java.util.List f)
		{
			// Replaces the list by reference; the list passed in becomes shared with the caller.
			items = f;
		}


		/// <summary>
		/// Sets the y coordinate of the group.
		/// </summary>
		internal virtual void SetY(double f)
		{
			y = f;
		}


		/// <summary>
		/// Sets the height of the group.
		/// </summary>
		internal virtual void SetHeight(double f)
		{
			height = f;
		}

		internal virtual double GetHeight()
		{
			return height;
		}


		/// <summary>
		/// Sets the weight of the group.
		/// </summary>
		public virtual void SetWeight(double f)
		{
			// The weight is only stored and returned here; nothing in this class reads it.
			weight = f;
		}


		/// <summary>
		/// Gets the weight of the group.
		/// </summary>
		public virtual double GetWeight()
		{
			return weight;
		}


		/// <summary>
		/// Sets the x and y coordinate of the group.
		/// </summary>
		internal virtual void SetPosition(double f, double h)
		{
			x = f;
			y = h;
		}
	}

}
