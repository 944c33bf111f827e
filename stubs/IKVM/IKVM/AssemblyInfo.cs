// The converted com.soldetro assemblies override Java members that are "protected" in Java (protected internal
// in IKVM's view, e.g. Object.finalize, Authenticator.getPasswordAuthentication), which C# allows only to friends.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("com.soldetro")]
[assembly: InternalsVisibleTo("com.soldetro.layout")]
