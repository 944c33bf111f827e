/*
 * Declares an output target for colored text, result strings and cleanup.
 */
using System.Drawing;

namespace NDClientWrapper
{
    public interface IClientOutput
    {
        void UptateText(string data, Color color);
        void UpdateTextResult(string str);
        void Cleanup();
    }
}
