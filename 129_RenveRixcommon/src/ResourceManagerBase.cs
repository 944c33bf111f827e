using System.Linq;
using System.Text;
using System.Reflection;
using System.Resources;


namespace RenveRix.common
{
    /// <summary>
    /// Class contains several custom resource managers from the same assembly
    /// </summary>
    public class ResourceManagerBase:ResourceManager
    {
        /// <summary>
        /// A ResourceManager that reads localized strings from the resource set with the given base
        /// name in the given assembly.
        /// </summary>
        public ResourceManagerBase(string baseName, Assembly assembly):base(baseName,assembly)
        {

        }

        /// <summary>
        /// This method hides the base GetString and uses the current UI culture. It gives back null
        /// when the name is not found.
        /// </summary>
        public string GetString(string name)
        {
            
            string str = base.GetString(name);
            
            return str;
        }
    }
}
