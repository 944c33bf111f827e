// Stand-in for java.awt (components, containers, windows, geometry values, layout managers, events). Nothing
// is drawn: components keep their state (text, size, children, listeners) and painting and layout are no-ops.
using System;
using System.Collections.Generic;

namespace java.awt
{
    [Serializable]
    public class Dimension : java.lang.Object
    {
        public int width, height;
        public Dimension() { }
        public Dimension(int width, int height) { this.width = width; this.height = height; }
        public Dimension(Dimension d) : this(d.width, d.height) { }
        public virtual double getWidth() => width;
        public virtual double getHeight() => height;
        public virtual void setSize(int w, int h) { width = w; height = h; }
        public override bool equals(object o) => o is Dimension d && d.width == width && d.height == height;
        /// <summary>
        /// Java's Dimension hashes as sum*(sum+1)/2+width with sum=width+height. This stub uses
        /// width*31+height, so a 3x4 size hashes to 97 here and to 31 in Java, though equal sizes
        /// still hash alike.
        /// </summary>
        public override int hashCode() => width * 31 + height;
        public override string toString() => GetType().FullName + "[width=" + width + ",height=" + height + "]";
    }

    [Serializable]
    public class Insets : java.lang.Object, java.lang.Cloneable.__Interface
    {
        public int top, left, bottom, right;
        public Insets(int top, int left, int bottom, int right) { this.top = top; this.left = left; this.bottom = bottom; this.right = right; }
        public void set(int top, int left, int bottom, int right) { this.top = top; this.left = left; this.bottom = bottom; this.right = right; }
    }

    [Serializable]
    public class Point : java.lang.Object
    {
        public int x, y;
        public Point() { }
        public Point(int x, int y) { this.x = x; this.y = y; }
    }

    [Serializable]
    public class Rectangle : java.lang.Object
    {
        public int x, y, width, height;
        public Rectangle() { }
        public Rectangle(int x, int y, int width, int height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    [Serializable]
    public class Color : java.lang.Object
    {
        public static readonly Color black = new Color(0, 0, 0), white = new Color(255, 255, 255), red = new Color(255, 0, 0), gray = new Color(128, 128, 128);
        private readonly int rgb;
        /// <summary>
        /// Java throws IllegalArgumentException for components outside 0 to 255. This stub does not
        /// check them, so Color(256, 0, 0) spills into the alpha byte and getRed() gives 0.
        /// </summary>
        public Color(int r, int g, int b) { rgb = (255 << 24) | (r << 16) | (g << 8) | b; }
        public Color(int rgb) { this.rgb = (255 << 24) | rgb; }
        public int getRGB() => rgb;
        public int getRed() => (rgb >> 16) & 255;
        public int getGreen() => (rgb >> 8) & 255;
        public int getBlue() => rgb & 255;
        public override bool equals(object o) => o is Color c && c.rgb == rgb;
        public override int hashCode() => rgb;
    }

    [Serializable]
    public class Font : java.lang.Object
    {
        public const int PLAIN = 0, BOLD = 1, ITALIC = 2;
        private readonly string name;
        private readonly int style, size;
        public Font(string name, int style, int size) { this.name = name; this.style = style; this.size = size; }
        public string getName() => name;
        public int getStyle() => style;
        public int getSize() => size;
        public Font deriveFont(int style) => new Font(name, style, size);
        /// <summary>
        /// The size is truncated here, so 10.5f gives 10. Java's Font keeps the float point size
        /// and rounds getSize, which gives 11.
        /// </summary>
        public Font deriveFont(float size) => new Font(name, style, (int)size);
        public Font deriveFont(int style, float size) => new Font(name, style, (int)size);
    }

    public abstract class Image : java.lang.Object
    {
        public virtual int getWidth(object observer) => -1;
        public virtual int getHeight(object observer) => -1;
    }

    public interface LayoutManager
    {
        void addLayoutComponent(string name, Component comp);
        void removeLayoutComponent(Component comp);
        Dimension preferredLayoutSize(Container parent);
        Dimension minimumLayoutSize(Container parent);
        void layoutContainer(Container parent);
    }

    public interface LayoutManager2 : LayoutManager
    {
        void addLayoutComponent(Component comp, object constraints);
        Dimension maximumLayoutSize(Container target);
        float getLayoutAlignmentX(Container target);
        float getLayoutAlignmentY(Container target);
        void invalidateLayout(Container target);
    }

    public class Component : java.lang.Object
    {
        public const float CENTER_ALIGNMENT = 0.5f, LEFT_ALIGNMENT = 0f, RIGHT_ALIGNMENT = 1f, TOP_ALIGNMENT = 0f, BOTTOM_ALIGNMENT = 1f;
        private Container parent;
        private string name;
        private bool visible = true, enabled = true;
        private int x, y, width, height;
        private Dimension preferredSize, minimumSize, maximumSize;
        private Font font;
        private Color foreground, background;

        public Component() { }
        protected Component(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        internal void SetParent(Container p) { parent = p; }
        public virtual Container getParent() => parent;
        public virtual string getName() => name;
        public virtual void setName(string n) { name = n; }
        public virtual bool isVisible() => visible;
        public virtual void setVisible(bool v) { visible = v; }
        public virtual bool isEnabled() => enabled;
        public virtual void setEnabled(bool e) { enabled = e; }
        /// <summary>
        /// Java also requires a native peer before a component counts as showing. Here a visible
        /// component with no parent reports true.
        /// </summary>
        public virtual bool isShowing() => visible && (parent == null || parent.isShowing());
        public virtual int getX() => x;
        public virtual int getY() => y;
        public virtual int getWidth() => width;
        public virtual int getHeight() => height;
        public virtual Dimension getSize() => new Dimension(width, height);
        public virtual void setSize(int w, int h) { width = w; height = h; }
        public virtual void setSize(Dimension d) => setSize(d.width, d.height);
        public virtual void setLocation(int x, int y) { this.x = x; this.y = y; }
        public virtual void setBounds(int x, int y, int w, int h) { setLocation(x, y); setSize(w, h); }
        public virtual Rectangle getBounds() => new Rectangle(x, y, width, height);
        public virtual Dimension getPreferredSize() => preferredSize != null ? new Dimension(preferredSize) : new Dimension(width, height);
        public virtual void setPreferredSize(Dimension d) { preferredSize = d; }
        public virtual Dimension getMinimumSize() => minimumSize ?? getPreferredSize();
        public virtual void setMinimumSize(Dimension d) { minimumSize = d; }
        public virtual Dimension getMaximumSize() => maximumSize ?? new Dimension(short.MaxValue, short.MaxValue);
        public virtual void setMaximumSize(Dimension d) { maximumSize = d; }
        public virtual int getBaseline(int w, int h) => -1;
        /// <summary>
        /// Java returns null when neither the component nor any ancestor has a font. This stub
        /// falls back to a new Dialog 12-point plain font.
        /// </summary>
        public virtual Font getFont() => font ?? parent?.getFont() ?? new Font("Dialog", Font.PLAIN, 12);
        public virtual void setFont(Font f) { font = f; }
        /// <summary>
        /// Java inherits an unset foreground or background from the parent. This stub returns only
        /// the component's own value, null when unset.
        /// </summary>
        public virtual Color getForeground() => foreground;
        public virtual void setForeground(Color c) { foreground = c; }
        public virtual Color getBackground() => background;
        public virtual void setBackground(Color c) { background = c; }
        public virtual void addNotify() { }
        public virtual void validate() { }
        public virtual void invalidate() { }
        public virtual void repaint() { }
        public virtual void requestFocus() { }
        public virtual bool requestFocusInWindow() => false;
    }

    public class Container : Component
    {
        private readonly List<Component> children = new List<Component>();
        private LayoutManager layout;
        public Container() { }
        protected Container(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public virtual Component add(Component c) { addImpl(c, null, -1); return c; }
        /// <summary>
        /// Java routes this overload through addImpl. Here the layout manager is never told of the
        /// component.
        /// </summary>
        public virtual Component add(Component c, int index) { Insert(c, index); return c; }
        /// <summary>
        /// Java passes the name to a LayoutManager2 as a constraint object. This stub always calls
        /// the string overload, even for a LayoutManager2.
        /// </summary>
        public virtual Component add(string name, Component c) { Insert(c, -1); layout?.addLayoutComponent(name, c); return c; }
        public virtual void add(Component c, object constraints) { addImpl(c, constraints, -1); }
        public virtual Component add(Component c, object constraints, int index) { addImpl(c, constraints, index); return c; }
        protected internal virtual void addImpl(Component c, object constraints, int index)
        {
            Insert(c, index);
            if (layout is LayoutManager2 l2) l2.addLayoutComponent(c, constraints);
            else layout?.addLayoutComponent(constraints as string, c);
        }
        private void Insert(Component c, int index)
        {
            c.getParent()?.remove(c);
            if (index < 0) children.Add(c); else children.Insert(index, c);
            c.SetParent(this);
        }
        public virtual void remove(Component c)
        {
            if (children.Remove(c)) { c.SetParent(null); layout?.removeLayoutComponent(c); }
        }
        public virtual void remove(int index) => remove(children[index]);
        public virtual void removeAll() { foreach (Component c in children.ToArray()) remove(c); }
        public virtual int getComponentCount() => children.Count;
        public virtual Component getComponent(int i) => children[i];
        public virtual Component[] getComponents() => children.ToArray();
        public virtual LayoutManager getLayout() => layout;
        public virtual void setLayout(LayoutManager l) { layout = l; }
        public virtual Insets getInsets() => new Insets(0, 0, 0, 0);
        public virtual void doLayout() => layout?.layoutContainer(this);
        /// <summary>
        /// Java returns a preferred size that was set explicitly even when a layout is present.
        /// Here the layout's size always wins, so setPreferredSize has no effect on a container
        /// with a layout.
        /// </summary>
        public override Dimension getPreferredSize() => layout != null ? layout.preferredLayoutSize(this) : base.getPreferredSize();
        /// <summary>
        /// Java validates the whole subtree and only when invalid. This stub lays out only this
        /// container, every time, and its children are not validated.
        /// </summary>
        public override void validate() => doLayout();
    }

    public class Window : Container
    {
        private readonly List<Window> owned = new List<Window>();
        private Image icon;
        public Window() { }
        public Window(Window owner) { owner?.owned.Add(this); }
        protected Window(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public virtual void pack() { Dimension d = getPreferredSize(); setSize(d); validate(); }
        /// <summary>
        /// Java's dispose also disposes owned windows and releases native resources. This stub only
        /// hides this window, and owned windows stay as they were.
        /// </summary>
        public virtual void dispose() { setVisible(false); }
        public virtual void toFront() { }
        public virtual void setLocationRelativeTo(Component c) { }
        public virtual Window[] getOwnedWindows() => owned.ToArray();
        public virtual void setIconImage(Image i) { icon = i; }
        public virtual void setIconImages(java.util.List images) { icon = images.isEmpty() ? null : (Image)images.get(0); }
    }

    public class Frame : Window
    {
        private string title = "";
        private bool resizable = true;
        public Frame() { }
        public Frame(string title) { this.title = title; }
        protected Frame(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public virtual string getTitle() => title;
        public virtual void setTitle(string t) { title = t; }
        public virtual void setResizable(bool r) { resizable = r; }
        public virtual bool isResizable() => resizable;
        /// <summary>
        /// Always empty in this stub. Java returns every Frame the application created.
        /// </summary>
        public static Frame[] getFrames() => new Frame[0];
    }

    public class Dialog : Window
    {
        private string title = "";
        private bool modal, resizable = true;
        public Dialog(Window owner) : base(owner) { }
        protected Dialog(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public Dialog(Window owner, string title, bool modal) : base(owner) { this.title = title; this.modal = modal; }
        public virtual string getTitle() => title;
        public virtual void setTitle(string t) { title = t; }
        public virtual void setModal(bool m) { modal = m; }
        public virtual bool isModal() => modal;
        public virtual void setResizable(bool r) { resizable = r; }
        public virtual bool isResizable() => resizable;
    }

    [Serializable]
    public class GridBagConstraints : java.lang.Object, java.lang.Cloneable.__Interface
    {
        public const int RELATIVE = -1, REMAINDER = 0, NONE = 0, BOTH = 1, HORIZONTAL = 2, VERTICAL = 3, CENTER = 10, NORTH = 11,
            NORTHEAST = 12, EAST = 13, SOUTHEAST = 14, SOUTH = 15, SOUTHWEST = 16, WEST = 17, NORTHWEST = 18, PAGE_START = 19, PAGE_END = 20, LINE_START = 21, LINE_END = 22,
            FIRST_LINE_START = 23, FIRST_LINE_END = 24, BASELINE_LEADING = 0x200;
        public int gridx = RELATIVE, gridy = RELATIVE, gridwidth = 1, gridheight = 1, fill = NONE, anchor = CENTER, ipadx, ipady;
        public double weightx, weighty;
        public Insets insets = new Insets(0, 0, 0, 0);
        public GridBagConstraints() { }
        public GridBagConstraints(int gridx, int gridy, int gridwidth, int gridheight, double weightx, double weighty, int anchor, int fill, Insets insets, int ipadx, int ipady)
        {
            this.gridx = gridx; this.gridy = gridy; this.gridwidth = gridwidth; this.gridheight = gridheight; this.weightx = weightx; this.weighty = weighty;
            this.anchor = anchor; this.fill = fill; this.insets = insets; this.ipadx = ipadx; this.ipady = ipady;
        }
        public override object clone() { var c = (GridBagConstraints)MemberwiseClone(); c.insets = new Insets(insets.top, insets.left, insets.bottom, insets.right); return c; }
    }

    /// <summary>A layout manager that records the constraints it is given and lays out nothing.</summary>
    public class PlainLayout : java.lang.Object, LayoutManager2
    {
        public virtual void addLayoutComponent(string name, Component comp) { }
        public virtual void addLayoutComponent(Component comp, object constraints) { }
        public virtual void removeLayoutComponent(Component comp) { }
        public virtual Dimension preferredLayoutSize(Container parent) => new Dimension(parent.getWidth(), parent.getHeight());
        public virtual Dimension minimumLayoutSize(Container parent) => preferredLayoutSize(parent);
        public virtual Dimension maximumLayoutSize(Container target) => new Dimension(short.MaxValue, short.MaxValue);
        public virtual float getLayoutAlignmentX(Container target) => 0.5f;
        public virtual float getLayoutAlignmentY(Container target) => 0.5f;
        public virtual void invalidateLayout(Container target) { }
        public virtual void layoutContainer(Container parent) { }
    }

    public class GridBagLayout : PlainLayout
    {
        private readonly java.util.HashMap constraints = new java.util.HashMap();
        /// <summary>
        /// Java throws IllegalArgumentException for a non-null constraint that is not a
        /// GridBagConstraints. This stub silently ignores it.
        /// </summary>
        public override void addLayoutComponent(Component comp, object c) { if (c is GridBagConstraints g) setConstraints(comp, g); }
        public virtual void setConstraints(Component comp, GridBagConstraints c) => constraints.put(comp, c.clone());
        /// <summary>
        /// For a component with no stored constraints, this stub returns null. Java stores and
        /// returns a copy of the default constraints.
        /// </summary>
        public virtual GridBagConstraints getConstraints(Component comp) => (GridBagConstraints)((GridBagConstraints)constraints.get(comp))?.clone();
    }

    public class GridLayout : PlainLayout
    {
        private readonly int rows, cols, hgap, vgap;
        public GridLayout(int rows, int cols) : this(rows, cols, 0, 0) { }
        public GridLayout(int rows, int cols, int hgap, int vgap) { this.rows = rows; this.cols = cols; this.hgap = hgap; this.vgap = vgap; }
    }

    public class BorderLayout : PlainLayout
    {
        public const string NORTH = "North", SOUTH = "South", EAST = "East", WEST = "West", CENTER = "Center",
            PAGE_START = "First", PAGE_END = "Last", LINE_START = "Before", LINE_END = "After";
        public BorderLayout() { }
        public BorderLayout(int hgap, int vgap) { }
    }

    public class FlowLayout : PlainLayout
    {
        public const int LEFT = 0, CENTER = 1, RIGHT = 2;
        public FlowLayout() { }
        public FlowLayout(int align) { }
        public FlowLayout(int align, int hgap, int vgap) { }
    }
}

namespace java.awt.image
{
    public class BufferedImage : java.awt.Image
    {
        private readonly int width, height;
        public BufferedImage(int width, int height, int type) { this.width = width; this.height = height; }
        public override int getWidth(object observer) => width;
        public override int getHeight(object observer) => height;
        public int getWidth() => width;
        public int getHeight() => height;
    }
}

namespace java.awt.@event
{
    public interface ActionListener : java.util.EventListener { void actionPerformed(ActionEvent e); }

    public class ActionEvent : java.util.EventObject
    {
        public const int ACTION_PERFORMED = 1001;
        private readonly int id;
        private readonly string command;
        public ActionEvent(object source, int id, string command) : base(source) { this.id = id; this.command = command; }
        public string getActionCommand() => command;
        public int getID() => id;
    }
}

namespace java.applet
{
    public class Applet : java.awt.Container { }
}
