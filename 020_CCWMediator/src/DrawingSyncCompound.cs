#define TRACE 

using System.Collections.Generic;
using System.Diagnostics;
using BeldeTia.Contract;

namespace CCWMediator
{
    public class DrawingSyncCompound
    {
        private readonly Dictionary<int, CCWLocationSet> drawingIDToLocation;

        private readonly Dictionary<CCWLocationSet, IEnumerable<int>> locationToDrawingIDMap;

        private readonly Dictionary<CCWLocationSet, int> importedDrawingsMap;

        private readonly int defaultDrawingId;

        public DrawingSyncCompound(Dictionary<int, CCWLocationSet> inMap, int defaultDrawingId)
        {
            this.drawingIDToLocation = inMap;
            this.locationToDrawingIDMap = CCWLocationSetComparer.Revert(inMap);

            importedDrawingsMap = new Dictionary<CCWLocationSet, int>(new CCWLocationSetComparer());
            this.defaultDrawingId = defaultDrawingId;
            if (defaultDrawingId != 0)
            {
                CCWLocationSet targetLocation = null;
                if (this.drawingIDToLocation.TryGetValue(defaultDrawingId, out targetLocation))
                {
                    this.importedDrawingsMap[targetLocation] = defaultDrawingId;
                }
            }
        }

        public int GetDefaultDrawingID()
        {
            return defaultDrawingId;
        }

        // After import, check whether the result reource has been imported or not. 
        // If imported yet, check whether the drawing id is the same of final result set.
        // If yes, import it. 
        // If no, go into next import
        public bool CheckLocationSet(int id, CCWLocationSet set, out int candiate)
        {
            candiate = 0;
            CCWLocationSet targetLocation = null;
            if (id != 0 && this.drawingIDToLocation.TryGetValue(id, out targetLocation))
            {
                if (targetLocation != null && targetLocation.Equals(set))
                {
                    return true;
                }
            }

            int temp = 0;
            if (set != null && this.importedDrawingsMap.TryGetValue(set, out temp))
            {
                candiate = temp;
            }

            return false;
        }

        public void AddLocation(int id, CCWLocationSet locationSet)
        {
            if (this.drawingIDToLocation.ContainsKey(id))
            {
#if DEBUG
                Trace.WriteLine(string.Format("Drawing ID is already imported, pls go check, {0}, from {1}", id, drawingIDToLocation[id]));
#endif
                return;
            }

            if (this.importedDrawingsMap.ContainsKey(locationSet))
            {
#if DEBUG
                Trace.WriteLine(string.Format("LocationSet is already imported, pls go check, {0}, from {1}, with {2}", locationSet, this.importedDrawingsMap[locationSet], id));
#endif
                return;
            }

            this.drawingIDToLocation[id] = locationSet;
            CCWLocationSetComparer.UpdateLocationSetMap(locationToDrawingIDMap, id, locationSet);
            this.importedDrawingsMap[locationSet] = id;
        }
    }
}
