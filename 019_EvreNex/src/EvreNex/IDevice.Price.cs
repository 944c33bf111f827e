namespace ElterixAPI
{
    public partial class IDevice
    {
        /// <summary>The device's unit price (its Price property); null when it has none.</summary>
        public object Price
        {
            get { return GetPropertyValueInternal("Price"); }
        }
    }
}
