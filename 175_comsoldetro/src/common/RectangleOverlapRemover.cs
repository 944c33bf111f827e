using System;
using Iterator = java.util.Iterator;

namespace com.soldetro.common
{
	/// <summary>
	/// Removes overlaps by moving rectangles apart.
	/// </summary>
	public class RectangleOverlapRemover : com.soldetro.common.AlgorithmBase
	{


		/// <summary>
		/// The distribution ratio.
		/// </summary>
		private double ratio = 1.0;


		/// <summary>
		/// Distributes the given rectangles so that they don't overlap.
		/// </summary>
		private void DistributeRectangles(java.util.List f)
		{
			double totalArea = 0; // total area of rectangles to distribute
			// The 0.01 margin keeps zero-width or zero-height rectangles from having zero area and
			// needing zero cells.
			double a = 0.01; // local var for computation improvement
			// An empty list makes count zero, and then d becomes NaN.
			int count = f.size(); // number of rectangles
			Iterator iterator = f.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.geometry.TSRect irect = (com.soldetro.drawing.geometry.TSRect)iterator.next();
				totalArea += (irect.getWidth() + a) * (irect.getHeight() + a); // set total area
			}

			// calculate d and ay to distribute rectangle 
			double d = Math.Sqrt(totalArea / (count * 16));
			// With ratio 1, c is 1 and the cells are square; a ratio r gives a cell height of r
			// times the cell width, and c = 2 / (1 + r) keeps their average size at d.
			double c = 2 / (1 + ratio);
			double ay = d * ratio * c;
			d *= c;

			Iterator iter = f.iterator();

			ScanState[] states = new ScanState[count];

			int index = 0;
			// iterate over rectangles
			while (iter.hasNext())
			{
				com.soldetro.drawing.geometry.TSRect irect = (com.soldetro.drawing.geometry.TSRect)iter.next();

				int i;
				int j;

				// Number of whole cells needed to cover the rectangle; for a width of 12 with d =
				// 5, that is ceil(12.01 / 5) = 3 columns.
				i = (int)Math.Ceiling((irect.getWidth() + a) / d);
				j = (int)Math.Ceiling((irect.getHeight() + a) / ay);

				states[index] = new ScanState();
				states[index].buckets = new GridCell[i * j];

				int count2 = 0;
				for (int a1 = 0; a1 < j; a1++)
				{
					for (int b = 0; b < i; b++)
					{
						GridCell cell = new GridCell();

						cell.SetColumn(b);
						states[index].buckets[count2] = cell;
						states[index].buckets[count2++].SetRow(a1);
					}
				}
				// Records the cell count, which is i * j, for the packer.
				states[index].first = count2;
				index++;
			}

			GridPacker packer = new GridPacker();
			packer.Pack(states, count);

			index = 0;
			iter = f.iterator(); // reset iterator to head

			// iterate over rectangles
			while (iter.hasNext())
			{
				com.soldetro.drawing.geometry.TSRect irect = (com.soldetro.drawing.geometry.TSRect)iter.next();

				// The packer's grid slot is turned back into coordinates by scaling with the cell
				// size; that point is the rectangle's lower-left corner.
				double newx = (states[index].second * d); // get new x and y position
				double newy = (states[index].count * ay);
				irect.setCenterX(newx + irect.getWidth() / (2));
				irect.setCenterY(newy + irect.getHeight() / (2));
				index++;
			}

		}


		/// <summary>
		/// Inflates the rectangles, spreads them apart and moves the
		/// original rectangles to the new centers.
		/// </summary>
		protected internal override void ExecuteLayout()
		{
			ExtendedSpreadOptions iorprop = (ExtendedSpreadOptions)GetInput();

			double ha = iorprop.GetScale(); // fixed padding
			double va = iorprop.GetVerticalGap(); // relative padding
			// The horizontal gap is used as the distribution ratio, not as a gap.
			ratio = iorprop.GetHorizontalGap(); // distribution ratio

			// build a list of inflated rectangles.
			java.util.List l = iorprop.GetRectangles(); // get list of rectangles

			com.soldetro.util.TSArrayList irl = new com.soldetro.util.TSArrayList(l.size()); // list of inflated rectangles
			Iterator iter = l.iterator();
			while (iter.hasNext())
			{
				com.soldetro.drawing.geometry.TSRect hrect = (com.soldetro.drawing.geometry.TSRect) iter.next(); // item in list of rectangles
				// calculate margins
				double hm = ha + va * hrect.getWidth();
				double vm = ha + va * hrect.getHeight();
				// build inflated rectangle
				irl.add(new com.soldetro.drawing.geometry.TSRect( hrect.getLeft() - hm, hrect.getBottom() - vm, hrect.getRight() + hm, hrect.getTop() + vm));
			}

			// distribute the rectangles
			DistributeRectangles(irl);

			SpreadOptions tsOverlapRemovingLayout = new SpreadOptions();
			// Scale 0 is set because the inflated rectangles already carry the padding.
			tsOverlapRemovingLayout.SetScale(0.0);
			tsOverlapRemovingLayout.SetRectangles(irl);

			RectPackingLayout packingLayout = new RectPackingLayout();
			packingLayout.Initialize(tsOverlapRemovingLayout);

			// perform the layout
			packingLayout.Run();
			packingLayout.Run();

			// update the drawing
			Iterator iter2 = irl.iterator();
			Iterator iter3 = l.iterator();
			// The inflated list was built in the same order as the input list, so the two
			// iterators stay paired.
			while (iter3.hasNext())
			{
				com.soldetro.drawing.geometry.TSRect hrect = (com.soldetro.drawing.geometry.TSRect)iter3.next();
				com.soldetro.drawing.geometry.TSRect nrect = (com.soldetro.drawing.geometry.TSRect)iter2.next();
				// update the original rectangles
				hrect.setCenterX(nrect.getCenterX());
				hrect.setCenterY(nrect.getCenterY());
			}


		}
	}

}
