/*
 * Shows the properties of the application's current selection in a PropertyGrid and writes edits
 * back as one undoable action. Refresh builds one ElterixPropertyContainer per selected shape from
 * its shape properties and object attributes, then gives them all to the grid. When more shapes
 * are selected than MaxNumOfItems, the grid is hidden and the Paint handler draws a message on the
 * bare control instead. BeforeSetValue arms m_bInSetValue, and the next PropertyValueChanged or
 * grid selection change applies the pending changes and clears it. Focus on the grid's children
 * and grid item changes report activation to the optional EventSink.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using ElterixAPI;
using ElterixApiExtension;
using SoldaLinEventSink;
using System.Globalization;

namespace SoldaLin
{
	/// <summary>
	/// Summary description for ElmetecProperties.
	/// </summary>
	public class ElmetecProperties : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Armed by properties_BeforeSetValue unless the design is protected; cleared only by
        /// PropertyValueChanged after the changes are applied.
        /// </summary>
        private bool			m_bInSetValue;
        private string			m_ActionName;
		/// <summary>
		/// True while the selection exceeds the limit; the grid is then hidden and the painted
		/// message shows through.
		/// </summary>
		private bool			m_bMessageMode;
        private string			m_DescriptionMessage;

        private ElmetecPropertiesEventSink m_EventSink;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PropertyGrid propertyGrid;
        private Timer m_EventTimer;

		/// <summary>
		/// Default limit of 30 shapes, used both as the cutoff in Refresh and in the painted
		/// message text.
		/// </summary>
		private int m_bMaxNumOfItems = 30;

		public ElmetecProperties()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            
            m_bInSetValue = false;
            // The timer ticks once, after 300 ms, because its handler stops it; by then the grid's
            // child controls exist and can be hooked.
            m_EventTimer.Start();
    
                        
            foreach (Control child in propertyGrid.Controls)
            {
                if (string.Compare(child.GetType().FullName, "System.Windows.Forms.PropertyGridInternal.PropertyGridView", true, CultureInfo.InvariantCulture) == 0)
                {
                    // Reflection replaces the private serviceProvider field of the grid's internal
                    // PropertyGridView, matched by full type name ignoring case, with a
                    // GridServiceProvider built on this grid.
                    child.GetType().GetField("serviceProvider", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(child, new GridServiceProvider(propertyGrid));
                }
            }
        }

        public void Refresh(object obj)
        {
            DxAPI.Application app = DxAPI.Application.ActiveApplication;
            Collection selection = app.Selection; 

			m_DescriptionMessage = null;

            // Clearing first means every early return below leaves the grid empty.
            propertyGrid.SelectedObject = null;

            // With nothing selected, the sink is told the panel is inactive and the grid is shown
            // empty rather than the message.
            if (selection == null || selection.GetCount() == 0)
			{
                if (EventSink != null)
                    EventSink.OnActivate(false);
               
				MessageMode = false;
                return;
            }

			int numOfItems = selection.GetCount(); // count

            // Example: with the default 30 and 31 shapes selected, no containers are built, the
            // grid is hidden and only the message is painted.
            if(selection.GetCount() > m_bMaxNumOfItems)
			{
				numOfItems = m_bMaxNumOfItems;
				MessageMode = true;

				propertyGrid.SelectedObjects = null;


				return;
			}
            
			MessageMode = false;

            int i = 0;
            // GetNObjectAttributes gets true when more than one shape is selected and false for a
            // single shape.
            bool checkTextAttrOnly = selection != null && selection.GetCount() > 1;
            ElterixAPI.Collection attrCollection;
            ElterixPropertyContainer[] objects = new ElterixPropertyContainer[numOfItems];


            
            foreach (DxAPI.Shape shape in selection)                     
            {  
                ElterixPropertyContainer properties = new ElterixPropertyContainer();
                // Each container reports an upcoming write through properties_BeforeSetValue,
                // which arms the later apply step.
                properties.BeforeSetValue += new PropertySpecEventHandler(properties_BeforeSetValue);

                ShapePropertyTable shapeProperties;
                shapeProperties
					= ShapePropertyTable.CreateShapeProperyTable(shape,
						m_DescriptionMessage);

                properties.AppendShapeProperties(shapeProperties);


                // A null collection leaves this container with shape properties only.
                attrCollection = shape.GetNObjectAttributes(checkTextAttrOnly);
				if  (attrCollection != null)
				{
					AttrPropertyTable attrProperties 
						= new AttrPropertyTable(attrCollection,m_DescriptionMessage);

					properties.AppendAttrProperties(attrProperties);
				}

                objects[i++] = properties;


				// Keeps i within the array, which holds numOfItems entries.
				if (i>=m_bMaxNumOfItems)
				{
					break;
				}
            }
			propertyGrid.Select();
            // With several objects, the PropertyGrid shows only the properties they have in
            // common.
            propertyGrid.SelectedObjects = objects;
        }

        void properties_BeforeSetValue(object sender, PropertySpecEventArgs e)
        {
            DxAPI.Application appObj = DxAPI.Application.ActiveApplication;

            // In a protected design the flag stays clear, so PropertyValueChanged applies nothing.
            if (appObj != null && appObj.DesignProtected)
                return;

            if(m_bInSetValue == false)
            {
                m_bInSetValue = true;
            }
        }

		private void propertyGrid_SelectedGridItemChanged(object sender, System.Windows.Forms.SelectedGridItemChangedEventArgs e)
		{            
            // Applying first commits any pending edit before the grid selection moves on.
            PropertyValueChanged();

            if (EventSink != null)
                if (m_bInSetValue == false && e.OldSelection != null)
                    EventSink.OnActivate(true);

            // When no edit is pending, a value starting with "http" that parses as an absolute
            // http or https URI is opened with Process.Start, except in service mode.
            if (m_bInSetValue == false && e != null && e.NewSelection != null && e.NewSelection.Value != null)
            {
                string value = e.NewSelection.Value.ToString();
                Uri uri;
                if (value.StartsWith("http") && ZenraFen.DXUtils.IsDxServiceMode == false
                    && Uri.TryCreate(value, UriKind.Absolute, out uri)
                    && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    System.Diagnostics.Process.Start(uri.AbsoluteUri);
                }
            }
        }

		private void propertyGrid_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
            PropertyValueChanged();
		}

        public int MaxNumOfItems
        {
            get { return m_bMaxNumOfItems; }
            set { m_bMaxNumOfItems = value; }
        }
        
        /// <summary>
        /// Hiding the grid exposes the control surface that ElmetecProperties_Paint draws on.
        /// </summary>
        public bool MessageMode
		{
			set
			{
				m_bMessageMode = value;
				propertyGrid.Visible = !m_bMessageMode;
				return;
			}
			get
			{
				return m_bMessageMode;
			}
		}

        /// <summary>
        /// BeginAction and EndAction bracket ApplyChanges, so all container changes form one action
        /// named "Set properties". The flag is cleared afterwards so that later events do nothing
        /// until the next BeforeSetValue.
        /// </summary>
        private void PropertyValueChanged()
        {
            // flush all Property Factory
            if (m_bInSetValue)
            {
                m_ActionName = "Set properties";
                DxAPI.Application appObj = DxAPI.Application.ActiveApplication;
                appObj.BeginAction(m_ActionName);
                PropertyContainer.ApplyChanges();
                appObj.EndAction(m_ActionName);
                m_bInSetValue = false;
            }
        }

        private void ElmetecProperties_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            string displayText  = "Unavailable, select up to " + m_bMaxNumOfItems.ToString() + " objects";
            Rectangle bounds = this.ClientRectangle;
            Rectangle textBounds = bounds;
            int py = 35;

            textBounds.Inflate(-8, 0);
            // Centers a 35-pixel band vertically. Example: a height of 372 gives Y = 186 - 17 =
            // 169, because 35 / 2 is 17 in integer division. The earlier Inflate trims 8 pixels
            // from each side.
            textBounds.Y = bounds.Top + bounds.Height / 2 - py / 2;
            textBounds.Height = py;


            StringFormat textFormat = new StringFormat();

            textFormat.Alignment = StringAlignment.Center;
            Font font = new Font("Calibari", 11, FontStyle.Bold);
            e.Graphics.DrawString(displayText, font, new System.Drawing.SolidBrush(Color.Black), textBounds, textFormat);
        }

        public SoldaLinEventSink.ElmetecPropertiesEventSink EventSink
        {
            get { return m_EventSink; }
            set { m_EventSink = value; }
        }

        /// <summary>
        /// Each edit command sends keystrokes to whichever window has focus, and SendWait waits
        /// until they are processed.
        /// </summary>
        public void Delete()
        {
            SendKeys.SendWait("{DELETE}");
        }

        public void Copy()
        {
            SendKeys.SendWait("^(C)");
        }

        public void Paste()
        {
            // Paste sends Delete before Ctrl+V.
            SendKeys.SendWait("{DELETE}");
            SendKeys.SendWait("^(V)");
        }

        public void Cut()
        {
            SendKeys.SendWait("^(X)");
        }

        private void m_EventTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first means the focus handlers are attached only once.
            m_EventTimer.Stop();

            // Fixed client points are probed for the grid view and the toolbar. If no child sits
            // at a point, that hook and any after it are skipped.
            Control view = propertyGrid.GetChildAtPoint(new Point(40, 100));
        
            if (view == null)
                return;

            view.GotFocus += new EventHandler(view_GotFocus);

            Control toolbar = propertyGrid.GetChildAtPoint(new Point(20, 20));
            if (toolbar == null)
                return;

            toolbar.GotFocus += new EventHandler(toolbar_GotFocus);
        }

        void toolbar_GotFocus(object sender, EventArgs e)
        {
            OnGotFocus();
        }

        void view_GotFocus(object sender, EventArgs e)
        {
            OnGotFocus();
        }

        /// <summary>
        /// Focus on either hooked child reports the panel as active.
        /// </summary>
        void OnGotFocus()
        {
            if (EventSink != null)
                EventSink.OnActivate(true);
        }

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.m_EventTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(242)))), ((int)(((byte)(245)))));
            this.propertyGrid.CategorySplitterColor = System.Drawing.SystemColors.ControlLight;
            this.propertyGrid.CommandsBorderColor = System.Drawing.Color.Transparent;
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.propertyGrid.HelpBackColor = System.Drawing.SystemColors.ControlLight;
            this.propertyGrid.HelpBorderColor = System.Drawing.Color.Transparent;
            this.propertyGrid.HelpVisible = false;
            this.propertyGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(242)))), ((int)(((byte)(245)))));
            this.propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.SelectedItemWithFocusBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(136)))), ((int)(((byte)(166)))));
            this.propertyGrid.SelectedObject = this.propertyGrid;
            this.propertyGrid.Size = new System.Drawing.Size(452, 372);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.ViewBorderColor = System.Drawing.Color.White;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            this.propertyGrid.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.propertyGrid_SelectedGridItemChanged);
            // 
            // m_EventTimer
            // 
            this.m_EventTimer.Interval = 300;
            this.m_EventTimer.Tick += new System.EventHandler(this.m_EventTimer_Tick);
            // 
            // ElmetecProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.propertyGrid);
            this.Name = "ElmetecProperties";
            this.Size = new System.Drawing.Size(452, 372);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ElmetecProperties_Paint);
            this.ResumeLayout(false);

		}
		#endregion


	}
}
