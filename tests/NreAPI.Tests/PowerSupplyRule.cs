using NreAPI;

namespace NreAPI.Tests
{
    /// <summary>A small rule plug-in: a device needs a power supply attached inside it.</summary>
    public class PowerSupplyRule : Rule
    {
        public override int Evaluate()
        {
            Device device = ThisDevice;
            if (device.Find("PWR-C1-715WAC") != null)
            {
                return 1;
            }
            AppendToAddList(device, "PWR-C1-715WAC");
            SetRuleTitle(device.GetPropertyValue("Name") + " has no power supply");
            return -1;
        }
    }
}
