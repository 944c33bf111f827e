/*
 * Adapts a Device to IDeviceWrapper by forwarding each call to WorkingDevice and wrapping any
 * returned devices in new DeviceWrapper objects; WorkingDevice must be set before any method is
 * called.
 */
using System.Collections.Generic;
using ElterixAPI;
using NreAPI;
using CiscoHashCodeHelper.Interfaces;

namespace CiscoHashCodeHelper
{
    public  class DeviceWrapper : IDeviceWrapper
    {
        public Device WorkingDevice { get; set; }

        public string GetValidationCheckRequestWS()
        {
           return WorkingDevice.GetValidationCheckRequestWS();
        }

        public IDeviceWrapper Find(string toFind)
        {
           // The result is wrapped without a check, so a failed lookup still yields a wrapper
           // holding whatever Find returned.
           Device findResult = WorkingDevice.Find(toFind);

           return  new DeviceWrapper()
            {
                WorkingDevice = findResult,
            };


        }
        public List<IDeviceWrapper> GetPhysicalChildrenConsideringSystemRelation()
        {
            // Each call builds a new list of new wrappers; an empty child collection gives an
            // empty list.
            List<IDeviceWrapper> devices = new List<IDeviceWrapper>();

            Collection children = WorkingDevice.GetPhysicalChildrenConsideringSystemRelation();
            foreach (Device child in children)
            {
                devices.Add(new DeviceWrapper()
                {
                    WorkingDevice = child
                });
            }
            return devices;
        }

    
        public bool IsCiscoDevice()
        {
            return WorkingDevice.IsCiscoDevice();
        }
    }
}
