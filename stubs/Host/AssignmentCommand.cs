// The host program's Assignment command (the Sprint tasks the signed-in user may assign):
//   Host <project.xml> assignment <NnetRevisionControl.dll> <user> <password> [<file server url> <site path> <help file>]
// The host opens 174's assignment dialog, handing it the project's assignment views (its <Views> element) and the
// signed-in user's details (its <UserDetails>: Name, Email, RoleName, Groups), as the XML the dialog reads; the
// dialog is not modal, so the host's message loop runs while it is up.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Host
{
    public static class AssignmentCommand
    {
        public static int Run(HostProject project, string[] args)
        {
            if (args.Length < 5) throw new ArgumentException("assignment needs <NnetRevisionControl.dll> <user> <password> [<file server url> <site path> <help file>]");
            XElement root = XDocument.Load(project.FilePath).Root;
            if (root.Element("Views") == null || root.Element("UserDetails") == null) throw new ArgumentException("The project has no <Views> or <UserDetails>");
            Assembly dialogs = ManagedRules.LoadRuleAssembly(args[2]);
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            object shown = dialogs.GetType("NnetRevisionControl.AssignmentInvoker", true).GetMethod("InvokeAssignment").Invoke(null, new object[]
                { args[3], args[4], root.Element("Views").ToString(), root.Element("UserDetails").ToString(), Arg(args, 5), Arg(args, 6), Arg(args, 7) });
            Console.WriteLine("Assignment: " + (true.Equals(shown) ? "shown" : "not shown"));
            NativeHost.Log("Host: assignment for " + args[3] + " returned " + shown);
            ObjectCommand.RunWhileOpen(before, true);
            return 0;
        }

        private static string Arg(string[] args, int i)
        {
            return i < args.Length ? args[i] : "";
        }
    }
}
