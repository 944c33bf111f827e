/*
 * A base requirement for configuration devices. Subclasses supply their piggybacks and a way to
 * attach a new one. It gathers rows by looking up a named child under each physical son. It also
 * keeps a refresh hint, ROW or ALL, as a text property on the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    //---------------------------------------------------

    public abstract class Configuration : Requirement
    {
        public enum RefreshState
        {
            ROW,
            ALL
        }

        //---------------------------------------------------

        public const string RefreshHintPropertyName = "ElterixRefreshHint";

        protected abstract IEnumerable<Piggyback> Piggybacks { get; }
        //---------------------------------------------------

        protected abstract Piggyback AddPiggyback(string piggybackName);

        protected Configuration(Device configuration) : base(configuration)
        {
        }

        protected IEnumerable<Row> GetAllRows(String rowName)
        {
            // For each physical son, only the direct child with the given name is looked up, and
            // the result is wrapped as a Row.
            return TheDevice.GetPhysicalSons(true).Cast<Device>().Select(son => son.OneLevelFind(rowName).AsRow());
        }

        public RefreshState RefreshHint
        {
            get
            {
                string stringHint;
                if (!TryGetPropertyValue(RefreshHintPropertyName, out stringHint))
                {
                    // A missing hint means a full refresh.
                    return RefreshState.ALL;
                }

                // Enum.Parse is case-sensitive and throws on text that is neither "ROW" nor "ALL".
                return (RefreshState)Enum.Parse(typeof(RefreshState), stringHint);
            }

            set
            {
                SetPropertyValue(RefreshHintPropertyName, value.ToString());
            }
        }
    }
}
