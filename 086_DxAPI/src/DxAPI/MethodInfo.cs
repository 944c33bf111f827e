namespace DxAPI
{
    /// <summary>
    /// The MethodInfo class contains the class and metod information of the class and method to be invoked.
    /// </summary>
    public class MethodInfo
    {
#pragma warning disable 1591
        /// <summary>
        /// These plain fields identify the class and method to invoke.
        /// </summary>
        public string m_ModulePath;
        public string m_ClassName;
        public string m_MethodName;
#pragma warning restore 1591
    }
}
