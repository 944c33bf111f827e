/*
 * Packs components made of grid cells onto a shared occupancy grid, each as close to the grid
 * center as it fits. Pack calls PrepareComponent on every component to shuffle its cells and
 * record its bounding box, sorts on a key built from that box, and then calls PlaceComponent in
 * the sorted order. PlaceComponent has TryPlaceComponent search rings around the center, with
 * CanPlaceAt testing each offset and storing it on success. When nothing fits, the grid grows by
 * 20 and ResizeGrid rebuilds occupancy from the components already placed. The result is the
 * offset in each component's second and count fields, made relative to the final center.
 */
using System;
namespace com.soldetro.common
{
    public class GridPacker : global::java.lang.Object
    {
        /// <summary>
        /// Components being packed. The first component.first entries of buckets are its cells, and
        /// second and count hold its column and row offset on the grid.
        /// </summary>
        internal global::com.soldetro.common.ScanState[] components;
        /// <summary>
        /// Bounding box of each component's cells: First and Second are the minimum column and row,
        /// and Third and Fourth are the maximum column and row.
        /// </summary>
        internal global::com.soldetro.common.IndexQuad[] boundingBoxes;
        /// <summary>
        /// Indexed [row][column]. A nonzero byte marks a cell taken by an already placed component.
        /// </summary>
        internal byte[][] occupancy;
        /// <summary>
        /// Kept at gridWidth / 2 and gridHeight / 2 by ResizeGrid. Pack subtracts it at the end, so
        /// the stored offsets become relative to the center.
        /// </summary>
        internal int centerX;
        internal int centerY;
        internal int gridWidth;
        internal int gridHeight;
        /// <summary>
        /// Number of components already on the grid. ResizeGrid re-marks exactly the first
        /// placedCount entries of placementOrder, so this must be current whenever PlaceComponent
        /// grows the grid.
        /// </summary>
        internal int placedCount;
        internal int[] placementOrder;
        /// <summary>
        /// Seeded with 1 in Pack, so the same input gives the same cell shuffles on every run.
        /// </summary>
        internal global::java.util.Random random;
        /// <summary>
        /// Set false by the constructor, and no method of this class changes it. When true, Pack
        /// also saves the packing as a graph.
        /// </summary>
        internal bool debugOutput;
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GridPacker()
        {
            this.debugOutput = false;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Pack(global::com.soldetro.common.ScanState[] componentArray, int componentCount)
        {
            components = componentArray;
            boundingBoxes = new global::com.soldetro.common.IndexQuad[componentCount];
            // Starts with a 100 by 100 grid. With zero placed components, ResizeGrid only
            // allocates the grid and moves the center from 0,0 to 50,50.
            this.ResizeGrid(100, 100, 0);
            this.random = new global::java.util.Random(unchecked((long)(1)));
            {
                int index;
                index = 0;
                while (true)
                {
                    if (index >= componentCount)
                    {
                        break;
                    }
                    // PrepareComponent uses random and boundingBoxes, so it runs only after both
                    // are created above.
                    this.PrepareComponent(index);
                    index++;
                }
            }
            double[] sizes;
            sizes = new double[componentCount];
            this.placementOrder = new int[componentCount];
            int sizeIndex;
            sizeIndex = 0;
            while (true)
            {
                if (sizeIndex >= componentCount)
                {
                    break;
                }
                // The key is the negated half-perimeter of the box, with spans taken without +1.
                // For example, columns 2..5 and rows 1..3 give -(5-2)-(3-1) = -5. Larger boxes
                // therefore get smaller keys.
                sizes[sizeIndex] = -(boundingBoxes[sizeIndex].Third - boundingBoxes[sizeIndex].First) - (boundingBoxes[sizeIndex].Fourth - boundingBoxes[sizeIndex].Second);
                sizeIndex++;
            }

            // The sort fills placementOrder from the keys, and the placing loop below follows that
            // order.
            new global::com.soldetro.service.layout.TSQuickSort().sort(componentCount, sizes, this.placementOrder);
            placedCount = 0;
            while (true)
            {
                if (placedCount >= componentCount)
                {
                    break;
                }
                // placedCount serves as the loop counter, so inside PlaceComponent it equals the
                // number of components already marked on the grid.
                this.PlaceComponent(this.placementOrder[placedCount]);
                placedCount++;
            }

            // Draws every cell as a 90 by 90 node at 100 times its grid position. Each component
            // gets one random color, and each node is named by its component's position in
            // placementOrder. Positions are grid coordinates from before the final centering
            // below.
            if (this.debugOutput)
            {
                global::com.soldetro.drawing.TSDGraphManager manager;
                manager = new global::com.soldetro.drawing.TSDGraphManager();
                global::com.soldetro.util.TSHashMap nodesByCell;
                nodesByCell = new global::com.soldetro.util.TSHashMap();
                global::com.soldetro.drawing.TSDGraph graph;
                graph = ((global::com.soldetro.drawing.TSDGraph)manager.addGraph());
                global::java.util.Random colorRandom;
                // A separate generator, also seeded with 1, gives repeatable colors without
                // disturbing random.
                colorRandom = new global::java.util.Random(unchecked((long)(1)));
                {
                    int componentIndex;
                    componentIndex = 0;
                    while (true)
                    {
                        if (componentIndex >= componentCount)
                        {
                            break;
                        }
                        global::com.soldetro.common.ScanState component;
                        component = components[this.placementOrder[componentIndex]];
                        int red;
                        red = colorRandom.nextInt(256);
                        int green;
                        green = colorRandom.nextInt(256);
                        int blue;
                        blue = colorRandom.nextInt(256);
                        {
                            int cellIndex;
                            cellIndex = 0;
                            while (true)
                            {
                                if (cellIndex >= component.first)
                                {
                                    break;
                                }
                                int x;
                                x = (component.buckets[cellIndex].GetColumn() + component.second);
                                int y;
                                y = (component.buckets[cellIndex].GetRow() + component.count);
                                global::com.soldetro.drawing.TSDNode node;
                                node = ((global::com.soldetro.drawing.TSDNode)graph.addNode());
                                node.setSize(90d, 90d);
                                node.setName(((object)global::java.lang.Integer.valueOf(componentIndex)));
                                node.setCenter(((double)x * 100d), ((double)y * 100d));
                                string color;
                                color = ("" + red + " " + green + " " + blue);
                                node.setAttribute("color", color);
                                // Keyed by cell position, so the neighbor search below can look up
                                // any adjacent cell's node.
                                nodesByCell.put(((object)new global::com.soldetro.util.TSPair(((object)global::java.lang.Integer.valueOf(x)), ((object)global::java.lang.Integer.valueOf(y)))), node);
                                cellIndex++;
                            }
                        }
                        componentIndex++;
                    }
                }

                // Joins each node to same-named nodes among its eight neighbors, so the cells of
                // one component are linked by edges.
                global::java.util.Iterator keys;
                keys = nodesByCell.keySet().iterator();
                while (true)
                {
                    if (keys.hasNext() == false)
                    {
                        break;
                    }
                    global::com.soldetro.util.TSPair cell;
                    cell = ((global::com.soldetro.util.TSPair)keys.next());
                    global::com.soldetro.drawing.TSDNode cellNode;
                    cellNode = ((global::com.soldetro.drawing.TSDNode)nodesByCell.get(cell));
                    int cellX;
                    cellX = ((global::java.lang.Integer)cell.getFirstObject()).intValue();
                    int cellY;
                    cellY = ((global::java.lang.Integer)cell.getSecondObject()).intValue();
                    {
                        for (int dx = -1; dx <= 1; dx++)
                        {
                            {
                                for (int dy = -1; dy <= 1; dy++)
                                {
                                    // Skips dx = dy = 0, which is the cell itself.
                                    if ((global::System.Math.Abs(dx) + global::System.Math.Abs(dy)) > 0)
                                    {
                                        global::com.soldetro.util.TSPair neighborCell;
                                        neighborCell = new global::com.soldetro.util.TSPair(((object)global::java.lang.Integer.valueOf(cellX + dx)), ((object)global::java.lang.Integer.valueOf(cellY + dy)));
                                        if (nodesByCell.get(neighborCell) != null)
                                        {
                                            global::com.soldetro.drawing.TSDNode neighbor;
                                            neighbor = ((global::com.soldetro.drawing.TSDNode)nodesByCell.get(neighborCell));
                                            if (global::System.Object.Equals(neighbor.getName(), cellNode.getName()))
                                            {
                                                // Orthogonal neighbors in the same component are
                                                // always joined. Each such pair is met once from
                                                // each of its two cells.
                                                if ((global::System.Math.Abs(dx) + global::System.Math.Abs(dy)) == 1)
                                                {
                                                    graph.addEdge(cellNode, neighbor);
                                                }
                                                else
                                                {
                                                    // A diagonal pair is joined only when neither of the
                                                    // two cells it shares with orthogonal neighbors is
                                                    // in the same component. For example, (0,0) and
                                                    // (1,1) get a direct edge only if (1,0) and (0,1)
                                                    // both lack a same-named node.
                                                    global::com.soldetro.util.TSPair horizontalCell;
                                                    horizontalCell = new global::com.soldetro.util.TSPair(((object)global::java.lang.Integer.valueOf(cellX + dx)), ((object)global::java.lang.Integer.valueOf(cellY)));
                                                    global::com.soldetro.util.TSPair verticalCell;
                                                    verticalCell = new global::com.soldetro.util.TSPair(((object)global::java.lang.Integer.valueOf(cellX)), ((object)global::java.lang.Integer.valueOf(cellY + dy)));
                                                    global::com.soldetro.drawing.TSDNode horizontalNode;
                                                    horizontalNode = ((global::com.soldetro.drawing.TSDNode)nodesByCell.get(horizontalCell));
                                                    global::com.soldetro.drawing.TSDNode verticalNode;
                                                    verticalNode = ((global::com.soldetro.drawing.TSDNode)nodesByCell.get(verticalCell));
                                                    if (horizontalNode == null || !global::System.Object.Equals(horizontalNode.getName(), cellNode.getName()))
                                                    {
                                                        if (verticalNode == null || !global::System.Object.Equals(verticalNode.getName(), cellNode.getName()))
                                                        {
                                                            graph.addEdge(cellNode, neighbor);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }

                // Counts N up from 1 until packingresultN.tsv does not exist, then saves the graph
                // under the base name packingresultN.
                int fileIndex;
                fileIndex = 0;
                string fileName;
                global::java.io.File file;
                do
                {
                    fileIndex++;
                    fileName = "packingresult" + fileIndex;
                    file = new global::java.io.File(fileName + ".tsv");
                }
                while (file.exists());
                global::com.soldetro.service.layout.TSCommonGraphLayoutHelper.saveGraphManager(manager, fileName);
            }

            {
                int index;
                index = 0;
                while (true)
                {
                    if (index >= componentCount)
                    {
                        break;
                    }
                    // Makes offsets relative to the final center. For example, with centerX 60 and
                    // a column offset of 55, the stored offset becomes -5.
                    components[index].second -= centerX;
                    components[index].count -= centerY;
                    index++;
                }
            }
        }

        /// <summary>
        /// Tries first the offset that puts the component's bounding box in the middle of the grid,
        /// then square rings of growing radius around it. Returns true at the first offset that
        /// fits, which CanPlaceAt has already stored in the component. Returns false if every ring
        /// below gridWidth / 2 fails.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual bool TryPlaceComponent(int componentIndex)
        {
            int placed;
            placed = 0;
            global::com.soldetro.common.ScanState component;
            component = components[componentIndex];
            int startX;
            // Uses integer division of the box's column midpoint. For example, columns 2..6 with
            // centerX 50 give startX = 50 - 4 = 46, which puts the box's middle column on column
            // 50.
            startX = (centerX - ((boundingBoxes[componentIndex].Third + boundingBoxes[componentIndex].First) / 2));
            int startY;
            startY = (centerY - ((boundingBoxes[componentIndex].Fourth + boundingBoxes[componentIndex].Second) / 2));
            if (this.CanPlaceAt(startX, startY, component))
            {
                placed = 1;
            }

            int radius = 1;
            while (true)
            {
                // The radius limit uses gridWidth for both axes. A false result makes
                // PlaceComponent grow the grid and call again.
                if ((radius < (gridWidth / 2)) == false || placed != 0)
                {
                    break;
                }
                int step = -radius;
                while (true)
                {
                    if ((step < radius) == false || placed != 0)
                    {
                        break;
                    }
                    int offset;
                    // As step rises, offset sizes run 0, 1, 1, 2, 2, ... with alternating sign, so
                    // positions near the middle of each ring side are tried first. For example,
                    // radius 2 gives offsets 0, 1, -1, 2. Because (step & 1) is 1 for negative odd
                    // steps, those count as odd too.
                    offset = ((step + radius + 1) / 2);
                    if ((step & 1) != 1)
                    {
                        offset = -offset;
                    }

                    // Each step tries four ring sides in turn: column startX - radius, column
                    // startX + radius, row startY + radius, then row startY - radius. With radius
                    // 1, steps -1 and 0 together cover all eight positions around the start.
                    if (this.CanPlaceAt(-(radius) + startX, -(offset) + startY, component))
                    {
                        placed = 1;
                    }
                    else
                    {
                        if (this.CanPlaceAt(radius + startX, offset + startY, component))
                        {
                            placed = 1;
                        }
                        else
                        {
                            if (this.CanPlaceAt(startX - offset, radius + startY, component))
                            {
                                placed = 1;
                            }
                            else
                            {
                                if (this.CanPlaceAt(offset + startX, -(radius) + startY, component))
                                {
                                    placed = 1;
                                }
                            }
                        }
                    }

                    step++;
                }
                radius++;
            }

            return placed != 0;
        }

        /// <summary>
        /// Allocates a fresh zeroed grid of the given size and moves the center to its middle. It
        /// then shifts the first placedComponents components of placementOrder by the center's move
        /// and re-marks their cells, so they keep their place relative to the center.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void ResizeGrid(int width, int height, int placedComponents)
        {
            occupancy = new byte[height][];
            int row;
            row = 0;
            while (true)
            {
                if (row >= height)
                {
                    break;
                }
                occupancy[row] = new byte[width];
                row++;
            }

            int shiftX;
            // The shift equals the center's move. For example, growing from 100 to 120 moves the
            // center from 50 to 60, so every placed offset gains 10.
            shiftX = (((width / 2)) - centerX);
            int shiftY;
            shiftY = (((height / 2)) - centerY);
            centerX = width / 2;
            centerY = height / 2;
            gridWidth = width;
            gridHeight = height;
            int index;
            index = 0;
            while (true)
            {
                if (index >= placedComponents)
                {
                    break;
                }
                global::com.soldetro.common.ScanState component;
                component = components[placementOrder[index]];
                component.second += shiftX;
                component.count += shiftY;
                int cellIndex;
                cellIndex = 0;
                while (true)
                {
                    if (cellIndex >= component.first)
                    {
                        break;
                    }
                    int x;
                    x = (component.buckets[cellIndex].GetColumn() + component.second);
                    int y;
                    y = (component.buckets[cellIndex].GetRow() + component.count);
                    // A cell that fit the old grid, moved by half of the 20-cell growth, still
                    // lies inside the new grid.
                    occupancy[y][x] = 1;
                    cellIndex++;
                }
                index++;
            }
        }

        /// <summary>
        /// Succeeds only if every cell of the component, moved by the given offset, lies inside the
        /// grid on a free cell, and it stops at the first cell that fails. Only on success does it
        /// write the offset into second and count, so a failed test leaves the component as it was.
        /// A component with no cells always fits.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual bool CanPlaceAt(int offsetX, int offsetY, global::com.soldetro.common.ScanState component)
        {
            int fits;
            fits = 1;
            {
                int cellIndex;
                cellIndex = 0;
                while (true)
                {
                    if (cellIndex >= component.first || fits == 0)
                    {
                        break;
                    }
                    int x;
                    x = (component.buckets[cellIndex].GetColumn() + offsetX);
                    int y;
                    y = (component.buckets[cellIndex].GetRow() + offsetY);
                    if (x < 0 || y < 0 || x >= gridWidth || y >= gridHeight)
                    {
                        fits = 0;
                    }
                    else
                    {
                        if (occupancy[y][x] != 0)
                        {
                            fits = 0;
                        }
                    }

                    cellIndex++;
                }
            }

            if (fits != 0)
            {
                component.second = offsetX;
                component.count = offsetY;
            }

            return fits != 0;
        }

        /// <summary>
        /// Retries TryPlaceComponent, growing both grid dimensions by 20 after each failure. It
        /// then marks the component's cells at the offset that was stored.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void PlaceComponent(int componentIndex)
        {
            global::com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
            global::com.soldetro.common.ScanState component;
            component = components[componentIndex];
            while (true)
            {
                if (this.TryPlaceComponent(componentIndex))
                {
                    break;
                }
                gridWidth += 20;
                gridHeight += 20;
                // placedCount does not yet include this component, so only the earlier components
                // are redrawn. This one is marked below once it fits.
                this.ResizeGrid(gridWidth, gridHeight, placedCount);
            }

            {
                int cellIndex;
                cellIndex = 0;
                while (true)
                {
                    if (cellIndex >= component.first)
                    {
                        break;
                    }
                    int x;
                    x = (component.buckets[cellIndex].GetColumn() + component.second);
                    int y;
                    y = (component.buckets[cellIndex].GetRow() + component.count);
                    // Marking these cells makes every later component avoid them.
                    occupancy[y][x] = 1;
                    cellIndex++;
                }
            }
        }

        /// <summary>
        /// Shuffles the component's cells, resets its offset to 0,0 and computes its bounding box
        /// from the cell columns and rows.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void PrepareComponent(int componentIndex)
        {
            global::com.soldetro.common.ScanState component;
            component = components[componentIndex];
            {
                int cellIndex;
                cellIndex = 0;
                while (true)
                {
                    if (cellIndex >= component.first)
                    {
                        break;
                    }
                    int swapIndex;
                    // Draws the swap index from cellIndex up to component.first - 1. Cell order
                    // changes only how soon CanPlaceAt meets a blocked cell, not whether the
                    // component fits.
                    swapIndex = (((random.nextInt(component.first - cellIndex)) + cellIndex));
                    global::com.soldetro.common.GridCell cell;
                    cell = component.buckets[cellIndex];
                    component.buckets[cellIndex] = component.buckets[swapIndex];
                    component.buckets[swapIndex] = cell;
                    cellIndex++;
                }
            }

            boundingBoxes[componentIndex] = new global::com.soldetro.common.IndexQuad();
            // Minimums start at 1000000 and maximums at 0, and the loop below narrows them by each
            // cell.
            boundingBoxes[componentIndex].First = 1000000;
            boundingBoxes[componentIndex].Second = 1000000;
            boundingBoxes[componentIndex].Third = 0;
            boundingBoxes[componentIndex].Fourth = 0;
            component.second = 0;
            component.count = 0;
            {
                int cellIndex;
                cellIndex = 0;
                while (true)
                {
                    if (cellIndex >= component.first)
                    {
                        break;
                    }
                    if (component.buckets[cellIndex].GetColumn() < boundingBoxes[componentIndex].First)
                    {
                        boundingBoxes[componentIndex].First = component.buckets[cellIndex].GetColumn();
                    }

                    if (component.buckets[cellIndex].GetRow() < boundingBoxes[componentIndex].Second)
                    {
                        boundingBoxes[componentIndex].Second = component.buckets[cellIndex].GetRow();
                    }

                    if (component.buckets[cellIndex].GetColumn() > boundingBoxes[componentIndex].Third)
                    {
                        boundingBoxes[componentIndex].Third = component.buckets[cellIndex].GetColumn();
                    }

                    if (component.buckets[cellIndex].GetRow() > boundingBoxes[componentIndex].Fourth)
                    {
                        boundingBoxes[componentIndex].Fourth = component.buckets[cellIndex].GetRow();
                    }

                    cellIndex++;
                }
            }
        }
    }
}
