/*
 * Defines the row validity states and the two import execution modes.
 */
namespace ObteTor
{
	public enum ValidityState { Valid, Marked, Invalid }
	public enum ExecutionMode { Equipment, UserDefinedDevices }
}
