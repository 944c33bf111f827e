/*
 * Holds a boolean result alongside an error message string, both settable by callers.
 */
namespace Solbetia.Hub.Sprint.BPM.Models.BPMResponses
{
    public class BPMBoolResponse
    {
        public bool ReturnValue { get; set; }
        public string ErrorMessage { get; set; }
    }
}
