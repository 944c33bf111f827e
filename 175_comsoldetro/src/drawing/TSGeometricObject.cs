/*
 * Declares the read side of a graph object's geometry: bounds, width and height, the four sides,
 * rectangle intersection tests and distances. Most members come in two forms, a plain one and one
 * named local, so callers choose between two coordinate frames. Rectangles can be passed either as
 * a TSConstRect or as four doubles.
 */
using IKVM.Runtime;
using com.soldetro.util;

using com.soldetro.graph;
using com.soldetro.drawing.geometry;

namespace com.soldetro.drawing
{
public interface TSGeometricObject : TSAbstractGraphObject
{
   TSConstRect getLocalBounds();
   double getLocalHeight();
   double getLocalWidth();   

   TSConstRect getBounds();
   double getHeight();
   double getWidth();   
   
   double getBottom();
   double getLeft();
   double getRight();
   double getTop();
   double getLocalBottom();
   double getLocalTop();
   double getLocalLeft();
   double getLocalRight();
   
   bool intersects(TSConstRect tscr);
   bool locallyIntersects(TSConstRect tscr);   
   bool intersects(double d1, double d2, double d3, double d4);
   bool locallyIntersects(double d1, double d2, double d3, double d4);
   
   double distanceTo(double d1, double d2, double d3, double d4);
   double localDistanceTo(double d1, double d2, double d3, double d4); 

}
}
