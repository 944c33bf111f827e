using System;
using System.Windows.Forms;
using ZenviNo;

namespace SoldaLin
{
	public partial class SolidFillControl : UserControl
	{
		public SolidFillControl()
		{
			InitializeComponent();
		}

		public void InitControl(int nTransparenctVal)
		{
			scrollBarTransparency.Init(0, 100, 1, 5);
			scrollBarTransparency.Value = nTransparenctVal;
			// Subscribes after the initial Value is set, so that seeding the value does not mark
			// the style as changed. Each call adds another handler.
			scrollBarTransparency.valueChangedCallBacks += OnTransparencyChanged;
		}

		public System.Drawing.Color FillColor
		{
			get
			{
				return this.colorPickerComboFill.Color;
			}
			set
			{ 
				this.colorPickerComboFill.Color = value; 
			}
		}

		private void OnTransparencyChanged(Object sender, ValueChangedEventArgs args)
		{
			// When no format form exists, the change is ignored.
			FormatShapeForm form = FormatShapeForm.Init;
			if (form == null)
				return;  // on notification that the value is changed (e.g. incremented by one of the scroll buttons) 
			form.ApplyButtonEnabled = true;
			// Converts a percentage into an opacity byte, inverted so that 0% transparency gives
			// 255 and 100% gives 0. For example, 40 * 2.55 = 102, so 255 - 102 = 153.
			form.GActiveStyle.FillAlphaBlend = (byte)(255 - (int)(args.Value * 2.55f)); // Transparency percentage / 100 * 255 -> a number for the control between 0-255. 
			// in the case of an autoshape , you need to redraw it 
			if (form.GActiveStyle == form.GStyle)
				form.FillShape.Preview.Refresh();
			else
				form.ShadowFill.Preview.Refresh();
		}

		private void colorPickerComboFill_Changed(object sender, System.EventArgs e)
		{
			FormatShapeForm form = FormatShapeForm.Init;
			if (form == null)
				return;

			TabPageName activeTab = form.CurActivePage;
			form.ApplyButtonEnabled = true;

			form.GActiveStyle.FillColor = this.colorPickerComboFill.Color;
			// Compares ARGB values rather than Color instances, because the == operator on Color
			// also compares names, and a picked transparent colour may not equal the named
			// Color.Transparent.
			if (colorPickerComboFill.Color.ToArgb() == System.Drawing.Color.Transparent.ToArgb())
				form.GActiveStyle.FillType = DxAPI.DxAPIFillType.FillNone;
			else
				form.GActiveStyle.FillType = DxAPI.DxAPIFillType.FillSolid;
			// in the case of an autoshape , you need to redraw it 
			if (activeTab == TabPageName.Fill)
				form.FillShape.Preview.Refresh();
			else
				form.ShadowFill.Preview.Refresh();
		}
	}
}
