using System;

namespace Solbetia.Documents.Utils
{
    /// <summary>
    /// One edit call handed to the report process: the ElterixDocument method to invoke by name,
    /// the document paths, and the call's arguments in order.
    /// </summary>
    [Serializable]
    public class ElterixSerializedObject
    {
        public ElterixSerializedObject(string methodName, string inputFilePath, string outputFilePath, params object[] parameters)
        {
            MethodName = methodName;
            InputFilePath = inputFilePath;
            OutputFilePath = outputFilePath;
            Parameters = parameters;
        }

        public string MethodName { get; }
        public string InputFilePath { get; }
        public string OutputFilePath { get; }
        public object[] Parameters { get; }
    }
}
