using System;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;
using System.Windows.Forms.Integration;
using System.Windows;
using Infragistics.Win.UltraWinGrid;

namespace AlveRel
{
    [ClassInterface(ClassInterfaceType.None)]
    public partial class NnetGarnovexControlHost : System.Windows.Forms.UserControl, ElterixGuiFramework.IGarnovexControlHost
    {

        public const string entryPointMethod = "InitializeControl";

        NnetGEventSink.NnetEventSink m_eventSink;
        ElementHost m_host;
        public bool IsReadOnlyMode { get; private set; }
        static Timer s_gRedrawTimer;
        

        //For Custom field form exit cancelling   
        bool m_blnIsExitEvent;


        #region Command and Event Handling

        public event ElterixGuiFramework.FormInitEventHandler OnFormInit;
        public event ElterixGuiFramework.FormExitEventHandler OnFormExit;
        public event ElterixGuiFramework.ValidateFieldEventHandler OnValidateField;
        public event ElterixGuiFramework.FormRefreshedEventHandler OnFormRefreshed;

        // New events to enable or disable controls
        public event ElterixGuiFramework.OnBeforeSetGARNOVEXAsReadOnlyEventHandler OnBeforeSetGARNOVEXAsReadOnly;
        public event ElterixGuiFramework.OnAfterSetGARNOVEXAsReadOnlyEventHandler OnAfterSetGARNOVEXAsReadOnly;

        #endregion





        // There is no constructor to receive another IDevice.  ELTERIX will dynamically create this object from the script 
        // item configuration
        public NnetGarnovexControlHost()
        {
            InitializeComponent();
        }


        #region IGarnovexControlHost implementations
        public ElterixGuiFramework.ICustomField CustomField { get; set; }
        public ElterixAPI.IDevice Source { set; get; }


        public NnetGEventSink.NnetEventSink EventSink
        {
            set
            {
                m_eventSink = value;
            }
            get
            {
                return m_eventSink;
            }
        }

        // This property is required by the interface, but a value is not required.
        public string Value
        {
            set
            {
                string.IsNullOrEmpty(value);
            }
            get
            {
                return string.Empty;
            }
        }

        // V8.0 : Capture the form's Background Color
        public System.Drawing.Color BackgroundColor
        {
            get
            {
                return System.Drawing.Color.FromArgb(244, 243, 238);
            }
        }

        // Provided so that an FST3 window can set the right-click context 
        // menu properly
        public ElterixAPI.IDevice FieldSource
        {
            get
            {
                return Source;
            }
        }

        public System.Windows.Controls.Control Control { get; set; }
        #endregion





        public override void Refresh()
        {
            if (m_eventSink != null)
                m_eventSink.Refresh();
        }

        #region Core API

        public void BeginUpdate()
        {
            if (m_eventSink != null)
                m_eventSink.BeginUpdate();
        }
        public void EndUpdate()
        {
            if (m_eventSink != null)
                m_eventSink.EndUpdate();
        }
        public void BeginWaitCursor()
        {
            if (m_eventSink != null)
                m_eventSink.BeginWaitCursor();
        }
        public void EndWaitCursor()
        {
            if (m_eventSink != null)
                m_eventSink.EndWaitCursor();
        }
        public bool EventFieldEnter()
        {
            return (m_eventSink != null) ? m_eventSink.EventFieldEnter(false) : false;
        }
        public void RefreshToolbar()
        {
            if (m_eventSink != null)
                m_eventSink.RefreshToolbar();
        }
        public void RefreshTree()
        {
            if (m_eventSink != null)
                m_eventSink.RefreshTrees();
        }
        public void Repaint()
        {
            if (m_eventSink != null)
                m_eventSink.Repaint();
        }
        public bool StartChangeLogging()
        {
            return (m_eventSink != null) ? m_eventSink.StartChangeLogging() : false;
        }
        public bool StopChangeLogging()
        {
            return (m_eventSink != null) ? m_eventSink.StopChangeLogging() : false;
        }
        #endregion

        #region CMC Items

        /// <summary>
        /// This method is called to instantiate the custom control on the custom field form.
        /// This method loads the module, instantiates the object contained in the module
        /// and dynamically associates the object with this container.
        /// </summary>
        public bool LoadCustomControl()
        {
            // Returns false instead of throwing when no device is attached, so callers only need
            // to check the result.
            if (Source == null)
            {
                return (false);
            }

            // Extract the name of the .Net module (assembly)
            string moduleName = Source.FieldModulePath;
            if (moduleName == null)
                return (false);

            // Extract the name of the class inside the module
            string className = Source.FieldClassName;
            if (className == null)
                return (false);

            object[] parameters = new object[] { this };
            // The hosted type must have a public parameterless constructor and an
            // InitializeControl method that takes this host and returns bool; the bool itself is
            // not checked, only whether the call threw.
            object objectInstance = RunClassMethod(moduleName, className, entryPointMethod, parameters);

            if (objectInstance == null)
                return (false);

            // A loaded object that is not a WPF Control is dropped and the load counts as failed,
            // even though InitializeControl has already run on it.
            Control = objectInstance as System.Windows.Controls.Control;

            if (Control == null)
                return (false);

            // Set up reference to the custom field object
            CustomField = Control as ElterixGuiFramework.ICustomField;

            // The WPF control is wrapped in an ElementHost so it can sit inside this WinForms user
            // control and fill it completely.
            m_host = new ElementHost();
            m_host.BackColor = System.Drawing.Color.Transparent;
            m_host.Child = Control;
            m_host.Dock = DockStyle.Fill;
            Controls.Add(m_host);

            return (true);
        }

        public void Enable(bool p_bEnable)
        {
            if (CustomField != null)
                CustomField.Enable(p_bEnable);
        }

        public void Hide(bool p_bHide)
        {
            if (CustomField != null)
                CustomField.Hide(p_bHide);
        }


        #region Reflection Helpers

        /// <summary>
        /// Returns null if loading the assembly, finding the type or invoking the method fails, and
        /// writes load and invoke errors to the console. Errors thrown by Activator.CreateInstance
        /// are not caught here.
        /// </summary>
        public object RunClassMethod(string moduleName, string className, string methodName, object[] parameters)
        {
            Assembly asm = null;			// So we can use it outside try/catch

            try
            {
                // LoadFrom resolves the path relative to the current directory and loads the
                // assembly into the load-from context.
                asm = Assembly.LoadFrom(moduleName);
            }

            catch (Exception e)
            {
                Console.WriteLine("EXCEPTION OUTPUT\n" + e.Message + "\n" + e.InnerException?.ToString());
                return null;
            }


            if (asm == null)
            {
                return null;
            }

            Type type = null;				// So we can use it outside try/catch
            try
            {
                type = asm.GetType(className);
            }
            catch (Exception e)
            {
                Console.WriteLine("EXCEPTION OUTPUT\n" + e.Message + "\n" + e.InnerException?.ToString());
                return null;
            }

            if (type == null)
            {
                return (null);
            }

            object objectInstance = Activator.CreateInstance(type);

            if (objectInstance == null)
            {
                return (null);
            }

            try
            {
                // A method that returns something other than bool makes this cast throw, which the
                // catch turns into a null result.
                bool ok = (bool)type.InvokeMember(methodName, BindingFlags.InvokeMethod, null, objectInstance, parameters);
            }
            catch (Exception e)
            {
                Console.WriteLine("EXCEPTION OUTPUT\n" + e.Message + "\n" + e.InnerException?.ToString());
                return null;
            }

            return objectInstance;
        }
        #endregion

        #endregion

        #region CMC custom field form events
        /// <summary>
        /// Custom fields do not have bitfields, so these are called directly from the UIEventSink
        /// </summary>
        public void FireFormInitEvent(ElterixAPI.IDevice source)
        {
            if (Control != null)
            {
                Control.Visibility = System.Windows.Visibility.Visible;
                ElterixGuiFramework.ICustomField customField = Control as ElterixGuiFramework.ICustomField;
                if (customField != null)
                {
                    customField.OnActivate();
                }
            }
            if (OnFormInit != null)
            {
                //V5 : Create and event Args
                ElterixGuiFramework.GarnovexControlHostEventArgs eventArgs = new ElterixGuiFramework.GarnovexControlHostEventArgs(source);
                OnFormInit(this, eventArgs);
            }
        }

        /// <summary>
        /// Custom fields do not have bitfields, so these are called directly from the UIEventSink
        /// </summary>        
        public void FireFormRefreshedEvent(ElterixAPI.IDevice source)
        {
            if (OnFormRefreshed != null)
            {
                //V5 : Create and event Args
                ElterixGuiFramework.GarnovexControlHostEventArgs eventArgs = new ElterixGuiFramework.GarnovexControlHostEventArgs(source);
                OnFormRefreshed(this, eventArgs);
            }
        }

        /// <summary>
        /// Custom fields do not have bitfields, so these are called directly from the UIEventSink
        /// </summary>      
        public bool FireFormExitEvent(ElterixAPI.IDevice source)
        {
            // Starts as true so the exit goes ahead when nobody handles OnFormExit. The flag also
            // stops painting once the form has been left.
            m_blnIsExitEvent = true;
            if (OnFormExit != null)
            {
                //V5 : Create and event Args
                ElterixGuiFramework.GarnovexControlHostEventArgs eventArgs = new ElterixGuiFramework.GarnovexControlHostEventArgs(source);
                OnFormExit(this, eventArgs);
                // A handler can cancel the exit by setting Failed. The control then stays visible
                // and is not deactivated, and false is returned.
                m_blnIsExitEvent = !eventArgs.Failed;
            }

            if (m_blnIsExitEvent && Control != null)
            {
                Control.Visibility = System.Windows.Visibility.Collapsed;
                ElterixGuiFramework.ICustomField customField = Control as ElterixGuiFramework.ICustomField;
                if (customField != null)
                {
                    customField.OnDeactivate();
                }
            }
            return (m_blnIsExitEvent);
        }

        /// <summary>
        /// Custom fields do not have bitfields, so these are called directly from the UIEventSink
        /// </summary>      
        public bool FireValidateFieldEvent(ElterixAPI.IDevice source )
        {
            // With no subscriber the field always counts as valid.
            if (OnValidateField == null)
                return true;

            //V5 : Create and event Args
            ElterixGuiFramework.GarnovexControlHostEventArgs eventArgs = new ElterixGuiFramework.GarnovexControlHostEventArgs(source);
            OnValidateField(this, eventArgs);

            //V5 : Check if has pass or fail the field validation trought eventArgs.
            return (!eventArgs.Failed);
        }

        #endregion

        #region Drawing of the Edit Cell for a Custom Grid

        /// <summary>
        /// Wired to Paint in the designer file.
        /// </summary>
        private void NnetGarnovexControlHost_Paint(object sender, PaintEventArgs e)
        {
            //If form exited, no need to redraw the hidden control
            if (m_blnIsExitEvent)
                return;

            Redraw();
        }

        /// <summary>
        /// Redraw the hosted control.
        /// </summary>
        private void Redraw()
        {
            if (m_host != null)
            {
                m_host.Refresh();
            }
        }

        /// <summary>
        /// Delayed Redraw using timers to allow the grid to send all the necessary messages. The delay instead of 
        /// performing multiple repeated redraws of the screen.
        /// </summary>
        public void DelayedRedraw(int delay)
        {
            //Create timer if do not exist
            if (s_gRedrawTimer == null)
                s_gRedrawTimer = new Timer();

            //Set parent control (reference used by timer to refer back to this one)
            s_gRedrawTimer.Tag = this;

            //Set delayedRedraw execution call
            s_gRedrawTimer.Tick += new EventHandler(DelayedRedrawImpl);

            //Set delay time and start timer
            s_gRedrawTimer.Interval = delay;
            s_gRedrawTimer.Start();
        }

        /// <summary>
        /// Static function used by timer once expired to execute a Redraw of his parent hosted control. 
        /// </summary>
        /// <param name="state"></param>
        /// <param name="eventArgs"></param>
        private static void DelayedRedrawImpl(object state, EventArgs eventArgs)
        {
            if (s_gRedrawTimer != null)
            {
                s_gRedrawTimer.Stop();
                // Removing a new delegate works because delegates to the same static method
                // compare equal.
                s_gRedrawTimer.Tick -= new EventHandler(DelayedRedrawImpl);
            }
            (((Timer)state).Tag as NnetGarnovexControlHost).Redraw();
        }

        #region Read Only Support
        /// <summary>
        /// This method set the Custom Field Hosting Garnovex as read only. 
        /// </summary>
        /// <param name="p_blnSetToReadOnly"></param>
        public void SetGARNOVEXReadOnly(bool p_blnSetToReadOnly)
        {
            // Any exception, including one from an extension handler, is logged and swallowed, so
            // IsReadOnlyMode may change while the After event is never raised.
            try
            {
                //Raise the Before Event so extensions can react accordingly
                if (OnBeforeSetGARNOVEXAsReadOnly != null)
                    OnBeforeSetGARNOVEXAsReadOnly(new ElterixGuiFramework.GarnovexControlSetReadOnlyEventArgs(p_blnSetToReadOnly));

                // Set after the Before event and before the tree is changed, so Before handlers
                // still see the old mode.
                IsReadOnlyMode = p_blnSetToReadOnly;
                
                    /*Only set read only when the visual element is actually a FrameworkElement*/
                if (m_host != null && m_host.Child != null && m_host.Child is System.Windows.FrameworkElement)
                    SetReadOnlyByVisualTree((System.Windows.FrameworkElement)m_host.Child, p_blnSetToReadOnly);


                //Raise the After Event so extensions can react accordingly
                if (OnAfterSetGARNOVEXAsReadOnly != null)
                    OnAfterSetGARNOVEXAsReadOnly(new ElterixGuiFramework.GarnovexControlSetReadOnlyEventArgs(p_blnSetToReadOnly));
            }
            catch (Exception e)
            {
                Console.WriteLine("SetGARNOVEXReadOnly - EXCEPTION OUTPUT\n" + e.Message + "\n" + e.InnerException?.ToString());
            }
        }

        /// <summary>
        /// This function enable or disable controls inside another framework element the elements on it's visual tree 
        /// </summary>
        /// <param name="p_control"></param>
        /// <param name="p_blnSetReadOnly"></param>
        public static void SetReadOnlyByVisualTree(System.Windows.FrameworkElement p_control, bool p_blnSetReadOnly)
        {
            try
            {
                for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(p_control); i++)
                {
                    // If is a ScrollViewer enable the scroll through all the content
                    var scrollViewer = System.Windows.Media.VisualTreeHelper.GetChild(p_control, i) as System.Windows.Controls.ScrollViewer;
                    if (scrollViewer != null)
                    {
                        scrollViewer.CanContentScroll = true;
                        scrollViewer.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
                        scrollViewer.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
                        scrollViewer.IsEnabled = true;
                    }
                };

                // Logical children that are not FrameworkElements, such as plain strings, are
                // skipped.
                foreach (var ctrl in System.Windows.LogicalTreeHelper.GetChildren(p_control))
                {
                    if (ctrl is System.Windows.FrameworkElement)
                    {
                        System.Windows.FrameworkElement tmpFrwEle = ctrl as System.Windows.FrameworkElement;
                        // Text boxes become read-only rather than disabled, so their text can
                        // still be selected. Containers other than buttons are walked recursively,
                        // and every other element is disabled.
                        if (tmpFrwEle is System.Windows.Controls.Primitives.TextBoxBase)
                            (tmpFrwEle as System.Windows.Controls.Primitives.TextBoxBase).IsReadOnly = p_blnSetReadOnly;
                        else if (tmpFrwEle is System.Windows.Markup.IAddChild && !(tmpFrwEle is System.Windows.Controls.Primitives.ButtonBase))
                            SetReadOnlyByVisualTree(tmpFrwEle, p_blnSetReadOnly);
                        else
                            tmpFrwEle.IsEnabled = !p_blnSetReadOnly;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("SetReadOnlyByVisualTree - EXCEPTION OUTPUT\n" + e.Message + "\n" + e.InnerException?.ToString());
            }
        }

        #endregion // Read Only Support


        #endregion // Drawing of the Edit Cell for a Custom Grid
    }
}
