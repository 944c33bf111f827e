using System.Collections.Generic;

namespace DxAPI
{
    public unsafe partial class NreDXLogicContext
    {
        /// <summary>
        /// The devices placed on the drawing; with no drawing, the devices selected in the host's
        /// views. Shapes that hold no device are skipped.
        /// </summary>
        public IEnumerable<NreAPI.Device> GetDevices(Drawing drawing)
        {
            List<NreAPI.Device> devices = new List<NreAPI.Device>();
            if (drawing == null)
            {
                foreach (int index in Module1.NreDXLogic_GetSelectedDevices(m_pHolder->mp_logic))
                {
                    NreAPI.Device device = NreAPI.Device.GetDevice(index);
                    if (device != null)
                    {
                        devices.Add(device);
                    }
                }
                return devices;
            }
            foreach (Shape shape in drawing.GetShapeList(Layer.DXAPI_LAYER_FOREGROUND))
            {
                DeviceShape deviceShape = shape as DeviceShape;
                NreAPI.Device device = deviceShape == null ? null : deviceShape.GetDevice();
                if (device != null)
                {
                    devices.Add(device);
                }
            }
            return devices;
        }
    }
}
