using System.Runtime.CompilerServices;

// The connector's desktop dialogs (008) use its credentials, infrastructure and login internals.
[assembly: InternalsVisibleTo("SharePointConnectorDesktopUtils")]
