// The layout half of this library (175, com.soldetro.layout) overrides members that are protected in Java
// (protected internal as converted, e.g. PrinoVanObject.onInsert, TSNode.resetMembersToDefault); C# lets
// only a friend assembly override them as they are declared.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("com.soldetro.layout")]
