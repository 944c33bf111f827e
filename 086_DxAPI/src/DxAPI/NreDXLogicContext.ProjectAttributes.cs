/*
 * Holds a native holder pointer, a project id and a per-group staging map of project attributes.
 * Generate must set the id before GetProject can resolve the right project.
 */
using NExpose;
using System;
using System.Collections.Generic;
using static global::Module1;

namespace DxAPI
{
    public unsafe partial class NreDXLogicContext
    {
        internal NreDXLogicContextHolderImpl* m_pHolder;
        internal Dictionary<String, Dictionary<String, String>> m_projAttrToSync;
        internal int m_projectID;

        /// <summary>
        /// The wrapper constructs the context, and the id is assigned afterwards, so a context
        /// built only by the constructor keeps id 0.
        /// </summary>
        public static NreDXLogicContext Generate(void* pObj, int projectID)
        {
            NreDXLogicContext retVal = NreDXLogicContextWrapper_Generate((NreDXLogic*)pObj);
            retVal.m_projectID = projectID;
            return retVal;
        }

        public Project GetProject()
        {
            return Project.GetProject(m_projectID);
        }

        /// <summary>
        /// Creates the group map on first use. Re-setting a name replaces its value, so the last
        /// call wins; for example, ("G","a","1") then ("G","a","2") leaves "2".
        /// </summary>
        public void SetProjAttribute(String groupName, String attrName, String attrValue)
        {
            Dictionary<String, String> groupAttr = null;
            if (!m_projAttrToSync.TryGetValue(groupName, out groupAttr))
            {
                groupAttr = new Dictionary<String, String>();
                m_projAttrToSync[groupName] = groupAttr;
            }

            if (groupAttr.ContainsKey(attrName))
            {
                groupAttr.Remove(attrName);
            }
            groupAttr[attrName] = attrValue;

        }

        internal NreDXLogicContext(NreDXLogicContextHolderImpl* pHolder)
        {
            m_pHolder = pHolder;
            m_projectID = 0;
            m_projAttrToSync = new Dictionary<String, Dictionary<String, String>>();
        }
    }
}
