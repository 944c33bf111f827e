/*
 * Abstract description of a host application: its name, version, main window handle, a way to ask
 * for user credentials, and hooks around named actions.
 */
using System;

using RenveRix.common.interfaces;

namespace RenveRix.common
{
    public abstract class Application
    {
		public abstract string	 Name { get; set; }
		public abstract string   Version { get; }
		public abstract long     MainWindowHandle { get; set; }
		public abstract bool     GetUserCredentials(ref string username, ref string password);
        public abstract void     BeginAction(string action);
        public abstract void     EndAction(string action);
    }
}
