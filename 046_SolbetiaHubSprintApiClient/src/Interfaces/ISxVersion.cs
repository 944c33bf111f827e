/*
 * Declares a parameterless version query returning a plain string, in blocking and Async forms.
 */
using System.Threading.Tasks;

namespace Solbetia.Hub.Sprint.ApiClient.Interfaces
{
   public interface ISxVersion
   {
      string GetVersion();
      Task<string> GetVersionAsync();
      }
}
