/*
 * Positions a label relative to a solid owner object with two offsets per axis: a proportional one
 * in units of the owner's half-size from its center, and a constant one added after it.
 * setLocalOffset stores both and places the center from them. assignCenter works the other way,
 * turning an absolute center back into offsets so the label can follow its owner. Moves and
 * resizes are reported to the owner when the graph asks for geometry notifications, and fired as
 * change events when the graph is firing them.
 */
namespace com.soldetro.drawing {
    [System.Serializable]
    public abstract class TSRectangularObjectLabel : TSLabel {
        protected internal static void InitializeStatics() {
        }
        public abstract override com.soldetro.drawing.geometry.TSConstPoint getLocalAttachmentPoint();
        /// <summary>
        /// In TSConnectorLabel this maps a direction name and a distance onto the four offsets.
        /// </summary>
        public abstract void setLocalOffset(string str, double d);
        /// <summary>
        /// Distance added after the proportional placement, in local units; assignCenter sets it to
        /// how far the center lies beyond the owner's edge, or 0 when the center is inside.
        /// </summary>
        internal double ConstantOffsetX;
        internal double ConstantOffsetY;
        /// <summary>
        /// Fraction of the owner's half-width or half-height from its center: -1 is the left or
        /// bottom edge, 0 the center, 1 the right or top edge. assignCenter keeps it within -1..1;
        /// setLocalOffset stores whatever it is given.
        /// </summary>
        internal double ProportionalOffsetX;
        internal double ProportionalOffsetY;
        private const long SerialVersionUid = 1L;
        public virtual double getLocalConstantOffsetX() {
            return ConstantOffsetX;
        }
        public virtual double getLocalConstantOffsetY() {
            return ConstantOffsetY;
        }
        public virtual double getProportionalOffsetX() {
            return ProportionalOffsetX;
        }
        public virtual double getProportionalOffsetY() {
            return ProportionalOffsetY;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setLocalOffset(double d1, double d2, double d3, double d4) {
            
            // The old bounds are taken before any change so the notification and the event can
            // compare against them.
            com.soldetro.drawing.geometry.TSConstRect oldBounds = getLocalBounds();
            // Parameters are proportional x, y, then constant x, y, while the fields are assigned
            // constant first.
            ConstantOffsetX = (double) d3;
            ConstantOffsetY = (double) d4;
            ProportionalOffsetX = (double) d1;
            ProportionalOffsetY = (double) d2;
            TSSolidGeometricObject owner = (TSSolidGeometricObject) getOwner();
            // The center is set directly, not through assignCenter, so the offsets stay exactly as
            // given and are not re-derived. Example: owner centered at (10, 20) and 40 wide,
            // proportional x 1, constant x 5: x = 10 + 20 + 5 = 35, five units right of the right
            // edge at 30. A missing owner makes this throw.
            center.setLocation(owner.getLocalCenterX() + owner.getLocalWidth() / 2d * ProportionalOffsetX + ConstantOffsetX, owner.getLocalCenterY() + owner.getLocalHeight() / 2d * ProportionalOffsetY + ConstantOffsetY);
            // Owner notification depends on the graph's geometry-change flag; fireLabelMovedEvent
            // checks its own conditions separately.
            if (getOwnerGraph() != null && ((TSDGraph) getOwnerGraph()).isGeometryChangeNotified()) {
                NotifyOwnerMoved(oldBounds);
            }
            fireLabelMovedEvent(oldBounds);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ltShiftBounds() {
            TSSolidGeometricObject owner = (TSSolidGeometricObject) getOwner();
            // Same formula as setLocalOffset, but through assignCenter, which re-derives the
            // offsets from the result. Example: owner center 20, width 40, proportional 0.5,
            // constant 7 gives x = 37, inside the owner, so the offsets become constant 0 and
            // proportional 0.85.
            assignCenter(owner.getLocalCenterX() + getProportionalOffsetX() * owner.getLocalWidth() / 2d + getLocalConstantOffsetX(), owner.getLocalCenterY() + getProportionalOffsetY() * owner.getLocalHeight() / 2d + getLocalConstantOffsetY());
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setDefaultOffset() {
            // The base default puts the label center on the owner's center.
            setLocalOffset((double) 0f, (double) 0f, (double) 0f, (double) 0f);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual com.soldetro.drawing.geometry.TSConstSize getConstantOffset() {
            return getLocalConstantOffset();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual com.soldetro.drawing.geometry.TSConstPoint getProportionalOffset() {
            
            com.soldetro.drawing.geometry.TSConstPoint.NoOp();
            return new com.soldetro.drawing.geometry.TSConstPoint(ProportionalOffsetX, ProportionalOffsetY);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setConstantOffset(double d1, double d2) {
            setLocalConstantOffset((double) d1, (double) d2);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setProportionalOffset(double d1, double d2) {
            // Keeps the current constant offsets and goes through setOffset, so an override of
            // setOffset or setLocalOffset still applies.
            setOffset((double) d1, (double) d2, ConstantOffsetX, ConstantOffsetY);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual bool UpdateCenterFromOffsets() {
            
            TSSolidGeometricObject owner = (TSSolidGeometricObject) getOwner();
            double x = (double) owner.getLocalCenterX();
            double y = (double) owner.getLocalCenterY();
            x = (double) (x + owner.getLocalWidth() * getProportionalOffsetX() / 2d + getLocalConstantOffsetX());
            y = (double) (y + owner.getLocalHeight() * getProportionalOffsetY() / 2d + getLocalConstantOffsetY());
            // Exact comparison: when the recomputed center equals the current one, nothing changes
            // and false is returned.
            if (getLocalCenterX() == x && getLocalCenterY() == y) {
                return false;
            }
            com.soldetro.drawing.geometry.TSConstRect oldBounds = getLocalBounds();
            // assignCenter also re-derives the offsets from this center.
            assignCenter(x, y);
            // Unlike setLocalCenter, the owner is notified without checking the graph's
            // geometry-change flag, and no moved event is fired.
            NotifyOwnerMoved(oldBounds);
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void copy(object obj, bool b) {
            
            base.copy(obj, !(!b));
            // The source must be a TSRectangularObjectLabel, or the cast throws; its offsets are
            // copied after the base copy, and the center is not recomputed here.
            TSRectangularObjectLabel source = (TSRectangularObjectLabel) obj;
            ConstantOffsetX = (double) source.ConstantOffsetX;
            ConstantOffsetY = (double) source.ConstantOffsetY;
            ProportionalOffsetX = (double) source.ProportionalOffsetX;
            ProportionalOffsetY = (double) source.ProportionalOffsetY;
        }

        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Abstract)]
        internal virtual void NotifyOwnerMoved(com.soldetro.drawing.geometry.TSConstRect oldBounds) {
            throw new java.lang.AbstractMethodError("com.soldetro.drawing.TSRectangularObjectLabel.a(Lcom.soldetro.drawing.geometry.TSConstRect;)V");
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void assignCenter(double d1, double d2) {
            
            base.assignCenter((double) d1, (double) d2);
            TSSolidGeometricObject owner = (TSSolidGeometricObject) getOwner();
            if (owner != null) {
                // The offsets are re-derived per axis. Outside the owner, the proportional part
                // snaps to the nearer edge (±1) and the constant part holds the rest; inside, the
                // constant part is 0. Example: owner left 0, right 40, center 20: x = 50 gives
                // constant 10 and proportional 1; x = 30 gives constant 0 and proportional (30 -
                // 20) * 2 / 40 = 0.5.
                if (d1 > owner.getLocalRight()) {
                    ConstantOffsetX = (double) (d1 - owner.getLocalRight());
                    ProportionalOffsetX = 1f;
                }
                else if (d1 < owner.getLocalLeft()) {
                    ConstantOffsetX = (double) (d1 - owner.getLocalLeft());
                    ProportionalOffsetX = (double) -1d;
                }
                else {
                    ConstantOffsetX = 0f;
                    // A zero-width owner would divide by zero, so its proportional part is 0; x is
                    // then on the single edge where left equals right.
                    if (owner.getLocalWidth() == 0f) {
                        ProportionalOffsetX = 0f;
                    }
                    else {
                        ProportionalOffsetX = (double) ((d1 - owner.getLocalCenterX()) * 2d / owner.getLocalWidth());
                    }
                }
                // The y axis follows the same rules, with top the larger value and bottom the
                // smaller.
                if (d2 > owner.getLocalTop()) {
                    ConstantOffsetY = (double) (d2 - owner.getLocalTop());
                    ProportionalOffsetY = 1f;
                }
                else if (d2 < owner.getLocalBottom()) {
                    ConstantOffsetY = (double) (d2 - owner.getLocalBottom());
                    ProportionalOffsetY = (double) -1d;
                }
                else {
                    ConstantOffsetY = 0f;
                    if (owner.getLocalHeight() == 0f) {
                        ProportionalOffsetY = 0f;
                    }
                    else {
                        ProportionalOffsetY = (double) ((d2 - owner.getLocalCenterY()) * 2d / owner.getLocalHeight());
                    }
                }
            }
            else {
                // Without an owner there is nothing to measure from, so all four offsets are
                // cleared.
                ConstantOffsetX = 0f;
                ConstantOffsetY = 0f;
                ProportionalOffsetX = 0f;
                ProportionalOffsetY = 0f;
            }
        }

        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Abstract)]
        internal virtual void NotifyOwnerResized(com.soldetro.drawing.geometry.TSConstRect oldBounds) {
            throw new java.lang.AbstractMethodError("com.soldetro.drawing.TSRectangularObjectLabel.b(Lcom.soldetro.drawing.geometry.TSConstRect;)V");
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal virtual void fireLabelMovedEvent(com.soldetro.drawing.geometry.TSConstRect tscr) {
            
            com.soldetro.graph.PrinoVan graph = getOwnerGraph();
            // No event when there is no graph, when the graph is not firing events, or when the
            // center is unchanged.
            if (graph != null && graph.isFiringEvents() && !getLocalCenter().equals(tscr.getCenter())) {
                com.soldetro.drawing.events.TSDrawingChangeEvent.Initialize();
                com.soldetro.drawing.events.TSDrawingChangeEventData.InitializeType();
                graph.fireEvent(new com.soldetro.drawing.events.TSDrawingChangeEvent(8192L, new com.soldetro.drawing.events.TSDrawingChangeEventData(this, tscr, getLocalBounds())));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal virtual void fireLabelResizedEvent(com.soldetro.drawing.geometry.TSConstRect tscr) {
            
            com.soldetro.graph.PrinoVan graph = getOwnerGraph();
            // Only a change of size fires; a move with an equal size does not.
            if (graph != null && graph.isFiringEvents() && !getLocalSize().equals(tscr.getSize())) {
                com.soldetro.drawing.events.TSDrawingChangeEvent.Initialize();
                com.soldetro.drawing.events.TSDrawingChangeEventData.InitializeType();
                graph.fireEvent(new com.soldetro.drawing.events.TSDrawingChangeEvent(131072L, new com.soldetro.drawing.events.TSDrawingChangeEventData(this, tscr, getLocalBounds())));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override com.soldetro.drawing.geometry.TSConstPoint getAttachmentPoint() {
            
            com.soldetro.drawing.geometry.TSPoint.RunStaticInit();
            // The local point is copied into a TSPoint so the graph transform works on the copy,
            // which is what gets returned; with no graph, local coordinates are returned.
            com.soldetro.drawing.geometry.TSPoint point = new com.soldetro.drawing.geometry.TSPoint(getLocalAttachmentPoint());
            if (getOwnerGraph() != null) {
                ((TSDGraph) getOwnerGraph()).expandedTransformPoint(point);
            }
            return point;
        }
        
        protected internal TSRectangularObjectLabel()
            : base() {
            
            System.GC.KeepAlive(this);
        }
        
        protected internal TSRectangularObjectLabel(com.soldetro.graph.PrinoVanObject tsgo)
            : base() {
            // The owner is set at once because the offset and center computations read through it.
            setOwner(tsgo);
            System.GC.KeepAlive(this);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual com.soldetro.drawing.geometry.TSConstSize getLocalConstantOffset() {
            
            // Each call builds a new size object from the two constant fields.
            return new com.soldetro.drawing.geometry.TSConstSize(ConstantOffsetX, ConstantOffsetY);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setLocalConstantOffset(double d1, double d2) {
            
            // Keeps the current proportional offsets and replaces only the constant ones.
            setLocalOffset(this.ProportionalOffsetX, this.ProportionalOffsetY, d1, d2);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override void resetMembersToDefault() {
            
            base.resetMembersToDefault();
            // After the base reset, the offsets are cleared and the bounds become a box of default
            // size centered on the origin; a default size of 20 by 10 gives -10, -5, 10, 5.
            ConstantOffsetX = 0f;
            ConstantOffsetY = 0f;
            ProportionalOffsetX = 0f;
            ProportionalOffsetY = 0f;
            double halfWidth = (double) (getLocalDefaultWidth() / 2d);
            double halfHeight = (double) (getLocalDefaultHeight() / 2d);
            assignBounds(-halfWidth, -halfHeight, halfWidth, halfHeight);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void setLocalSize(double d1, double d2) {
            
            com.soldetro.drawing.geometry.TSConstRect oldBounds = getLocalBounds();
            assignSize(d1, d2);
            if (getOwnerGraph() != null && ((TSDGraph) getOwnerGraph()).isGeometryChangeNotified()) {
                // The owner is told only when the graph asks for geometry changes;
                // fireLabelResizedEvent fires only if the size really changed.
                NotifyOwnerResized(oldBounds);
            }
            fireLabelResizedEvent(oldBounds);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void setLocalCenter(double d1, double d2) {
            
            com.soldetro.drawing.geometry.TSConstRect oldBounds = getLocalBounds();
            // Goes through assignCenter, so the offsets are re-derived from the new center before
            // the owner is notified.
            assignCenter(d1, d2);
            if (getOwnerGraph() != null && ((TSDGraph) getOwnerGraph()).isGeometryChangeNotified()) {
                NotifyOwnerMoved(oldBounds);
            }
            fireLabelMovedEvent(oldBounds);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setOffset(string str, double d) {
            // The string form forwards to the subclass's direction mapping.
            setLocalOffset(str, d);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setOffset(double d1, double d2, double d3, double d4) {
            setLocalOffset(d1, d2, d3, d4);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual double getAttachmentX() {
            return getAttachmentPoint().getX();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual double getLocalAttachmentX() {
            return getLocalAttachmentPoint().getX();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual double getAttachmentY() {
            return getAttachmentPoint().getY();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual double getLocalAttachmentY() {
            return getLocalAttachmentPoint().getY();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override com.soldetro.drawing.geometry.TSConstPoint getDrawableAttachmentPoint() {
            // Drawing uses the local attachment point, without the graph transform that
            // getAttachmentPoint applies.
            return getLocalAttachmentPoint();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual double getConstantOffsetX() {
            return getLocalConstantOffsetX();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual double getConstantOffsetY() {
            return getLocalConstantOffsetY();
        }

        [IKVM.Attributes.HideFromJavaAttribute]
        static TSRectangularObjectLabel() {
            TSLabel.Initialize();
        }

        [IKVM.Attributes.HideFromJavaAttribute]
        protected TSRectangularObjectLabel(System.Runtime.Serialization.SerializationInfo f, System.Runtime.Serialization.StreamingContext g)
            : base(f, g) {
        }
    }
}
