using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.VisualBasic.CompilerServices;
namespace VImportNIF.My
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [GeneratedCode("MyTemplate", "11.0.0.0")]
    internal class MyComputer : Microsoft.VisualBasic.Devices.Computer
    {
        [DebuggerHidden]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public MyComputer() : base()
        {
        }
    }
}
