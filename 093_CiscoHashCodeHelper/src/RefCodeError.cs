namespace CiscoHashCodeHelper
{
    /// <summary>
    /// One error of a reference-code load: the key of the callers' error dictionary, whose value is
    /// the message. Each error is its own key, so errors of one device or kind do not replace
    /// each other.
    /// </summary>
    public class RefCodeError
    {
        /// <summary>The device the error is about; empty for errors of the whole load.</summary>
        public string DeviceIdentifier { get; set; }

        public string Severety { get; set; }
    }
}
