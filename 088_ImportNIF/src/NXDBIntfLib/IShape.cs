/*
 * Declares the NXDBIntfLib shape interface: z-order changes, placement by size and pin point, the
 * centre point, and child shapes filtered by kind.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NXDBIntfLib
{
[ComImport]
[Guid("E498C541-5114-11D4-896C-00A0244F7EE4")]
[TypeIdentifier]
public interface IShape : IBaseObject
{
[MethodImpl(MethodImplOptions.InternalCall)]
[DispId(21)]
void MoveToBack();
/// <summary>
/// Units default to millimetres when the caller omits them.
/// </summary>
[MethodImpl(MethodImplOptions.InternalCall)]
[DispId(23)]
void SetPosition([In] double width, [In] double height, [In] double pinX, [In] double pinY, [In] measurementUnits units=measurementUnits.UNITS_OF_MILLIMETERS);
[DispId(25)]
NPoint Center {[MethodImpl(MethodImplOptions.InternalCall)][DispId(25)][return: MarshalAs(UnmanagedType.Interface)]get;}
/// <summary>
/// The filter defaults to ALL_SHAPES, so Shapes with no argument returns every kind of shape.
/// </summary>
[IndexerName("Shapes")]
[DispId(26)]
NCollection this[[In] shapeFilter filter=shapeFilter.ALL_SHAPES] {[MethodImpl(MethodImplOptions.InternalCall)][DispId(26)][return: MarshalAs(UnmanagedType.Interface)]get;}
[MethodImpl(MethodImplOptions.InternalCall)]
[DispId(29)]
int SetZOrder([In] int index);
}
}
