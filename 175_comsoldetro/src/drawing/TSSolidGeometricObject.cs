/*
 * Extends TSGeometricObject with the write side of geometry for objects that have area. Members
 * set the center, size and bounds, move the object by an offset, and test whether it contains
 * points or rectangles. As in the base interface, most members come in a plain and a local form.
 * getWidth, getHeight, getLocalWidth and getLocalHeight repeat declarations already in
 * TSGeometricObject, and a class implementing both interfaces satisfies each pair with one method.
 */
using IKVM.Runtime;
using com.soldetro.util;

using com.soldetro.graph;
using com.soldetro.drawing.geometry;

namespace com.soldetro.drawing
{
public  interface TSSolidGeometricObject : 
  TSGeometricObject,TSAbstractGraphObject
{
  double getLocalCenterX();
  double getLocalCenterY();
  void setLocalCenter(double d1, double d2);
  double getCenterX();
  double getCenterY();
  void setCenter(double d1, double d2);
  void setLocalSize(double d1, double d2);
  void setBounds(double d1, double d2, double d3, double d4);
  void setSize(double d1, double d2);
  void setHeight(double d);
  void setWidth(double d);

  TSConstPoint getCenter();
  TSConstPoint getLocalCenter();
  void setCenter(TSConstPoint tscp);
  void setLocalCenter(TSConstPoint tscp);
  bool contains(TSConstPoint tscp);

  bool locallyContains(TSConstPoint tscp);
  bool contains(double d1, double d2);
  bool locallyContains(double d1, double d2);
  bool contains(TSConstRect tscr);

  bool locallyContains(TSConstRect tscr);
  bool contains(double d1, double d2, double d3, double d4);
  bool locallyContains(double d1, double d2, double d3, double d4);
  TSConstSize getSize();
  TSConstSize getLocalSize();

  double getWidth();
  double getLocalWidth();
  double getHeight();
  double getLocalHeight();
  void setSize(TSConstSize tscs);
  void setLocalSize(TSConstSize tscs);
  void setLocalWidth(double d);
  void setLocalHeight(double d);
  void setBounds(TSConstRect tscr);
  void setLocalBounds(TSConstRect tscr);
  void setLocalBounds(double d1, double d2, double d3, double d4);
  void moveBy(TSConstSize tscs);
  void moveByLocal(TSConstSize tscs);
  void moveBy(double d1, double d2);
  void moveByLocal(double d1, double d2);

}
}
