// Stand-in for javax.swing (components, dialogs, borders, look and feel, event listeners, text documents) and
// javax.imageio. Nothing is drawn: components keep their state and fire their listeners; a message dialog is
// written to the Java error stream instead of being shown.
using System;
using System.Collections.Generic;
using java.awt;

namespace javax.swing
{
    public interface Icon { int getIconWidth(); int getIconHeight(); }

    public class ImageIcon : java.lang.Object, Icon
    {
        private readonly Image image;
        public ImageIcon(Image image) { this.image = image; }
        public Image getImage() => image;
        public int getIconWidth() => image?.getWidth(null) ?? -1;
        public int getIconHeight() => image?.getHeight(null) ?? -1;
    }

    public class JComponent : Container
    {
        private border.Border border0;
        private float alignmentX = 0.5f, alignmentY = 0.5f;
        private string toolTip;
        private bool opaque;
        public JComponent() { }
        protected JComponent(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public virtual border.Border getBorder() => border0;
        public virtual void setBorder(border.Border b) { border0 = b; }
        public override Insets getInsets() => border0 != null ? border0.getBorderInsets(this) : base.getInsets();
        public virtual float getAlignmentX() => alignmentX;
        public virtual void setAlignmentX(float a) { alignmentX = a; }
        public virtual float getAlignmentY() => alignmentY;
        public virtual void setAlignmentY(float a) { alignmentY = a; }
        public virtual void setToolTipText(string t) { toolTip = t; }
        public virtual string getToolTipText() => toolTip;
        public virtual void setOpaque(bool o) { opaque = o; }
        public virtual bool isOpaque() => opaque;
        public virtual void revalidate() { }
        /// <summary>
        /// The walk checks only JDialog and JFrame ancestors, and a JDialog's content pane is never
        /// added to the dialog. So a component put in the dialog stops the walk at the content pane
        /// and gets null, where Swing returns the dialog's root pane.
        /// </summary>
        public virtual JRootPane getRootPane()
        {
            for (Container c = getParent(); c != null; c = c.getParent())
            {
                if (c is JDialog d) return d.getRootPane();
                if (c is JFrame f) return f.getRootPane();
            }
            return null;
        }
    }

    public class JPanel : JComponent
    {
        public JPanel() { setLayout(new FlowLayout()); }
        public JPanel(LayoutManager layout) { setLayout(layout); }
        protected JPanel(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public class JSeparator : JComponent
    {
        public const int HORIZONTAL = 0, VERTICAL = 1;
        public JSeparator() { }
        /// <summary>
        /// The orientation is dropped here; Swing keeps it and rejects values that are neither
        /// HORIZONTAL nor VERTICAL.
        /// </summary>
        public JSeparator(int orientation) { }
    }

    public class JScrollBar : JComponent
    {
        public const int HORIZONTAL = 0, VERTICAL = 1;
        public JScrollBar() { }
        /// <summary>
        /// The orientation is dropped here, unlike Swing, which keeps it.
        /// </summary>
        public JScrollBar(int orientation) { }
    }

    public class JLabel : JComponent
    {
        public const int LEFT = 2, CENTER = 0, RIGHT = 4;
        private string text;
        private Icon icon;
        private Component labelFor;
        private int mnemonic;
        public JLabel() : this("") { }
        public JLabel(string text) { this.text = text; }
        /// <summary>
        /// The alignment is dropped here, unlike Swing, which keeps it as the label's horizontal
        /// alignment.
        /// </summary>
        public JLabel(string text, int alignment) { this.text = text; }
        public JLabel(Icon icon) { this.icon = icon; }
        public virtual string getText() => text;
        public virtual void setText(string t) { text = t; }
        public virtual Icon getIcon() => icon;
        public virtual void setIcon(Icon i) { icon = i; }
        public virtual Component getLabelFor() => labelFor;
        public virtual void setLabelFor(Component c) { labelFor = c; }
        public virtual void setDisplayedMnemonic(int key) { mnemonic = key; }
        public virtual void setDisplayedMnemonic(char key) { mnemonic = key; }
        /// <summary>
        /// The alignment is dropped, so a call has no effect, unlike Swing.
        /// </summary>
        public virtual void setHorizontalAlignment(int a) { }
    }

    public abstract class AbstractButton : JComponent
    {
        private string text, actionCommand;
        private bool selected;
        private Icon icon;
        private int mnemonic;
        private readonly List<java.awt.@event.ActionListener> actionListeners = new List<java.awt.@event.ActionListener>();
        private readonly List<@event.ChangeListener> changeListeners = new List<@event.ChangeListener>();
        protected AbstractButton() { }
        public virtual string getText() => text;
        public virtual void setText(string t) { text = t; }
        public virtual Icon getIcon() => icon;
        public virtual void setIcon(Icon i) { icon = i; }
        public virtual bool isSelected() => selected;
        public virtual void setSelected(bool s)
        {
            if (selected == s) return;
            selected = s;
            var e = new @event.ChangeEvent(this);
            foreach (var l in changeListeners.ToArray()) l.stateChanged(e);
        }
        public virtual string getActionCommand() => actionCommand ?? text;
        public virtual void setActionCommand(string c) { actionCommand = c; }
        public virtual void setMnemonic(int m) { mnemonic = m; }
        public virtual void setMnemonic(char m) { mnemonic = m; }
        public virtual void addActionListener(java.awt.@event.ActionListener l) => actionListeners.Add(l);
        public virtual void removeActionListener(java.awt.@event.ActionListener l) => actionListeners.Remove(l);
        public virtual void addChangeListener(@event.ChangeListener l) => changeListeners.Add(l);
        /// <summary>Presses the button: toggles a toggle button and tells the action listeners.</summary>
        public virtual void doClick()
        {
            if (!isEnabled()) return;
            if (this is JToggleButton) setSelected(!isSelected());
            var e = new java.awt.@event.ActionEvent(this, java.awt.@event.ActionEvent.ACTION_PERFORMED, getActionCommand());
            foreach (var l in actionListeners.ToArray()) l.actionPerformed(e);
        }
    }

    public class JButton : AbstractButton
    {
        public JButton() { }
        public JButton(string text) { setText(text); }
        public JButton(Icon icon) { setIcon(icon); }
    }

    public class JToggleButton : AbstractButton
    {
        public JToggleButton() { }
        public JToggleButton(string text) { setText(text); }
        public JToggleButton(string text, bool selected) { setText(text); setSelected(selected); }
    }

    public class JCheckBox : JToggleButton
    {
        public JCheckBox() { }
        public JCheckBox(string text) : base(text) { }
        public JCheckBox(string text, bool selected) : base(text, selected) { }
    }

    public class JRadioButton : JToggleButton
    {
        public JRadioButton() { }
        public JRadioButton(string text) : base(text) { }
        public JRadioButton(string text, bool selected) : base(text, selected) { }
    }

    /// <summary>
    /// Buttons are only collected here: selecting one does not clear the others, unlike Swing,
    /// which keeps at most one selected.
    /// </summary>
    public class ButtonGroup : java.lang.Object
    {
        private readonly List<AbstractButton> buttons = new List<AbstractButton>();
        public void add(AbstractButton b) => buttons.Add(b);
    }

    public class JComboBox : JComponent
    {
        private readonly List<object> items = new List<object>();
        private int selected = -1;
        private bool editable;
        private readonly List<java.awt.@event.ActionListener> listeners = new List<java.awt.@event.ActionListener>();
        public JComboBox() { }
        public JComboBox(object[] items) { this.items.AddRange(items); if (items.Length > 0) selected = 0; }
        public virtual void addItem(object o) { items.Add(o); if (selected < 0) selected = 0; }
        public virtual int getItemCount() => items.Count;
        public virtual object getItemAt(int i) => i >= 0 && i < items.Count ? items[i] : null;
        public virtual object getSelectedItem() => getItemAt(selected);
        /// <summary>
        /// An item not in the list sets the index to -1 and still fires. Swing leaves a
        /// non-editable box's selection unchanged in that case.
        /// </summary>
        public virtual void setSelectedItem(object o) { selected = items.FindIndex(x => x == null ? o == null : java.lang.Object.instancehelper_equals(x, o)); Fire(); }
        public virtual int getSelectedIndex() => selected;
        /// <summary>
        /// Any index is kept here. Swing throws IllegalArgumentException below -1 or at the item
        /// count and above.
        /// </summary>
        public virtual void setSelectedIndex(int i) { selected = i; Fire(); }
        public virtual void setEditable(bool e) { editable = e; }
        public virtual void addActionListener(java.awt.@event.ActionListener l) => listeners.Add(l);
        private void Fire()
        {
            var e = new java.awt.@event.ActionEvent(this, java.awt.@event.ActionEvent.ACTION_PERFORMED, "comboBoxChanged");
            foreach (var l in listeners.ToArray()) l.actionPerformed(e);
        }
    }

    public class JRootPane : JComponent
    {
        private JButton defaultButton;
        public virtual void setDefaultButton(JButton b) { defaultButton = b; }
        public virtual JButton getDefaultButton() => defaultButton;
    }

    public class JMenuBar : JComponent { }

    public interface WindowConstants
    {
    }

    public class JDialog : Dialog
    {
        public const int DO_NOTHING_ON_CLOSE = 0, HIDE_ON_CLOSE = 1, DISPOSE_ON_CLOSE = 2;
        private readonly JRootPane rootPane = new JRootPane();
        /// <summary>
        /// The content pane's parent is never set, so getRootPane and
        /// SwingUtilities.getWindowAncestor from its children give null here, unlike Swing.
        /// </summary>
        private Container contentPane = new JPanel(new BorderLayout());
        private int closeOperation = HIDE_ON_CLOSE;
        public JDialog() : base((Window)null) { }
        protected JDialog(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public JDialog(Frame owner) : base(owner) { }
        public JDialog(Frame owner, bool modal) : base(owner, "", modal) { }
        public JDialog(Frame owner, string title) : base(owner, title, false) { }
        public JDialog(Frame owner, string title, bool modal) : base(owner, title, modal) { }
        public JDialog(Dialog owner) : base(owner) { }
        public JDialog(Dialog owner, string title, bool modal) : base(owner, title, modal) { }
        public JDialog(Window owner) : base(owner) { }
        public JDialog(Window owner, string title) : base(owner, title, false) { }
        public virtual Container getContentPane() => contentPane;
        public virtual void setContentPane(Container c) { contentPane = c; }
        public virtual JRootPane getRootPane() => rootPane;
        public virtual void setDefaultCloseOperation(int op) { closeOperation = op; }
        public virtual int getDefaultCloseOperation() => closeOperation;
        public override Component add(Component c) => contentPane.add(c);
        public override void add(Component c, object constraints) => contentPane.add(c, constraints);
        public override void setLayout(LayoutManager l) { if (contentPane != null) contentPane.setLayout(l); else base.setLayout(l); }
        public override Dimension getPreferredSize() => contentPane.getPreferredSize();
    }

    public class JFrame : Frame
    {
        public const int EXIT_ON_CLOSE = 3;
        private readonly JRootPane rootPane = new JRootPane();
        /// <summary>
        /// JFrame here has no add or setLayout override. Components added to the frame itself do
        /// not go to this pane, unlike Swing, which forwards them to the content pane.
        /// </summary>
        private readonly Container contentPane = new JPanel(new BorderLayout());
        private JMenuBar menuBar;
        public JFrame() { }
        public JFrame(string title) : base(title) { }
        protected JFrame(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public virtual Container getContentPane() => contentPane;
        public virtual JRootPane getRootPane() => rootPane;
        public virtual JMenuBar getJMenuBar() => menuBar;
        public virtual void setJMenuBar(JMenuBar m) { menuBar = m; }
        /// <summary>
        /// The operation is dropped and nothing is kept, unlike Swing, which stores it.
        /// </summary>
        public virtual void setDefaultCloseOperation(int op) { }
    }

    public class JOptionPane : JComponent
    {
        public const int ERROR_MESSAGE = 0, INFORMATION_MESSAGE = 1, WARNING_MESSAGE = 2, QUESTION_MESSAGE = 3, PLAIN_MESSAGE = -1;
        /// <summary>The message goes to the Java error stream, titled, instead of a dialog.</summary>
        public static void showMessageDialog(Component parent, object message) => showMessageDialog(parent, message, "Message", INFORMATION_MESSAGE);
        public static void showMessageDialog(Component parent, object message, string title, int type)
            => java.lang.System.err.println(title + ": " + java.lang.String.valueOf(message));
    }

    public class Box : JComponent
    {
        public Box(int axis) { setLayout(new BoxLayout(this, axis)); }
        public static Box createHorizontalBox() => new Box(BoxLayout.X_AXIS);
        public static Box createVerticalBox() => new Box(BoxLayout.Y_AXIS);
        public static Component createHorizontalGlue() => new Filler(new Dimension(0, 0));
        public static Component createVerticalGlue() => new Filler(new Dimension(0, 0));
        public static Component createGlue() => new Filler(new Dimension(0, 0));
        public static Component createRigidArea(Dimension d) => new Filler(d);
        public static Component createHorizontalStrut(int w) => new Filler(new Dimension(w, 0));
        public static Component createVerticalStrut(int h) => new Filler(new Dimension(0, h));

        public class Filler : JComponent
        {
            public Filler(Dimension d) { setPreferredSize(d); setMinimumSize(d); }
        }
    }

    public class BoxLayout : PlainLayout
    {
        public const int X_AXIS = 0, Y_AXIS = 1, LINE_AXIS = 2, PAGE_AXIS = 3;
        /// <summary>
        /// Target and axis are dropped, so this lays nothing out along an axis. Swing's BoxLayout
        /// stacks components along the axis and throws AWTError for an unknown axis.
        /// </summary>
        public BoxLayout(Container target, int axis) { }
    }

    public static class BorderFactory
    {
        public static border.Border createEmptyBorder() => new border.EmptyBorder(0, 0, 0, 0);
        public static border.Border createEmptyBorder(int top, int left, int bottom, int right) => new border.EmptyBorder(top, left, bottom, right);
        public static border.Border createEtchedBorder() => new border.EtchedBorder();
        public static border.TitledBorder createTitledBorder(string title) => new border.TitledBorder(title);
        public static border.TitledBorder createTitledBorder(border.Border b, string title) => new border.TitledBorder(b, title);
        public static border.CompoundBorder createCompoundBorder(border.Border outside, border.Border inside) => new border.CompoundBorder(outside, inside);
    }

    public abstract class LookAndFeel : java.lang.Object
    {
        public abstract string getName();
    }

    internal sealed class NamedLookAndFeel : LookAndFeel
    {
        private readonly string className;
        public NamedLookAndFeel(string className) { this.className = className; }
        /// <summary>
        /// The name comes from the class name's last part, so Metal gives "MetalLookAndFeel".
        /// Swing's Metal look and feel returns "Metal".
        /// </summary>
        public override string getName() => className.Substring(className.LastIndexOf('.') + 1);
    }

    /// <summary>Keeps the chosen look and feel and the UI defaults; nothing is drawn with them.</summary>
    public static class UIManager
    {
        private const string Metal = "javax.swing.plaf.metal.MetalLookAndFeel";
        private static LookAndFeel current = new NamedLookAndFeel(Metal);
        private static readonly java.util.HashMap defaults = new java.util.HashMap();
        public static LookAndFeel getLookAndFeel() => current;
        /// <summary>
        /// Any non-null class name is accepted without loading it. Swing throws
        /// ClassNotFoundException for a class it cannot find.
        /// </summary>
        public static void setLookAndFeel(string className)
        {
            if (className == null) throw new java.lang.NullPointerException();
            current = new NamedLookAndFeel(className);
        }
        public static void setLookAndFeel(LookAndFeel laf) { current = laf; }
        /// <summary>
        /// Metal is returned on every platform, unlike Swing, which gives the platform's own look
        /// and feel on Windows and macOS.
        /// </summary>
        public static string getSystemLookAndFeelClassName() => Metal;
        public static string getCrossPlatformLookAndFeelClassName() => Metal;
        public static object put(object key, object value) => defaults.put(key, value);
        public static object get(object key) => defaults.get(key);
    }

    public static class SwingUtilities
    {
        /// <summary>There is no event thread here: the task runs at once, on the caller's thread.</summary>
        public static void invokeLater(java.lang.Runnable r) => r.run();
        public static void invokeAndWait(java.lang.Runnable r) => r.run();
        /// <summary>
        /// Empty body: no UI is reinstalled, unlike Swing.
        /// </summary>
        public static void updateComponentTreeUI(Component c) { }
        public static Window getWindowAncestor(Component c)
        {
            for (Container p = c.getParent(); p != null; p = p.getParent()) if (p is Window w) return w;
            return null;
        }
        /// <summary>True when a is b or one of b's descendants.</summary>
        public static bool isDescendingFrom(Component a, Component b)
        {
            if (a == b) return true;
            for (Container p = a.getParent(); p != null; p = p.getParent()) if (p == b) return true;
            return false;
        }
    }

    [Serializable]
    public class UnsupportedLookAndFeelException : java.lang.Exception
    {
        public UnsupportedLookAndFeelException(string m) : base(m) { }
    }
}

namespace javax.swing.border
{
    public interface Border { Insets getBorderInsets(Component c); }

    public class EmptyBorder : java.lang.Object, Border
    {
        private readonly Insets insets;
        public EmptyBorder(int top, int left, int bottom, int right) { insets = new Insets(top, left, bottom, right); }
        public EmptyBorder(Insets i) { insets = i; }
        public virtual Insets getBorderInsets(Component c) => new Insets(insets.top, insets.left, insets.bottom, insets.right);
    }

    public class EtchedBorder : java.lang.Object, Border
    {
        public virtual Insets getBorderInsets(Component c) => new Insets(2, 2, 2, 2);
    }

    public class TitledBorder : java.lang.Object, Border
    {
        private string title;
        private readonly Border border;
        public TitledBorder(string title) : this(null, title) { }
        public TitledBorder(Border border, string title) { this.border = border; this.title = title; }
        public virtual string getTitle() => title;
        public virtual void setTitle(string t) { title = t; }
        /// <summary>
        /// With no inner border this gives 2 on each side. Swing also leaves room for the title's
        /// height.
        /// </summary>
        public virtual Insets getBorderInsets(Component c) => border?.getBorderInsets(c) ?? new Insets(2, 2, 2, 2);
    }

    public class CompoundBorder : java.lang.Object, Border
    {
        private readonly Border outside, inside;
        public CompoundBorder(Border outside, Border inside) { this.outside = outside; this.inside = inside; }
        public virtual Insets getBorderInsets(Component c)
        {
            Insets o = outside?.getBorderInsets(c) ?? new Insets(0, 0, 0, 0), i = inside?.getBorderInsets(c) ?? new Insets(0, 0, 0, 0);
            return new Insets(o.top + i.top, o.left + i.left, o.bottom + i.bottom, o.right + i.right);
        }
    }
}

namespace javax.swing.@event
{
    public interface DocumentListener : java.util.EventListener
    {
        void insertUpdate(DocumentEvent e);
        void removeUpdate(DocumentEvent e);
        void changedUpdate(DocumentEvent e);
    }

    public interface DocumentEvent
    {
        javax.swing.text.Document getDocument();
        int getOffset();
        int getLength();
    }

    public interface ChangeListener : java.util.EventListener { void stateChanged(ChangeEvent e); }

    public class ChangeEvent : java.util.EventObject
    {
        public ChangeEvent(object source) : base(source) { }
    }
}

namespace javax.swing.text
{
    public interface Document
    {
        int getLength();
        string getText(int offset, int length);
        void addDocumentListener(javax.swing.@event.DocumentListener l);
        void removeDocumentListener(javax.swing.@event.DocumentListener l);
    }

    /// <summary>The text of a text component; replacing it tells the document listeners.</summary>
    internal sealed class PlainDocument : java.lang.Object, Document
    {
        private string text = "";
        private readonly List<javax.swing.@event.DocumentListener> listeners = new List<javax.swing.@event.DocumentListener>();
        public int getLength() => text.Length;
        /// <summary>
        /// A bad offset or length throws .NET's ArgumentOutOfRangeException here, where Swing
        /// throws BadLocationException.
        /// </summary>
        public string getText(int offset, int length) => text.Substring(offset, length);
        internal string Text => text;
        public void addDocumentListener(javax.swing.@event.DocumentListener l) => listeners.Add(l);
        public void removeDocumentListener(javax.swing.@event.DocumentListener l) => listeners.Remove(l);
        internal void Replace(string t)
        {
            string old = text;
            text = t ?? "";
            if (old.Length > 0) foreach (var l in listeners.ToArray()) l.removeUpdate(new Change(this, 0, old.Length));
            if (text.Length > 0) foreach (var l in listeners.ToArray()) l.insertUpdate(new Change(this, 0, text.Length));
        }
        private sealed class Change : java.lang.Object, javax.swing.@event.DocumentEvent
        {
            private readonly Document doc; private readonly int offset, length;
            public Change(Document d, int o, int l) { doc = d; offset = o; length = l; }
            public Document getDocument() => doc;
            public int getOffset() => offset;
            public int getLength() => length;
        }
    }

    public abstract class JTextComponent : javax.swing.JComponent
    {
        private readonly PlainDocument document = new PlainDocument();
        private bool editable = true;
        public virtual string getText() => document.Text;
        public virtual void setText(string t) => document.Replace(t);
        public virtual Document getDocument() => document;
        public virtual void setEditable(bool e) { editable = e; }
        public virtual bool isEditable() => editable;
        /// <summary>
        /// Empty body: there is no selection to set, unlike Swing.
        /// </summary>
        public virtual void selectAll() { }
    }
}

namespace javax.swing
{
    public class JTextField : text.JTextComponent
    {
        private int columns;
        public JTextField() { }
        public JTextField(int columns) { this.columns = columns; }
        public JTextField(string text) { setText(text); }
        public JTextField(string text, int columns) { setText(text); this.columns = columns; }
        public virtual int getColumns() => columns;
        public virtual void setColumns(int c) { columns = c; }
    }

    public class JPasswordField : JTextField
    {
        public JPasswordField() { }
        public JPasswordField(int columns) : base(columns) { }
        public virtual char[] getPassword() => getText().ToCharArray();
    }
}

namespace javax.imageio
{
    public static class ImageIO
    {
        /// <summary>Reads the picture's size (its pixels are never drawn here); null when it is no picture.</summary>
        public static java.awt.image.BufferedImage read(java.io.InputStream input)
        {
            if (input == null) throw new java.lang.IllegalArgumentException("input == null!");
            var ms = new System.IO.MemoryStream();
            var buf = new byte[8192];
            int n;
            while ((n = input.read(buf, 0, buf.Length)) > 0) ms.Write(buf, 0, n);
            try
            {
                ms.Position = 0;
                using (var img = System.Drawing.Image.FromStream(ms)) return new java.awt.image.BufferedImage(img.Width, img.Height, 2);
            }
            catch (ArgumentException) { return null; }
            catch (TypeInitializationException) { return null; }
        }
        public static java.awt.image.BufferedImage read(java.net.URL url) => read(url.openStream());
        /// <summary>
        /// The FileInputStream is left open here. ImageIO closes the stream it opens for a File or
        /// URL.
        /// </summary>
        public static java.awt.image.BufferedImage read(java.io.File f) => read(new java.io.FileInputStream(f));
    }
}
