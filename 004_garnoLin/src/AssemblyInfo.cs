using System;
using System.Reflection;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
//
// Review the values of the assembly attributes

[assembly: AssemblyTrademark("")]
[assembly: CLSCompliant(true)]
