/*
 * Holds the status strings that DeviceInstance.WriteError passes with a row.
 */
namespace ObteTor
{
    public class ImportStatus
    {
        public const string ERROR = "Error";
        public const string DONE = "Done";
        public const string INVALID = "Invalid Configuration";
    }
}
