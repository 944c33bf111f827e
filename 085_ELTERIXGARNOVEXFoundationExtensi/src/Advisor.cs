/*
 * Wraps a device as a requirement and reads or writes entries in the device's variable map.
 * GetVariable casts the stored entry straight to the requested type. TryGetVariable reports false,
 * with the default value, when the entry is null or of another type. The indexer reads and writes
 * untyped entries.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public abstract class Advisor : Requirement
    {
        //---------------------------------------------------

        protected Advisor(Device advisor) : base(advisor)
        {
        }

        public T GetVariable<T>(string variableName)
        {
            return (T)TheDevice.Variable.Map[variableName];
        }

        public bool TryGetVariable<T>(string variableName, out T variable)
        {
            // The entry is read once and then tested, so a null and a wrongly typed entry give the
            // same false result.
            var value = TheDevice.Variable.Map[variableName];
            if (value == null)
            {
                variable = default(T);
                return false;
            }
            else if (value is T)
            {
                variable = (T)value;
                return true;
            }
            else
            {
                variable = default(T);
                return false;
            }
        }

        public object this[string variableName] {
            get { return TheDevice.Variable.Map[variableName]; }
            set { TheDevice.Variable.Map[variableName] = value; }
        }
    }
}
