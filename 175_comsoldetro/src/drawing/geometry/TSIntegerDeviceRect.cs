/*
 * Device rectangle whose position and size can be set from integers. Each setter widens its int
 * argument to the double field inherited from TSDeviceRect. That widening is exact for every int,
 * so the stored values carry no fraction until other code changes them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com;
using com.soldetro;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.drawing.geometry.shared;
using com.soldetro.util.xml;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro
{
	namespace drawing
	{
		namespace geometry
		{
			namespace shared
			{
				[Serializable]
				[SourceFile(null)]
				public class TSIntegerDeviceRect : TSDeviceRect
				{
					private const long serialVersionUID = 1L;

					[MethodImpl(MethodImplOptions.NoInlining)]
					public TSIntegerDeviceRect()
						: base()
					{
					}

					[MethodImpl(MethodImplOptions.NoInlining)]
					public TSIntegerDeviceRect(int i1, int i2, int i3, int i4)
						: base()
					{
						// The arguments are x, y, width and height in that order, the same order
						// setBounds uses.
						x = (double)i1;
						y = (double)i2;
						width = (double)i3;
						height = (double)i4;
					}

					[MethodImpl(MethodImplOptions.NoInlining)]
					public TSIntegerDeviceRect(TSDeviceRectangle tsdr)
						: base(tsdr)
					{
					}

					/// <summary>
					/// Virtual, unlike the single-field setters below, so a subclass can intercept
					/// a full bounds change but not a change to one field.
					/// </summary>
					public virtual void setBounds(int i1, int i2, int i3, int i4)
					{
						x = (double)i1;
						y = (double)i2;
						width = (double)i3;
						height = (double)i4;
					}

					public void setX(int i)
					{
						x = (double)i;
					}

					public void setY(int i)
					{
						y = (double)i;
					}

					public void setWidth(int i)
					{
						width = (double)i;
					}

					public void setHeight(int i)
					{
						height = (double)i;
					}

					[HideFromJava]
					protected TSIntegerDeviceRect(SerializationInfo value0, StreamingContext value1)
						: base(value0, value1)
					{
					}
				}
			}
		}
	}
}
