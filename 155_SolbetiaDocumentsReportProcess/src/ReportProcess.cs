/*
 * Runs one document method in a child process and reports the outcome to the parent over an
 * anonymous pipe. It reads a serialized request, builds an ElterixDocument from its paths, finds
 * the named public method by reflection in the DLL beside the executable, invokes it, then writes
 * "1" or "0" between two marker lines.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Windows.Forms;
using Solbetia.Documents.Utils;

namespace Solbetia.Documents.ReportProcess
{
    public static class ReportProcess
    {
        private const string dllFileName = "Solbetia.Documents.dll";
        private const string classFileName = "Solbetia.Documents.ElterixDocument";

        [STAThread]
        public static void Main(string[] args)
        {
            // args[1] is the pipe handle used below.
            if (args.Length != 2 || string.IsNullOrEmpty(args[0])) return;

            object result = true;

            try
            {
                ElterixSerializedObject objNew = null;
                // This return and those below leave Main before the pipe is opened, so no reply is
                // written.
                if (!DocumentService.DeSerializeData(ref objNew)) return;

                ElterixDocument doc = ElterixDocument.CreateInstance(objNew.InputFilePath, objNew.OutputFilePath, null, false);

                string dllPath = Path.Combine(Application.StartupPath, dllFileName);
                Assembly assembly = Assembly.LoadFile(dllPath);

                Type myType = assembly.GetType(classFileName);
                if (myType == null) return;

                MethodInfo myMethod = myType.GetMethod(objNew.MethodName);
                if (myMethod == null) return;

                result = myMethod.Invoke(doc, BindingFlags.Instance | BindingFlags.Public,
                    null, objNew.Parameters, null);
            }
            catch
            {
                // Any exception, such as a missing DLL or ambiguous method name, reports "0".
                result = false;
            }

            using (AnonymousPipeClientStream pipeClient = new AnonymousPipeClientStream(PipeDirection.Out, args[1]))
            {
                try
                {
                    using (StreamWriter writer = new StreamWriter(pipeClient))
                    {
                        writer.AutoFlush = true;
                        writer.WriteLine("PIPE_START_SYNC");
                        // Only a bool false gives "0"; null from a void method gives "1".
                        writer.WriteLine(result is bool ? ((bool)result ? "1" : "0") : "1");
                        writer.WriteLine("PIPE_END_SYNC");
                    }
                }
                catch
                {
                }
            }
        }
    }
}
