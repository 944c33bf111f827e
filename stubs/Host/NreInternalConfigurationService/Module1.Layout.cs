// Stands in for the native host's graphics engine as NreInternalConfigurationService asks it for a
// device's layout: a picture of the device in the view asked for (front: a slot per device configured
// in it; rear: a socket per port; other views as the front), at the size, background and JPEG quality
// of the request, and the place of each slot in it. Compiled into NreInternalConfigurationService.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Host;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;

internal partial class Module1
{
    internal static unsafe LayoutResponse ProcessLayoutRequest(DeviceViewID view, LayoutRequest request, NreDevice* pDevice, int bProductLayout)
    {
        HostDevice device = NativeHeap.Get<HostDevice>(pDevice);
        LayoutResponse response = new LayoutResponse { DeviceView = view };
        if (device == null)
        {
            response.OperationError = new ErrorInfo { ShortErrorText = "No device", LongErrorText = "The layout names no device" };
            return response;
        }
        int width = request.Dimensions != null && request.Dimensions.Width >= 1 ? (int)request.Dimensions.Width : 480;
        int height = request.Dimensions != null && request.Dimensions.Height >= 1 ? (int)request.Dimensions.Height : 120;
        List<string> cells = view == DeviceViewID.Rear ? device.Ports.Select(p => p.Name).ToList() : device.Sons.Select(s => s.Name).ToList();
        using (Bitmap bmp = new Bitmap(width, height))
        using (Graphics g = Graphics.FromImage(bmp))
        using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(6f, height / 12f), GraphicsUnit.Pixel))
        {
            RGB back = request.BackgroundColor;
            g.Clear(back == null ? Color.White : Color.FromArgb(back.Red, back.Green, back.Blue));
            g.DrawRectangle(Pens.Black, 1, 1, width - 3, height - 3);
            g.DrawString(device.Name + " (" + view + ")", font, Brushes.Black, 4, 4);
            int top = height / 3, cellWidth = cells.Count == 0 ? 0 : (width - 8) / cells.Count;
            for (int i = 0; i < cells.Count; i++)
            {
                Rectangle r = new Rectangle(4 + i * cellWidth, top, cellWidth - 4, height - top - 6);
                g.FillRectangle(Brushes.Gainsboro, r);
                g.DrawRectangle(Pens.DimGray, r);
                g.DrawString(cells[i], font, Brushes.Black, r.X + 2, r.Y + 2);
                response.GraphicalSlots.Add(new GraphicalSlotInfo
                {
                    SlotID = i + 1,
                    SlotName = cells[i],
                    ShortSlotName = (i + 1).ToString(),
                    SlotNamePlusCardName = (i + 1) + ": " + cells[i],
                    IsOccupied = view != DeviceViewID.Rear || device.Ports[i].Link != null,
                    Position = new Rect(r.Left, r.Right, r.Top, r.Bottom)
                });
            }
            using (MemoryStream stream = new MemoryStream())
            {
                SaveJPG(bmp, stream, request.ImageQuality > 0 ? request.ImageQuality : 90L);
                response.Image = stream.ToArray();
            }
        }
        response.AspectRatio = (double)width / height;
        return response;
    }
}
