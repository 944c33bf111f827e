// Stands in for the host's ADIntf, the interface of its native auto-discovery engine. A pointer to it
// names the ADEngine of this stand-in (see Host.NativeHeap).
internal struct ADIntf
{
}

/// <summary>The engine's log files, by kind.</summary>
internal enum LOG_FILES_TYPE
{
    RUN_LOG,
    ERROR_LOG,
    ALL_FILES
}
