/*
 * Mutable rectangle over the Left, Bottom, Right and Top sides inherited from TSConstRect, with
 * Bottom below Top as the merge methods assume. The merge overloads grow it outward to cover a
 * rectangle or point and report whether any side moved; moveBy shifts it, setCenter moves it with
 * size kept, setWidth, setHeight and setSize resize it about its current center, and rotate turns
 * it a quarter turn about the origin.
 */
namespace com.soldetro.drawing.geometry { 
[global::System.Serializable()]
public class TSRect : global::com.soldetro.drawing.geometry.TSConstRect {
	/// <summary>Class-initialisation hook the converted callers call: calling it runs the static constructor.</summary>
	public static void Initialize() { }

    #region Private Constants
    private const long serialVersionUID = 1L;
    #endregion
    
    #region Constructors
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public TSRect(global::com.soldetro.drawing.geometry.TSConstRect tscr) : 
            base(tscr) {
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public TSRect(global::com.soldetro.drawing.geometry.TSConstPoint tscp1, global::com.soldetro.drawing.geometry.TSConstPoint tscp2) : 
            base(tscp1, tscp2) {
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public TSRect(double d1, double d2, double d3, double d4) : 
            base(d1, d2, d3, d4) {
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public TSRect() {
    }
    
    /// <summary>
    /// Deserialization constructor; TSRect adds no fields, so everything is handed to TSConstRect.
    /// </summary>
    protected TSRect(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
            base(info, context) {
    }
    #endregion
    
    #region Methods
    
    /// <summary>
    /// Moves each side outward only, never inward, and returns true if any side changed; a null
    /// rectangle returns false with no change. Example: sides L0 B0 R10 T10 merged with L5 B-2 R12
    /// T8 become L0 B-2 R12 T10 and return true.
    /// </summary>
    public virtual bool merge(global::com.soldetro.drawing.geometry.TSConstRect tscr) {
        if (tscr == null) {
            return false;
        }
        global::System.Int32 changed = 0;
        if (tscr.Left < this.Left) {
            this.Left = (double)tscr.Left;
            changed |= 1;
        }
        if (tscr.Bottom < this.Bottom) {
            this.Bottom = (double)tscr.Bottom;
            changed |= 1;
        }
        if (tscr.Right > this.Right) {
            this.Right = (double)tscr.Right;
            changed |= 1;
        }
        if (tscr.Top > this.Top) {
            this.Top = (double)tscr.Top;
            changed |= 1;
        }
        return changed != 0;
    }
    /// <summary>
    /// Raw side setters with no ordering check, so a Left set above Right stays that way.
    /// </summary>
    public virtual void setBottom(double d) {
        this.Bottom = (double)d;
    }
    public virtual void setLeft(double d) {
        this.Left = (double)d;
    }
    public virtual void setRight(double d) {
        this.Right = (double)d;
    }
    public virtual void setTop(double d) {
        this.Top = (double)d;
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public virtual bool merge(double d1, double d2, double d3, double d4) {
        // Treats the four values as two points (d1,d2) and (d3,d4); the non-short-circuit | makes
        // the second merge run even when the first already reported a change.
        return this.merge(d1, d2) | this.merge(d3, d4);
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public virtual bool merge(global::com.soldetro.drawing.geometry.TSConstPoint tscp) {
        // A null point returns false without touching the rectangle.
        return tscp != null && this.merge(tscp.@getX(), tscp.@getY());
    }
    /// <summary>
    /// Extends at most one horizontal and one vertical side to reach the point; the else-if
    /// suffices because, while Left is not above Right, a point cannot lie both left of Left and
    /// right of Right. Example: sides L0 B0 R10 T10 and point (15,-3) give R15 B-3 and true; point
    /// (5,5) returns false.
    /// </summary>
    public virtual bool merge(double d1, double d2) {
        global::System.Int32 changed;
        if (d1 < this.Left) {
            this.Left = (double)d1;
            changed = 1;
        } else if (d1 > this.Right) {
            this.Right = (double)d1;
            changed = 1;
        } else {
            changed = 0;
        }
        if (d2 < this.Bottom) {
            this.Bottom = (double)d2;
            changed = 1;
        } else if (d2 > this.Top) {
            this.Top = (double)d2;
            changed = 1;
        }
        return changed != 0;
    }
    /// <summary>
    /// Shifts all four sides by the same offsets, so width and height are unchanged.
    /// </summary>
    public virtual void moveBy(double d1, double d2) {
        this.Left = (double)(this.Left + d1);
        this.Right = (double)(this.Right + d1);
        this.Bottom = (double)(this.Bottom + d2);
        this.Top = (double)(this.Top + d2);
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    protected internal override void setBoundsFromCenter(double d1, double d2, double d3, double d4) {
        base.setBoundsFromCenter(d1, d2, d3, d4);
    }
    public virtual void setCenterX(double d) {
        // offset is minus half the width, so Left lands half a width below d and Right half above,
        // keeping the width: L0 R10 with d 20 gives offset -5, L15, R25.
        double offset = (double)((this.Left - this.Right) / 2.0);
        this.Left = (double)(d + offset);
        this.Right = (double)(d - offset);
    }
    public virtual void setCenterY(double d) {
        double offset = (double)((this.Bottom - this.Top) / 2.0);
        this.Bottom = (double)(d + offset);
        this.Top = (double)(d - offset);
    }
    public virtual void setHeight(double d) {
        // Bottom must be computed first from the old Top and Bottom, then Top from the new Bottom,
        // which keeps the center: B0 T10 with d 4 gives B3 T7.
        this.Bottom = (double)((this.Top + this.Bottom - d) / 2.0);
        this.Top = (double)(this.Bottom + d);
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public virtual void setSize(double d1, double d2) {
        this.setWidth(d1);
        this.setHeight(d2);
    }
    public virtual void setWidth(double d) {
        // Same order as setHeight: L0 R10 with d 20 gives L-5 R15, center still 5.
        this.Left = (double)((this.Right + this.Left - d) / 2.0);
        this.Right = (double)(this.Left + d);
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    protected internal override void setBounds(global::com.soldetro.drawing.geometry.TSConstRect tscr) {
        base.setBounds(tscr);
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    protected internal override void setBounds(double d1, double d2, double d3, double d4) {
        base.setBounds(d1, d2, d3, d4);
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    protected internal override void setBounds(global::com.soldetro.drawing.geometry.TSConstPoint tscp1, global::com.soldetro.drawing.geometry.TSConstPoint tscp2) {
        base.setBounds(tscp1, tscp2);
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public virtual void setBoundsFromCenter(global::com.soldetro.drawing.geometry.TSConstPoint tscp, global::com.soldetro.drawing.geometry.TSConstSize tscs) {
        this.setBoundsFromCenter(tscp.@getX(), tscp.@getY(), tscs.@getWidth(), tscs.@getHeight());
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public virtual void setCenter(global::com.soldetro.drawing.geometry.TSConstPoint tscp) {
        this.setCenterX(tscp.@getX());
        this.setCenterY(tscp.@getY());
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public virtual void setCenter(double d1, double d2) {
        this.setCenterX(d1);
        this.setCenterY(d2);
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public virtual void setSize(global::com.soldetro.drawing.geometry.TSConstSize tscs) {
        this.setSize(tscs.@getWidth(), tscs.@getHeight());
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public virtual void moveBy(global::com.soldetro.drawing.geometry.TSConstSize tscs) {
        // Uses the size's width as the x offset and its height as the y offset.
        this.moveBy(tscs.@getWidth(), tscs.@getHeight());
    }
    public virtual void rotate() {
        // Maps each point (x,y) to (y,-x) about the origin: new Left and Right come from old
        // Bottom and Top, new Bottom and Top from minus old Right and Left. oldLeft is saved
        // because Left is overwritten before Top needs it. Example: L0 B0 R10 T4 becomes L0 B-10
        // R4 T0.
        double oldLeft = this.Left;
        this.Left = (double)this.Bottom;
        this.Bottom = (double)(-this.Right);
        this.Right = (double)this.Top;
        this.Top = (double)(-oldLeft);
    }
    #endregion
}
}
