/*
 * Maps a world rectangle onto a device rectangle with one uniform scale and an offset; a negative
 * y scale flips the world y axis. Most changes follow the same path. First WorldRect or DeviceRect
 * is updated, then ScaleToFitDevice picks the scale. centerWorldInDevice then sets the offsets so
 * the world center lands on the device center, and it grows the world along any axis left with
 * spare room. Both rectangles must exist before the other methods run, and the public constructors
 * ensure this through setDeviceBounds.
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
			[Serializable]
			[SourceFile(null)]
			public class TSTransform : TSBaseTransform
			{
				internal com.soldetro.drawing.geometry.shared.TSDeviceRectangle DeviceRect;

				internal TSRect WorldRect;

				private const long serialVersionUID = 1L;

				[MethodImpl(MethodImplOptions.NoInlining)]
				internal virtual void ScaleToFitDevice()
				{
					// The smaller ratio wins so the whole world fits: with device 800x600 and
					// world 400x100 the ratios are 6 and 2, so the x scale is 2 and the y scale is
					// -2.
					double heightScale = (double)(DeviceRect.getHeight() / WorldRect.getHeight());
					double widthScale = (double)(DeviceRect.getWidth() / WorldRect.getWidth());
					if (heightScale < widthScale)
					{
						setScaleX(heightScale);
						setScaleY(-heightScale);
					}
					else
					{
						setScaleX(widthScale);
						setScaleY(-widthScale);
					}
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void centerWorldInDevice()
				{
					// Offset equals device center minus scale times world center, so the world
					// center maps to the device center; this must run after the scale is set.
					setOffsetX(DeviceRect.getCenterX() - getScaleX() * WorldRect.getCenterX());
					setOffsetY(DeviceRect.getCenterY() - getScaleY() * WorldRect.getCenterY());
					// The world is then stretched on any axis that did not fill the device, so
					// that WorldRect covers exactly the device area; in the 800x600 example the
					// height no longer matches and is reset.
					if (widthToDevice(WorldRect.getWidth()) != DeviceRect.getWidth())
					{
						WorldRect.setWidth(widthToWorld(DeviceRect.getWidth()));
					}
					if (heightToDevice(WorldRect.getHeight()) != DeviceRect.getHeight())
					{
						WorldRect.setHeight(heightToWorld(DeviceRect.getHeight()));
					}
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public override object clone()
				{
					TSTransform result = (TSTransform)base.clone();
					// Both rectangles are copied so the clone and the original can be changed
					// independently.
					result.DeviceRect = new TSDeviceRect(DeviceRect);
					TSRect.Initialize();
					result.WorldRect = new TSRect((TSConstRect)WorldRect);
					return result;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void expandWorldBy(double d1, double d2)
				{
					// The factors multiply the current world size, so a factor of 2 doubles the
					// visible world and halves the scale after refitting.
					setWorldSize((double)(WorldRect.getWidth()) * d1, (double)(WorldRect.getHeight()) * d2);
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public TSTransform(double d1, double d2, double d3, double d4)
				{
					// The scales are set first because setDeviceBounds may call
					// centerWorldInDevice, which reads them.
					setScaleX(1.0);
					setScaleY(-1.0);
					setDeviceBounds((double)d1, (double)d2, (double)d3, (double)d4);
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void fitToDevice(TSConstRect tscr)
				{
					WorldRect.setBounds(tscr);
					// Scaling comes before centering because the offsets are computed from the
					// scale.
					ScaleToFitDevice();
					centerWorldInDevice();
				}

				public virtual TSDeviceRectangle getDeviceBounds()
				{
					// Returns the live rectangle, not a copy; changing it alters this transform's
					// state without any refitting.
					return DeviceRect;
				}

				public virtual TSConstRect getWorldBounds()
				{
					return WorldRect;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void moveWorldBy(double d1, double d2)
				{
					// The scale stays as it is; only the offsets are recomputed.
					WorldRect.moveBy((double)d1, (double)d2);
					centerWorldInDevice();
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void setDeviceBounds(double d1, double d2, double d3, double d4)
				{
					if (DeviceRect == null)
					{
						DeviceRect = new global::com.soldetro.drawing.geometry.shared.TSDeviceRect(d1, d2, d3, d4);
					}
					else
					{
						DeviceRect.setBounds(d1, d2, d3, d4);
					}
					if (WorldRect == null)
					{
						// When no world exists yet, it starts at the origin with the device's
						// width and height.
						WorldRect = new TSRect((double)0f, (double)0f, (double)d3, (double)d4);
						centerWorldInDevice();
					}
					else
					{
						// Otherwise the world keeps its left and top and takes on the new device
						// size at the current scale. The bottom is the top minus the height
						// because world y grows upward. The offsets are not recomputed in this
						// branch.
						WorldRect.setRight((double)(WorldRect.getLeft() + widthToWorld(DeviceRect.getWidth())));
						WorldRect.setBottom((double)(WorldRect.getTop() - heightToWorld(DeviceRect.getHeight())));
					}
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void setWorldSize(double d1, double d2)
				{
					WorldRect.setSize(d1, d2);
					// Refitting may grow one side again so that the world's aspect ratio matches
					// the device.
					fitToDevice(WorldRect);
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public TSTransform(TSDeviceSize tsds)
					: this((double)0f, (double)0f, tsds.getWidth(), tsds.getHeight())
				{
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public TSTransform(TSDeviceRectangle tsdr)
					: this(tsdr.getX(), tsdr.getY(), tsdr.getWidth(), tsdr.getHeight())
				{
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void init()
				{
					setOffsetX(0.0);
					setOffsetY(0.0);
					setScaleX(1.0);
					setScaleY(-1.0);
				}

				[Obsolete]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void setDeviceBounds(int i1, int i2, int i3, int i4)
				{
					setDeviceBounds((double)i1, (double)i2, (double)i3, (double)i4);
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void setDeviceSize(int i1, int i2)
				{
					if (DeviceRect == null)
					{
						// With no device rectangle yet the origin is 0,0; otherwise the current
						// device origin is kept.
						setDeviceBounds((double)0f, (double)0f, (double)i1, (double)i2);
					}
					else
					{
						setDeviceBounds(DeviceRect.getX(), DeviceRect.getY(), (double)i1, (double)i2);
					}
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void setWorldTopLeft(double d1, double d2)
				{
					// Moves by the difference so the world's left and top land on the given point
					// while the size is kept.
					moveWorldBy((double)(d1 - WorldRect.getLeft()), (double)(d2 - WorldRect.getTop()));
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void setWorldBottomLeft(double d1, double d2)
				{
					moveWorldBy((double)(d1 - WorldRect.getLeft()), (double)(d2 - WorldRect.getBottom()));
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void setZoomLevel(double d)
				{
					// Zoom 2 on an 800x600 device makes the world 1600x1200, so both ratios, and
					// therefore the scale, become 0.5.
					setWorldSize((double)DeviceRect.getWidth() * d, (double)(DeviceRect.getHeight()) * d);
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void centerWorldInDevice(TSConstRect tscr)
				{
					WorldRect.setBounds(tscr);
					centerWorldInDevice();
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public override bool equals(object obj)
				{
					if (obj is TSTransform)
					{
						TSTransform other = (TSTransform)obj;
						// Scale and offsets are not compared directly; two transforms match when
						// their device bounds are equal and their world bounds have equal
						// geometry.
						return ((!global::java.lang.Object.instancehelper_equals(DeviceRect, other.getDeviceBounds()) || !WorldRect.equalGeometry(other.getWorldBounds())) ? 0 : 1) != 0;
					}
					return false;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public override int hashCode()
				{
					return global::java.lang.Object.instancehelper_hashCode(DeviceRect) ^ ((TSConstRect)WorldRect).hashCode();
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public override string toString()
				{
					return new global::java.lang.StringBuilder().append("deviceBounds = ").append(getDeviceBounds()).append(", worldBounds = ")
						.append(getWorldBounds())
						.toString();
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public override void copy(object obj)
				{
					base.copy(obj);
					TSTransform other = (TSTransform)obj;
					// Copies into the existing rectangles, so obj must be a TSTransform and both
					// transforms must already hold their rectangles.
					DeviceRect.setBounds(other.DeviceRect);
					WorldRect.setBounds((TSConstRect)other.WorldRect);
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public static TSTransform compose(TSTransform tst, TSExpTransform tset)
				{
					// Works on a clone so tst is left unchanged; a null tset returns a plain copy.
					TSTransform result = (TSTransform)tst.clone();
					if (tset != null)
					{
						// Applies the inverse of tset. A scale of 2 halves the world, which
						// doubles the device scale after refitting, and the world is then shifted
						// against tset's offsets.
						result.expandWorldBy(1.0 / tset.getScaleX(), 1.0 / tset.getScaleY());
						result.moveWorldBy(-tset.getOffsetX(), -tset.getOffsetY());
					}
					return result;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void compose(TSExpTransform tset)
				{
					if (tset != null)
					{
						// Same steps as the static compose, applied to this transform in place.
						expandWorldBy(1.0 / tset.getScaleX(), 1.0 / tset.getScaleY());
						moveWorldBy(-tset.getOffsetX(), -tset.getOffsetY());
					}
				}

				[HideFromJava]
				protected TSTransform(SerializationInfo value0, StreamingContext value1)
					: base(value0, value1)
				{
				}
			}
		}
	}
}
