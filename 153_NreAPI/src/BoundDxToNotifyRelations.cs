using System;
using System.Collections.Generic;

namespace NreAPI
{
    /// <summary>
    /// Two lookup maps built from BoundDXNameAttribute on properties. One maps a DeltaX name to the
    /// property names bound to it; the other maps each property name back to its single DeltaX
    /// name.
    /// </summary>
    internal class BoundDxToNotifyRelations : IDisposable
    {
        // first  - DelteX property name
        // second    -   List of INotyfyPropertyChanged objects names that realted to thet DeltaX
        public Dictionary<string,List<string>> m_MapDxNameToNotifyName;

        // first    - INotyfyPropertyChanged object name
        // second   - Delta X object related to that object
        public Dictionary<string, string> m_NotyfyNameToDX;

        public BoundDxToNotifyRelations()
	    {
            m_MapDxNameToNotifyName = new Dictionary<string, List<string>>();
            m_NotyfyNameToDX = new Dictionary<string, string>();
	    }
   
        /// <summary>
        /// Walks the type, then each base type in turn; the null BaseType above object ends the
        /// recursion.
        /// </summary>
        public void LoadType(Type type)
        {
            if (type == null) return;

            // A name without an assembly is resolved only in this assembly or mscorlib. If that
            // fails, nothing is mapped and base types are not visited.
            Type boundCalculationAttributeType = Type.GetType("NreAPI.BoundDXNameAttribute");
            if (boundCalculationAttributeType != null)
            {
                System.Reflection.PropertyInfo[] pinfos = type.GetProperties();

                foreach (System.Reflection.PropertyInfo pinfo in pinfos)
                {
                    Object[] attrs = pinfo.GetCustomAttributes(true);
                    foreach (System.Attribute attr in attrs)
                    {
                        // Derived attribute types count as a match too.
                        if (attr.GetType() == boundCalculationAttributeType ||
                            attr.GetType().IsSubclassOf(boundCalculationAttributeType))
                        {
                            // mapping is :
                            // delta_x -> notify_names
                            String DeltaXName = ((BoundDXNameAttribute)(attr)).Value;
                            String NotifyProperty = pinfo.Name;

                            // check if this is first delta x description
                            // delta x can occur multiple times because of class inheritence
                            // take only the first one
                            if (m_NotyfyNameToDX.ContainsKey(NotifyProperty)) continue;
                            m_NotyfyNameToDX.Add(NotifyProperty, DeltaXName);

                            // map to dictionary
                            List<String> notify_names;
                            if (m_MapDxNameToNotifyName.ContainsKey(DeltaXName))
                            {
                                notify_names = m_MapDxNameToNotifyName[DeltaXName];
                            }
                            else
                            {
                                notify_names = new List<string>();
                                m_MapDxNameToNotifyName.Add(DeltaXName, notify_names);
                            }
                            // Several properties can share one DeltaX name, so each matching
                            // property adds one entry to the list.
                            notify_names.Add(NotifyProperty);
                        }
                    }
                }
            
                // add properties of subclasses
                LoadType(type.BaseType);
            }
        }

        #region IDisposable Members
        protected virtual void Dispose(bool m_bDirectCall)
        {
            if (m_bDirectCall)
            {
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }


}
