/*
 * Places a label around a TSConnector and reports the label's changes to the connector and to the
 * connector's graph. Direction names such as top, bottom, left and right become the proportional
 * and constant offsets kept by TSRectangularObjectLabel, which positions the label from the
 * connector's center and size. The attachment point comes from the connector's shape, or from
 * per-axis clamping when the connector has zero width or height. Moves, resizes and attribute
 * changes are fired as TSDrawingChangeEvent objects, and only when a graph is found and is firing
 * events.
 */
namespace com.soldetro.drawing {
    [System.Serializable]
    public class TSConnectorLabel : TSRectangularObjectLabel {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void InitializeStatics3() {
        }
        private const long SerialVersionUid = 1L;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal TSConnectorLabel()
            : base() {
            
            System.GC.KeepAlive(this);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override com.soldetro.graph.PrinoVan getOwnerGraph() {
            
            com.soldetro.graph.PrinoVanObject owner = getOwner();
            if (owner != null) {
                return owner.getOwnerGraph();
            }
            else {
                return null;
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void setDefaultOffset() {
            // Uses the owning connector's default direction and distance, so the owner must
            // already be set and must be a TSConnector, otherwise the cast or the call fails.
            setLocalOffset(((TSConnector) getOwner()).getDefaultLabelDirection(), ((TSConnector) getOwner()).getDefaultLabelDistance());
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void setLocalOffset(string str, double d) {
            
            // Lowercasing with the English locale keeps the comparison below independent of the
            // current culture, for example the Turkish dotless i.
            string direction = java.lang.String.instancehelper_toLowerCase(str, java.util.Locale.ENGLISH);
            if (direction.Equals(TSConnector.CONNECTOR_BOTTOM)) {
                // Bottom: centered horizontally (proportional 0) on the owner's bottom edge
                // (proportional -1), then d further down. For an owner centered at y = 20 and 10
                // high, d = 4 gives 20 - 5 - 4 = 11.
                setLocalOffset((double) 0f, (double) -1d, (double) 0f, (double) -(d));
            }
            else if (direction.Equals(TSConnector.CONNECTOR_LEFT)) {
                // Left: vertically centered on the owner's left edge, d further left.
                setLocalOffset((double) -1d, (double) 0f, (double) -(d), (double) 0f);
            }
            else if (direction.Equals(TSConnector.CONNECTOR_RIGHT)) {
                // Right: the owner's right edge, d further right.
                setLocalOffset((double) 1f, (double) 0f, (double) d, (double) 0f);
            }
            else if (direction.Equals(TSConnector.CONNECTOR_TOP)) {
                // Top: the owner's top edge, d further up; larger y is up in these local
                // coordinates, as the top and bottom tests in assignCenter show.
                setLocalOffset((double) 0f, (double) 1f, (double) 0f, (double) d);
            }
            else {
                // Any other name falls back to the connector's default direction and distance.
                setDefaultOffset();
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal TSConnectorLabel(com.soldetro.graph.PrinoVanObject tsgo)
            : base() {
            // The owner is set here because getOwnerGraph, the offsets and the attachment point
            // all read through it.
            setOwner(tsgo);
            System.GC.KeepAlive(this);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void setOffset(string str, double d) {
            base.setOffset(str, d);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override com.soldetro.drawing.geometry.TSConstPoint getLocalAttachmentPoint() {
            
            // The owner must be a TSConnector; every branch below reads its shape or its local
            // bounds.
            TSConnector connector = (TSConnector) getOwner();
            com.soldetro.drawing.geometry.TSConstPoint point;
            // A label whose center lies inside the connector's shape attaches at the center of the
            // connector's bounds.
            if (connector.getShape().contains(getLocalCenter(), connector.getLocalCenterX(), connector.getLocalCenterY(), connector.getLocalWidth(), connector.getLocalHeight())) {
                point = connector.getLocalBounds().getCenter();
            }
            else {
                // A connector with zero width or height skips the shape: each axis of the label
                // center is clamped to the connector's extent, and a zero-size axis takes the
                // connector's center. Example: width 0 at x = 5, bottom 0, top 10, label center
                // (8, 14) gives (5, 10).
                if (connector.getLocalWidth() == 0f || connector.getLocalHeight() == 0f) {
                    double x;
                    if (connector.getLocalWidth() == 0f) {
                        x = (double) connector.getLocalCenterX();
                    }
                    else if (getLocalCenterX() - connector.getLocalLeft() <= 0f) {
                        x = (double) connector.getLocalLeft();
                    }
                    else if (getLocalCenterX() - connector.getLocalRight() >= 0f) {
                        x = (double) connector.getLocalRight();
                    }
                    else {
                        x = (double) getLocalCenterX();
                    }
                    double y;
                    if (connector.getLocalHeight() == 0f) {
                        y = (double) connector.getLocalCenterY();
                    }
                    else if (getLocalCenterY() - connector.getLocalBottom() <= 0f) {
                        y = (double) connector.getLocalBottom();
                    }
                    else if (getLocalCenterY() - connector.getLocalTop() >= 0f) {
                        y = (double) connector.getLocalTop();
                    }
                    else {
                        y = (double) getLocalCenterY();
                    }
                    point = new com.soldetro.drawing.geometry.TSConstPoint(x, y);
                }
                else {
                    // Otherwise the shape computes the point from the connector's center and the
                    // label's center, with the shape placed at the connector's center and sized to
                    // its width and height.
                    point = connector.getShape().intersection(connector.getLocalCenterX(), connector.getLocalCenterY(), getLocalCenterX(), getLocalCenterY(), connector.getLocalCenterX(), connector.getLocalCenterY(), connector.getLocalWidth(), connector.getLocalHeight());
                }
            }
            return point;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override void NotifyOwnerMoved(com.soldetro.drawing.geometry.TSConstRect oldBounds) {
            
            // Forwards the label's old and new bounds to the connector only while the label has an
            // owner; an unowned label reports nothing.
            if (isOwned()) {
                TSConnector connector = (TSConnector) getOwner();
                connector.NotifyGraphBoundsMoved(oldBounds, getLocalBounds());
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override void NotifyOwnerResized(com.soldetro.drawing.geometry.TSConstRect oldBounds) {
            
            // Same rule as NotifyOwnerMoved, for size changes.
            if (isOwned()) {
                TSConnector connector = (TSConnector) getOwner();
                connector.NotifyGraphBoundsResized(oldBounds, getLocalBounds());
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override void fireLabelMovedEvent(com.soldetro.drawing.geometry.TSConstRect tscr) {
            
            com.soldetro.graph.PrinoVan graph = getOwnerGraph();
            // Fires only when there is a graph, it is firing events and the center has really
            // moved, so a resize that keeps the center fires nothing here.
            if (graph != null && graph.isFiringEvents() && !getLocalCenter().equals(tscr.getCenter())) {
                com.soldetro.drawing.events.TSDrawingChangeEvent.Initialize();
                com.soldetro.drawing.events.TSDrawingChangeEventData.InitializeType();
                graph.fireEvent(new com.soldetro.drawing.events.TSDrawingChangeEvent(8192L, new com.soldetro.drawing.events.TSDrawingChangeEventData(this, tscr, getLocalBounds())));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override void fireLabelResizedEvent(com.soldetro.drawing.geometry.TSConstRect tscr) {
            
            com.soldetro.graph.PrinoVan graph = getOwnerGraph();
            // Compares sizes only, so a move that keeps the size fires no resize event.
            if (graph != null && graph.isFiringEvents() && !getLocalSize().equals(tscr.getSize())) {
                com.soldetro.drawing.events.TSDrawingChangeEvent.Initialize();
                com.soldetro.drawing.events.TSDrawingChangeEventData.InitializeType();
                graph.fireEvent(new com.soldetro.drawing.events.TSDrawingChangeEvent(131072L, new com.soldetro.drawing.events.TSDrawingChangeEventData(this, tscr, getLocalBounds())));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void setAttribute(string str, object obj) {
            
            object oldValue = getAttributeValue(str);
            // When the old and new values compare equal, the attribute is not set and no event
            // fires.
            if (!com.soldetro.util.TSSystem.equals(oldValue, obj)) {
                base.setAttribute(str, obj);
                com.soldetro.graph.PrinoVan graph = getOwnerGraph();
                if (graph != null && graph.isFiringEvents()) {
                    com.soldetro.drawing.events.TSDrawingChangeEvent.Initialize();
                    com.soldetro.drawing.events.TSDrawingChangeEventData.InitializeType();
                    // The event carries the attribute name with its old value and its new value as
                    // two TSNameValuePair objects.
                    graph.fireEvent(new com.soldetro.drawing.events.TSDrawingChangeEvent(33554432L, new com.soldetro.drawing.events.TSDrawingChangeEventData(this, new com.soldetro.graph.events.TSNameValuePair(str, oldValue), new com.soldetro.graph.events.TSNameValuePair(str, obj))));
                }
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object removeAttribute(string str) {
            
            // The graph is reached through the owner's owner; if either link is null, the
            // attribute is removed without an event.
            com.soldetro.graph.PrinoVan graph = getOwner() == null || getOwner().getOwner() == null ? null : getOwner().getOwner().getOwnerGraph();
            if (graph != null && graph.isFiringEvents()) {
                object removed = base.removeAttribute(str);
                // A null result means nothing was removed, so no event fires; when one does, its
                // new value is null.
                if (removed != null) {
                    com.soldetro.drawing.events.TSDrawingChangeEvent.Initialize();
                    com.soldetro.drawing.events.TSDrawingChangeEventData.InitializeType();
                    graph.fireEvent(new com.soldetro.drawing.events.TSDrawingChangeEvent(33554432L, new com.soldetro.drawing.events.TSDrawingChangeEventData(this, new com.soldetro.graph.events.TSNameValuePair(str, removed), new com.soldetro.graph.events.TSNameValuePair(str, (object) null))));
                }
                return removed;
            }
            else {
                return base.removeAttribute(str);
            }
        }
        
        public override string getTypeObjectKey() {
            return "connectorLabel";
        }

        [IKVM.Attributes.HideFromJavaAttribute]
        static TSConnectorLabel() {
            TSRectangularObjectLabel.InitializeStatics();
        }

        /// <summary>
        /// Deserialization constructor for the serializable type; the data goes straight to the
        /// base class.
        /// </summary>
        [IKVM.Attributes.HideFromJavaAttribute]
        protected TSConnectorLabel(System.Runtime.Serialization.SerializationInfo f, System.Runtime.Serialization.StreamingContext g)
            : base(f, g) {
        }
    }
}
