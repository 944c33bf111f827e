/*
 * Runnable that, when run, fires a drawing change event carrying the graph manager, oldGraph and
 * newGraph through the manager's event manager. Callers set oldGraph and newGraph on the fields
 * before run is invoked. While the event manager is not firing events, run does nothing and no
 * event is built.
 */
using System;

namespace com.soldetro.drawing
{
    internal class GraphChangeNotifier : java.lang.Object, java.lang.Runnable
    {
        internal TSDGraph oldGraph;

        internal TSDGraph newGraph;

        internal TSDGraphManager graphManager;

        internal GraphChangeNotifier(TSDGraphManager tsdgraphmanager)
        {
            graphManager = tsdgraphmanager;
        }

        public virtual void run()
        {
            if (graphManager.getEventManager().isFiringEvents())
            {
                com.soldetro.drawing.events.TSDrawingChangeEvent.Initialize();
                long eventType = 1L;
                com.soldetro.drawing.events.TSDrawingChangeEventData.InitializeType();
                ((com.soldetro.util.events.TSBaseEventManager)graphManager.getEventManager()).fireEvent((com.soldetro.util.events.TSEvent)new com.soldetro.drawing.events.TSDrawingChangeEvent(eventType, new com.soldetro.drawing.events.TSDrawingChangeEventData((object)graphManager, (object)oldGraph, (object)newGraph)));
            }
        }
    }
}
