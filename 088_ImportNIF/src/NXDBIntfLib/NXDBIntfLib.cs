/*
 * Enumerations shared with the NXDBIntfLib COM library, embedded by type identifier.
 */
using System.Runtime.InteropServices;

namespace NXDBIntfLib
{
[TypeIdentifier("6eee9414-19c8-40c8-8fe1-da63f6ed3b75", "NXDBIntfLib.layerType")]
public enum layerType
{
	BACKGROUND_LAYER = 0,
	FOREGROUND_LAYER
}
[TypeIdentifier("6eee9414-19c8-40c8-8fe1-da63f6ed3b75", "NXDBIntfLib.measurementUnits")]
public enum measurementUnits
{
	/// <summary>
	/// The implicit values run from 0 to 8, so UNITS_OF_MILLIMETERS is 4.
	/// </summary>
	UNITS_OF_INCHES,
	UNITS_OF_FEET,
	UNITS_OF_YARDS,
	UNITS_OF_MILES,
	UNITS_OF_MILLIMETERS,
	UNITS_OF_CENTIMETERS,
	UNITS_OF_METERS,
	UNITS_OF_KILOMETERS,
	UNITS_OF_POINTS
}
[TypeIdentifier("6eee9414-19c8-40c8-8fe1-da63f6ed3b75", "NXDBIntfLib.shapeFilter")]
public enum shapeFilter
{
	/// <summary>
	/// Shape kinds are bits that combine with |: ALL_SHAPES is 1 | 2 | 4 | 8 = 15, and NO_SHAPES is
	/// 0.
	/// </summary>
	REGULAR_SHAPES = 1,
	PATH_SHAPES = 2,
	TEXT_SHAPES = 4,
	PICTURE_SHAPES = 8,
	ALL_SHAPES = 15,
	NO_SHAPES = 0
}
[TypeIdentifier("6eee9414-19c8-40c8-8fe1-da63f6ed3b75", "NXDBIntfLib.viewID")]
public enum viewID
{
	FRONT_VIEW_ID = 0,
	REAR_VIEW_ID,
	SCHEMATIC_VIEW_ID,
	USER1_VIEW_ID,
	USER2_VIEW_ID
}
}
