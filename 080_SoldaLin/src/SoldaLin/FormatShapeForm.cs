/*
 * Dialog that edits the graphic style of the current selection or, when nothing is selected, of
 * the document. StartFormatShapeForm disposes any earlier instance, builds a new form for the
 * requested format type, calls Initialize and shows it modally over a window given by its raw
 * handle. Initialize loads the style, prepares a shadow style, uses InitControls to drop the tab
 * pages that don't fit the format type, and builds a preview shape that carries a style built from
 * the loaded one. The tab Enter handlers record the current page and switch GActiveStyle between
 * the main and shadow styles. ApplyChanges stores the shadow style in the main style, then assigns
 * that style to each selected shape or to the document between one BeginAction and EndAction pair.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using ElterixAPI;
using DxAPI;
using System.ComponentModel;

namespace SoldaLin
{
	public class FormatShapeForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The single dialog instance; StartFormatShapeForm disposes it before creating a
		/// replacement, and Init returns it.
		/// </summary>
		static FormatShapeForm						s_FormatShape;
		private DxAPIFormatType						m_formatType;
		/// <summary>
		/// True when the edited style has area properties; false from the start only for
		/// Format_Link, and cleared by Initialize when the style has no fill. It decides whether
		/// the Fill and Shadow tabs stay and whether the preview is a rectangle or a line.
		/// </summary>
		private bool								m_bAreaShape;
		/// <summary>
		/// Style edited on the Shadow tab; ApplyChanges copies it into m_GraphicStyle.GShadowStyle.
		/// </summary>
		private GraphicStyle							m_ShadowGraphicStyle;

		/// <summary>
		/// Null when the selection was empty, which makes ApplyChanges set the document style
		/// instead of styling shapes.
		/// </summary>
		private Collection							m_Shapes;
		private Shape								m_Shape;
		private GraphicStyle						m_GraphicStyle;
		/// <summary>
		/// Style that the tab controls edit: m_GraphicStyle on the Fill and Image tabs,
		/// m_ShadowGraphicStyle on the Shadow tab.
		/// </summary>
		private GraphicStyle						m_ActiveGraphicStyle;
		private TabPageName							m_ActivePage;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.TabPage tabPageLink;
		private SoldaLin.LinkControl linkControl;
		private System.Windows.Forms.TabPage tabPageShadow;
		private SoldaLin.FillShapeControl shadowShapeControl;
		private System.Windows.Forms.TabPage tabPageFill;
		private SoldaLin.FillShapeControl fillShapeControl;		
		private System.Windows.Forms.TabPage tabPageLine;
		private SoldaLin.LineStyleControl lineStyleControl;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.TabPage tabPageImage;
		private SoldaLin.ImageControl imageControl;


		#region "Initializer"
		/// <summary>
		/// nHndl is the owner window handle as an int. The return value is true on every path
		/// because the dialog result is not used.
		/// </summary>
		public static bool StartFormatShapeForm(int nHndl,int type)
		{
            if (s_FormatShape != null)
			{
				s_FormatShape.Dispose();
				s_FormatShape = null;
			}

			// Wrapping the raw handle in a NativeWindow lets it serve as the modal owner; the
			// handle is released once the dialog closes.
			NativeWindow wind = new NativeWindow();
			wind.AssignHandle(new System.IntPtr(nHndl));
			s_FormatShape = new FormatShapeForm((DxAPIFormatType)type);
			s_FormatShape.Initialize();
			s_FormatShape.ShowDialog(wind);
			wind.ReleaseHandle();

			return true;
		}

		/// <summary>
		/// Null until StartFormatShapeForm has run once.
		/// </summary>
		public static FormatShapeForm Init
		{
			get {return s_FormatShape;}
		}

		public FormatShapeForm(DxAPIFormatType type)
		{
			InitializeComponent();

            // A Format_Line request opens as Format_Shape with setLineTab set, so InitControls
            // leaves the Line tab selected instead of switching to Fill.
            if ( type == DxAPIFormatType.Format_Line )
			{
				type = DxAPIFormatType.Format_Shape;
				setLineTab = true;
			}

			m_formatType = type;

			m_bAreaShape = (type != DxAPIFormatType.Format_Link );
			m_GraphicStyle = new GraphicStyle();
			m_ShadowGraphicStyle = null;
			m_ActiveGraphicStyle = m_GraphicStyle;
		}

		
		/// <summary>
		/// Must run after the constructor and before the dialog is shown. The style has to be
		/// loaded before InitControls, because that method reads m_bAreaShape and
		/// GStyle.SupportsImageEffects.
		/// </summary>
		public void Initialize()
		{
			// see which shapes exist in selection
			Collection shapes = (DxAPI.Application.ActiveApplication).Selection;			

			//Determine the intersect of all shapes on the currently active graphic style
			//if selection does not contain any shapes, get the document style
			if (shapes.GetCount () == 0)
			{
				m_Shapes = null;
				DxAPI.GraphicStyle.GetDocStyle (m_GraphicStyle);
			}
			else
			{
				// m_GraphicStyle receives the properties the selected shapes share for this format
				// type; the returned collection is the set ApplyChanges later restyles.
				m_Shapes = m_GraphicStyle.GetIntersection (shapes, formatType);
			}

			m_ShadowGraphicStyle =  m_GraphicStyle.GShadowStyle;
			//If shapes in the selection do not have a fill set this to false because it means there are links in the selected set
			if (!m_GraphicStyle.SupportsFill)
			{	
				m_bAreaShape = false;
			}

			// With no existing shadow style, a default one is created with no outline and the main
			// style's line roundness.
			if (m_ShadowGraphicStyle == null)
			{
				m_ShadowGraphicStyle = new GraphicStyle ();
				m_ShadowGraphicStyle.HasOutLine = false;
				m_ShadowGraphicStyle.LineRoundness = m_GraphicStyle.LineRoundness;
				m_ShadowGraphicStyle.ResetState ();
			}

			InitControls ();

			//start off with apply disabled
			buttonApply.Enabled = false;

			//GetIntersection has set the STYLE_TOUCHED flag on all the shapes on the graphic style - need to clear this flag in order to ensure correct cascade
			GraphicStyle gStyle = new GraphicStyle (m_GraphicStyle);
			gStyle.Touch ();

			//Create the shape you are going to preview
			switch (formatType)
			{
				case DxAPIFormatType.Format_Link:
					CreateLinkShape(m_GraphicStyle.LinkConnType);
					break;

				case DxAPIFormatType.Format_Picture:
					// Picture preview: a symbol copying the style's preview image, placed in the
					// scaled-down rectangle computed by imageControl.
					m_Shape = new SymbolShape();
					((SymbolShape) m_Shape).CopySymbol (m_GraphicStyle.PreviewImage);

					//Retrieve scaled down preview rect
					Rectangle prevImageRect;
					prevImageRect = imageControl.GetCustPreviewRect ((SymbolShape) m_Shape);
					m_Shape.Position = prevImageRect;
					break;

				case DxAPIFormatType.Format_Shape:	
					// Area styles preview on a rectangle in the fill control's preview area;
					// otherwise the preview is a diagonal line.
					if (m_bAreaShape) 
					{
						m_Shape = new RectShape ();
						m_Shape.Type = DxAPIShapeType.Rect; // Area Styles are applied to rectangles
						m_Shape.Position = fillShapeControl.GetCustPreviewRect ();
					}
					else
					{
						CreateLineShape ();
					}
					break;
			}

			//Set the graphic style for the shape that will be previewed
			m_Shape.GStyle = gStyle;
		}

		/// <summary>
		/// Example: Format_Shape with an area style and no setLineTab keeps Line, Fill and Shadow
		/// and selects Fill; with a non-area style only Line remains. m_ActivePage is set to match
		/// each explicit selection.
		/// </summary>
		public void InitControls()
		{
            System.Windows.Forms.TabControl.TabPageCollection pages = tabControl.TabPages;

			switch(formatType)
			{
				case DxAPIFormatType.Format_Link: // Format just the links
					Text		= "Format Link";
					InitLinkProperties();
					pages.Remove(tabPageFill);
					pages.Remove(tabPageShadow);
                    pages.Remove(tabPageImage);
                    tabControl.SelectedIndex = pages.IndexOf(tabPageLink);
                    m_ActivePage = TabPageName.Link;
					break;
				case DxAPIFormatType.Format_Picture: // Format picture
					Text = "Format Picture";
					pages.Remove(tabPageLink);
					imageControl.InitControls();
                    //If we can set image effects we want to display these first
                    if (GStyle.SupportsImageEffects)
                    {
                        tabControl.SelectedIndex = pages.IndexOf(tabPageImage);
                        m_ActivePage = TabPageName.Image;
                    }
                    else //Else display line tab
                    {
                        tabControl.SelectedIndex = pages.IndexOf(tabPageLine);
                        m_ActivePage = TabPageName.Line;
                    }
					break;
				case DxAPIFormatType.Format_Shape: 
					if (!m_bAreaShape)
					{
                        pages.Remove(tabPageShadow);
                        pages.Remove(tabPageFill);
					}

					pages.Remove(tabPageLink);
                    pages.Remove(tabPageImage);

					InitFillProperties();

					if ( m_bAreaShape && !setLineTab )
					{
                        tabControl.SelectedIndex = pages.IndexOf(tabPageFill);
                        m_ActivePage = TabPageName.Fill;
					}
					break;
			}

			// Runs for every format type because no branch removes the Line tab.
			InitLineProperties();
		}
		
		#endregion

		#region "Initialize Tabs Properties."

		public void InitLinkProperties()
		{
			linkControl.InitControls();
		}


		public void InitFillProperties()
		{
			// When the active style has no fill, both the Fill and Shadow pages go; otherwise the
			// main fill control loads with true and the shadow control with false.
			if(!GActiveStyle.SupportsFill)
			{
                System.Windows.Forms.TabControl.TabPageCollection pages = tabControl.TabPages;
				if(pages == null) return;
				if(tabPageFill != null) pages.Remove(tabPageFill);
				if(tabPageShadow != null) pages.Remove(tabPageShadow);
			}
			else
			{
				fillShapeControl.InitControls(true);
				shadowShapeControl.InitControls(false);
			}
		}


		public void InitLineProperties()
		{
			lineStyleControl.InitControls();
		}

		#endregion "Initialize Tabs Properties."
		
		#region "Shape Points Initialize"

		/// <summary>
		/// Example: a preview rectangle at (10,20) of size 100x50 gives the points (10,70) and
		/// (110,20).
		/// </summary>
		private void CreateLineShape()
		{
			// Get two points from the lineStyleControl preview rect - return a diagonal (for example BottomLeft and TopRight)
			m_Shape = new PolyShape ();
			m_Shape.Type = DxAPIShapeType.Polyline;

			Rectangle prevLineRect;
			prevLineRect = lineStyleControl.GetCustPreviewRect ();
			Point BottomLeft = new Point(prevLineRect.Left, prevLineRect.Bottom);
			Point TopRight = new Point (prevLineRect.Right, prevLineRect.Top);

			ArrayList points = new ArrayList ();
			points.Add (BottomLeft);
			points.Add (TopRight);

			((PolyShape) m_Shape).SetPoints (points);
			
			GraphicStyle gStyle = new GraphicStyle (m_GraphicStyle);
			gStyle.Touch ();
			m_Shape.GStyle = gStyle;
		}

		/// <summary>
		/// Same diagonal as CreateLineShape, but joined by ConnectPoints using the link connection
		/// type from m_GraphicStyle.
		/// </summary>
		public void CreateLinkShape(DxAPILinkConnType connection)
		{
			m_Shape = new LinkShape();
			m_Shape.Type = DxAPIShapeType.Polyline;
			
			//Get two points from the linkControl preview rect - return a diagonal (for example BottomLeft and TopRight)
			Rectangle prevLineRect;
			prevLineRect = linkControl.GetCustPreviewRect ();
			Point BottomLeft = new Point(prevLineRect.Left, prevLineRect.Bottom);
			Point TopRight = new Point (prevLineRect.Right, prevLineRect.Top);

			((LinkShape) Shape).ConnectPoints (BottomLeft, TopRight, m_GraphicStyle.LinkConnType);

			GraphicStyle gStyle = new GraphicStyle (m_GraphicStyle);
			gStyle.Touch ();
			m_Shape.GStyle = gStyle;
		}
		#endregion

		#region "Property Definitions"
		public DxAPIFormatType formatType
		{
			get {return m_formatType;}
			set {m_formatType = value;}
		}

		/// <summary>
		/// Protected access to m_bAreaShape.
		/// </summary>
		protected bool ShapeState
		{
			get { return m_bAreaShape; }
			set { m_bAreaShape = value; }
		}

		
		public GraphicStyle GShadowStyle
		{
			get {return m_ShadowGraphicStyle;}
			set {m_ShadowGraphicStyle = value;}
		}

		public FillShapeControl FillShape
		{
			get { return fillShapeControl; } 
		}

		public FillShapeControl ShadowFill
		{
			get { return shadowShapeControl; }
		}
		
		public Collection Shapes
		{
			get {return m_Shapes;}
			set {m_Shapes = value;}
		}

		public Shape Shape
		{
			get {return m_Shape;}
			set {m_Shape = value;}
		}

		public GraphicStyle GStyle
		{
			get {return m_GraphicStyle;}
			set {m_GraphicStyle = value;}
		}

		public GraphicStyle GActiveStyle
		{
			get {return m_ActiveGraphicStyle;}
			set {m_ActiveGraphicStyle = value;}
		}

		/// <summary>
		/// Set only by the constructor, for Format_Line requests.
		/// </summary>
		protected bool setLineTab {get; set;}

		internal TabPageName CurActivePage
		{
			get { return m_ActivePage; }
			set { m_ActivePage = value; }
		}
		#endregion

		#region "Event Handling"
		public System.Windows.Forms.TabControl FormatTabs
		{
			get{return tabControl;}
		}

		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			ApplyChanges();
		}
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			ApplyChanges();
			Close();
		}

		/// <summary>
		/// Shared by Apply and OK. The shadow style is stored first so it is part of the style
		/// assigned below. Bring2Front is reset afterwards, so a second Apply does not bring links
		/// to the front again.
		/// </summary>
		private void ApplyChanges()
		{
			// Transfer the result to the object
			m_GraphicStyle.GShadowStyle = m_ShadowGraphicStyle;

			DxAPI.Application app = DxAPI.Application.ActiveApplication;
			if(app == null) return;

			// If applicable, make the format applicable to all links.
			if(linkControl != null && linkControl.SetAsDefault)
				linkControl.SetAsProtocolDefault();

			// Check if "bring to front" is checked in line style tab.
			if (linkControl != null && lineStyleControl != null && m_Shapes != null && lineStyleControl.Bring2Front == true)
				GStyle.BringLinksToFront(m_Shapes);
			// Don't want to set "Bring link to front" value again after preveious call
			lineStyleControl.Bring2Front = false;
			
			// All style assignments happen between BeginAction and EndAction calls that use the
			// same action name.
			app.BeginAction("DxAPIGraphicStyle");

			//If there are shapes selected apply graphic style to only the shapes in the selected set
			//else if there are no selected shapes then we apply the graphic style to the document
			if (m_Shapes != null)
			{
				// Every selected shape receives the same m_GraphicStyle object.
				foreach ( Shape shp in m_Shapes )
               {
                    shp.GStyle = m_GraphicStyle;
               }
			}
			else
			{
				GraphicStyle.SetDocStyle (GStyle);
			}

			app.EndAction("DxAPIGraphicStyle");
		}


		/// <summary>
		/// Reloads the fill controls against the main style and redraws the preview, since the
		/// Shadow tab may have left the other style active.
		/// </summary>
		private void tabPageFill_Enter(object sender, System.EventArgs e)
		{
			//Setting both m_GraphicStyle and m_ActiveGraphicStyle to the same style
			m_ActivePage = TabPageName.Fill;
			m_ActiveGraphicStyle = m_GraphicStyle;
			fillShapeControl.InitControls (true);
			fillShapeControl.Preview.Refresh ();
		}

		private void tabPageLine_Enter(object sender, System.EventArgs e)
		{
			m_ActivePage = TabPageName.Line;
		}

		private void tabPageLink_Enter(object sender, System.EventArgs e)
		{
			m_ActivePage = TabPageName.Link;
		}

		/// <summary>
		/// The shadow control edits m_ShadowGraphicStyle from here on, loaded with false to mark it
		/// as the shadow control.
		/// </summary>
		private void tabPageShadow_Enter(object sender, System.EventArgs e)
		{
			m_ActivePage = TabPageName.Shadow;
			m_ActiveGraphicStyle = m_ShadowGraphicStyle;
			shadowShapeControl.InitControls(false);
			shadowShapeControl.Preview.Refresh ();
		}

		/// <summary>
		/// Image edits use the main style, like the Fill tab.
		/// </summary>
		private void tabPageImage_Enter(object sender, System.EventArgs e)
		{
			m_ActivePage = TabPageName.Image;
			m_ActiveGraphicStyle = m_GraphicStyle;
			imageControl.InitControls ();
		}

		/// <summary>
		/// Closes without calling ApplyChanges; anything already applied with Apply stays.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			Close ();
		}

		public void SetOKButtonFocus()
		{
			buttonOK.Focus ();
		}

		/// <summary>
		/// Set-only switch for the Apply button; Initialize turns the button off.
		/// </summary>
		public bool ApplyButtonEnabled
		{
			set {buttonApply.Enabled = value;}
		}
		#endregion

		#region "Windows Event Handling"
		/// <summary>
		/// The title-bar Help button and the help key both open the same help topic through
		/// RunHelp.
		/// </summary>
		private void FormatShapeForm_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			RunHelp();
		}

		private void FormatShapeForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			RunHelp();
		}

		private void RunHelp()
		{
			DaldeTix.HelpManager.RunHelp("Format Shape");
		}
		#endregion

		#region "Windows Form Designer generated code; from code containment"

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer components container is disposed only on an explicit Dispose, not
			// during finalization.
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
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.tabPageLink = new System.Windows.Forms.TabPage();
            this.linkControl = new SoldaLin.LinkControl();
            this.tabPageShadow = new System.Windows.Forms.TabPage();
            this.shadowShapeControl = new SoldaLin.FillShapeControl();
            this.tabPageFill = new System.Windows.Forms.TabPage();
            this.fillShapeControl = new SoldaLin.FillShapeControl();
            this.tabPageLine = new System.Windows.Forms.TabPage();
            this.lineStyleControl = new SoldaLin.LineStyleControl();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageImage = new System.Windows.Forms.TabPage();
            this.imageControl = new SoldaLin.ImageControl();
            this.buttonApply = new System.Windows.Forms.Button();
            this.tabPageLink.SuspendLayout();
            this.tabPageShadow.SuspendLayout();
            this.tabPageFill.SuspendLayout();
            this.tabPageLine.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(331, 289);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(250, 289);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // tabPageLink
            // 
            this.tabPageLink.Controls.Add(this.linkControl);
            this.tabPageLink.Location = new System.Drawing.Point(4, 22);
            this.tabPageLink.Name = "tabPageLink";
            this.tabPageLink.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageLink.Size = new System.Drawing.Size(471, 244);
            this.tabPageLink.TabIndex = 3;
            this.tabPageLink.Text = "Link";
            this.tabPageLink.UseVisualStyleBackColor = true;
            this.tabPageLink.Enter += new System.EventHandler(this.tabPageLink_Enter);
            // 
            // linkControl
            // 
            this.linkControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkControl.Location = new System.Drawing.Point(3, 3);
            this.linkControl.Name = "linkControl";
            this.linkControl.SetAsDefault = false;
            this.linkControl.Size = new System.Drawing.Size(465, 238);
            this.linkControl.TabIndex = 0;
            // 
            // tabPageShadow
            // 
            this.tabPageShadow.Controls.Add(this.shadowShapeControl);
            this.tabPageShadow.Location = new System.Drawing.Point(4, 22);
            this.tabPageShadow.Name = "tabPageShadow";
            this.tabPageShadow.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageShadow.Size = new System.Drawing.Size(471, 244);
            this.tabPageShadow.TabIndex = 2;
            this.tabPageShadow.Text = "Shadow";
            this.tabPageShadow.UseVisualStyleBackColor = true;
            this.tabPageShadow.Enter += new System.EventHandler(this.tabPageShadow_Enter);
            // 
            // shadowShapeControl
            // 
            this.shadowShapeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shadowShapeControl.Location = new System.Drawing.Point(3, 3);
            this.shadowShapeControl.Name = "shadowShapeControl";
            this.shadowShapeControl.Size = new System.Drawing.Size(465, 238);
            this.shadowShapeControl.TabIndex = 0;
            // 
            // tabPageFill
            // 
            this.tabPageFill.Controls.Add(this.fillShapeControl);
            this.tabPageFill.Location = new System.Drawing.Point(4, 22);
            this.tabPageFill.Name = "tabPageFill";
            this.tabPageFill.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageFill.Size = new System.Drawing.Size(471, 244);
            this.tabPageFill.TabIndex = 1;
            this.tabPageFill.Text = "Fill";
            this.tabPageFill.UseVisualStyleBackColor = true;
            this.tabPageFill.Enter += new System.EventHandler(this.tabPageFill_Enter);
            // 
            // fillShapeControl
            // 
            this.fillShapeControl.BackColor = System.Drawing.Color.Transparent;
            this.fillShapeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillShapeControl.Location = new System.Drawing.Point(3, 3);
            this.fillShapeControl.Name = "fillShapeControl";
            this.fillShapeControl.Size = new System.Drawing.Size(465, 238);
            this.fillShapeControl.TabIndex = 0;
            // 
            // tabPageLine
            // 
            this.tabPageLine.Controls.Add(this.lineStyleControl);
            this.tabPageLine.Location = new System.Drawing.Point(4, 22);
            this.tabPageLine.Name = "tabPageLine";
            this.tabPageLine.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageLine.Size = new System.Drawing.Size(471, 244);
            this.tabPageLine.TabIndex = 0;
            this.tabPageLine.Text = "Line";
            this.tabPageLine.UseVisualStyleBackColor = true;
            this.tabPageLine.Enter += new System.EventHandler(this.tabPageLine_Enter);
            // 
            // lineStyleControl
            // 
            this.lineStyleControl.BackColor = System.Drawing.Color.Transparent;
            this.lineStyleControl.Bring2Front = false;
            this.lineStyleControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lineStyleControl.Location = new System.Drawing.Point(3, 3);
            this.lineStyleControl.Name = "lineStyleControl";
            this.lineStyleControl.Size = new System.Drawing.Size(465, 238);
            this.lineStyleControl.TabIndex = 0;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageLine);
            this.tabControl.Controls.Add(this.tabPageFill);
            this.tabControl.Controls.Add(this.tabPageShadow);
            this.tabControl.Controls.Add(this.tabPageLink);
            this.tabControl.Controls.Add(this.tabPageImage);
            this.tabControl.Location = new System.Drawing.Point(13, 13);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(479, 270);
            this.tabControl.TabIndex = 3;
            // 
            // tabPageImage
            // 
            this.tabPageImage.Controls.Add(this.imageControl);
            this.tabPageImage.Location = new System.Drawing.Point(4, 22);
            this.tabPageImage.Name = "tabPageImage";
            this.tabPageImage.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageImage.Size = new System.Drawing.Size(471, 244);
            this.tabPageImage.TabIndex = 4;
            this.tabPageImage.Text = "Image";
            this.tabPageImage.UseVisualStyleBackColor = true;
            this.tabPageImage.Enter += new System.EventHandler(this.tabPageImage_Enter);
            // 
            // imageControl
            // 
            this.imageControl.Location = new System.Drawing.Point(3, 3);
            this.imageControl.Name = "imageControl";
            this.imageControl.Size = new System.Drawing.Size(472, 258);
            this.imageControl.TabIndex = 0;
            // 
            // buttonApply
            // 
            this.buttonApply.Enabled = false;
            this.buttonApply.Location = new System.Drawing.Point(412, 289);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 23);
            this.buttonApply.TabIndex = 2;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // FormatShapeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(504, 324);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormatShapeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Format Shape";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FormatShapeForm_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FormatShapeForm_HelpRequested);
            this.tabPageLink.ResumeLayout(false);
            this.tabPageShadow.ResumeLayout(false);
            this.tabPageFill.ResumeLayout(false);
            this.tabPageLine.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageImage.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
