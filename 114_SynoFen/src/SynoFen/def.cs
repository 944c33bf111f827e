/*
 * Declares the shared vocabulary for layout constraints: a service kind, three callback delegates
 * that all take a sender and LayoutConstraintsEventArgs, and single-member interfaces that each
 * expose one settable constraint value, from alignment and coordinates to a single shape or link.
 * A type can implement several of these interfaces to expose every value it carries.
 */
using System;
using com.soldetro.graph;
namespace SynoFen
{
	/// <summary>
	/// Layout and Labeling start at 1, so a default zero value of this enum matches neither member.
	/// </summary>
	enum Service { Layout = 1, Labeling = 2 };

	public delegate void CheckConstraintFulfillmentCallBack(Object sender, LayoutConstraintsEventArgs args);
	public delegate void CheckConstraintValidityCallBack(Object sender, LayoutConstraintsEventArgs args);
	public delegate void SetConstraintsCallBack(Object sender, LayoutConstraintsEventArgs args);

	public interface HasAlignmentConstraint
	{
		int Alignment { get; set; }
	}

	public interface HasDirectionConstraint
	{
		int Direction { get; set; }
	}

	public interface HasDistanceConstraint
	{
		double Distance { get; set; }
	}

	public interface HasOrientationConstraint
	{
		int Orientation { get; set; }
	}

	public interface HasPriorityConstraint
	{
		int Priority { get; set; }
	}

	public interface HasRadiusConstraint
	{
		double Radius { get; set; }
	}

	public interface HasSpacingConstraint
	{
		double Spacing { get; set; }
	}

	public interface HasXConstraint
	{
		double X { get; set; }
	}

	public interface HasYConstraint
	{
		double Y { get; set; }
	}

	public interface HasSingleShapeConstraint
	{
		DxAPI.Shape getShape();
		void setShape(DxAPI.Shape val);
	}

	public interface HasSingleLinkConstraint
	{
		DxAPI.LinkShape getLink();
		void setLink(DxAPI.LinkShape val);
	}
}
