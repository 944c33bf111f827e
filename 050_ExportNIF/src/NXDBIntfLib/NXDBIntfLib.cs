/*
 * Declares the COM interfaces and enums that managed code uses to read device, picture and shape
 * data through IDispatch-style members. Each interface carries a GUID, and every accessor is
 * marked InternalCall, so the runtime's COM interop layer carries out the calls. The
 * TypeIdentifier attributes let the runtime treat these declarations as the same types as any
 * others sharing that GUID or scope and name. Strings cross as BSTRs, and object results are
 * marshaled as COM interface pointers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace NXDBIntfLib
{
	/// <summary>
	/// IDevice inherits the picture members of INObject, so a device object also exposes per-view
	/// pictures. DispIds must match the server's dispatch table, because a wrong number calls a
	/// different member.
	/// </summary>
	[ComImport]
	[Guid("320D1588-6C0B-47BE-B98F-5229CA0830EA")]
	[TypeIdentifier]
	public interface IDevice : INObject
	{
		[DispId(2)]
		string UniqueID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(2)]
			get;
		}

		[DispId(3)]
		string Name
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(3)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			[DispId(3)]
			set;
		}

		/// <summary>
		/// In C# this shows as an indexer, device[0], while COM sees a property named Attributes.
		/// The int flag bRecursive defaults to 0 when the argument is left out.
		/// </summary>
		[IndexerName("Attributes")]
		[DispId(4)]
		NCollection this[[In] int bRecursive = 0]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(4)]
			get;
		}

		[DispId(43)]
		viewID ActiveView
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(43)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[DispId(43)]
			set;
		}

		/// <summary>
		/// SpecialName makes this an accessor of a property that takes a parameter. Omitting bLib
		/// passes 1.
		/// </summary>
		[DispId(45)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[return: MarshalAs(UnmanagedType.Interface)]
		NDevice get_DeviceDefinition([In] int bLib = 1);

		[DispId(54)]
		deviceFilter PlatformType
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(54)]
			get;
		}

		[DispId(57)]
		int IsBundle
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(57)]
			get;
		}

		/// <summary>
		/// Takes a short flag selector and returns an int, so callers test the value rather than a
		/// bool.
		/// </summary>
		[DispId(64)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		int GetHiddenFlag([In] short HiddenFlag);

		[DispId(65)]
		int IsPreConfig
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65)]
			get;
		}
	}
	/// <summary>
	/// get_Picture and set_Picture share DispId 23, so together they form one property indexed by
	/// view. The setter passes the picture by ref, and both default to FRONT_VIEW_ID.
	/// </summary>
	[ComImport]
	[Guid("7C6C02BF-FB80-4228-86D5-14B40B63B9AE")]
	[TypeIdentifier]
	public interface INObject : IBaseObject
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(23)]
		NPicture get_Picture([In] viewID viewID = NXDBIntfLib.viewID.FRONT_VIEW_ID);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(23)]
		void set_Picture([In] [Optional] [DefaultParameterValue(NXDBIntfLib.viewID.FRONT_VIEW_ID)] viewID viewID, [In] [MarshalAs(UnmanagedType.Interface)] ref NPicture pVal);
	}
	[ComImport]
	[TypeIdentifier]
	[Guid("E498C541-5114-11D4-896C-00A0244F7EE4")]
	public interface IShape : IBaseObject
	{
		[DispId(22)]
		int IsComposite
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(22)]
			get;
		}

		[DispId(24)]
		NRect Rect
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(24)]
			get;
		}

		[DispId(25)]
		NPoint Center
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(25)]
			get;
		}

		/// <summary>
		/// COM sees this indexer as Shapes. Omitting the filter requests ALL_SHAPES (15), which
		/// covers every category bit.
		/// </summary>
		[IndexerName("Shapes")]
		[DispId(26)]
		NCollection this[[In] shapeFilter filter = shapeFilter.ALL_SHAPES]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(26)]
			get;
		}

		/// <summary>
		/// Angle units default to DEGREES (1) unless RADIANS (0) is passed.
		/// </summary>
		[DispId(31)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		double get_Angle([In] rotationUnits units = rotationUnits.DEGREES);

		[DispId(32)]
		string XML
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(32)]
			get;
		}

		[DispId(33)]
		int Visible
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(33)]
			get;
		}

		[DispId(27)]
		NObject NObject
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(27)]
			get;
		}

		/// <summary>
		/// The filter selects which shape categories go to the named file, using the same bit
		/// values as the Shapes indexer.
		/// </summary>
		[DispId(28)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		int Export([In][MarshalAs(UnmanagedType.BStr)] string fileName, [In] shapeFilter filter);

		[DispId(34)]
		string Constraints
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(34)]
			get;
		}
	}

	[TypeIdentifier("6eee9414-19c8-40c8-8fe1-da63f6ed3b75", "NXDBIntfLib.constraintType")]
	public enum constraintType
	{
		/// <summary>
		/// LAYOUT follows -1 and so takes 0 implicitly. LAYER is set to 2 explicitly, so no member
		/// has the value 1.
		/// </summary>
		CONSTRAINTTYPE_UNKNOWN = -1,
		CONSTRAINTTYPE_LAYOUT,
		CONSTRAINTTYPE_LAYER = 2
	}

	[TypeIdentifier("6eee9414-19c8-40c8-8fe1-da63f6ed3b75", "NXDBIntfLib.deviceFilter")]
	public enum deviceFilter
	{
		/// <summary>
		/// Members take implicit values 0 to 5 in declaration order, so inserting or reordering
		/// them would change the numbers sent to COM.
		/// </summary>
		PLUGIN_TYPE,
		SOFTWARE_TYPE,
		PIGGYBACK_TYPE,
		CHASSIS_TYPE,
		STANDALONE_TYPE,
		STACK_TYPE
	}
	[TypeIdentifier("6eee9414-19c8-40c8-8fe1-da63f6ed3b75", "NXDBIntfLib.layerType")]
	public enum layerType
	{
		BACKGROUND_LAYER,
		FOREGROUND_LAYER
	}

	[TypeIdentifier("6eee9414-19c8-40c8-8fe1-da63f6ed3b75", "NXDBIntfLib.rotationUnits")]
	public enum rotationUnits
	{
		RADIANS,
		DEGREES
	}

	[TypeIdentifier("6eee9414-19c8-40c8-8fe1-da63f6ed3b75", "NXDBIntfLib.shapeFilter")]
	public enum shapeFilter
	{
		/// <summary>
		/// Each category is a separate bit, so values combine with OR. For example, REGULAR_SHAPES
		/// | TEXT_SHAPES gives 5.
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
		/// <summary>
		/// FRONT_VIEW_ID is 0 and serves as the default view for the picture accessors.
		/// </summary>
		FRONT_VIEW_ID,
		REAR_VIEW_ID,
		SCHEMATIC_VIEW_ID,
		USER1_VIEW_ID,
		USER2_VIEW_ID
	}
}
