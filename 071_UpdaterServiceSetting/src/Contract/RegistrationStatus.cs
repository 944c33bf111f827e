/*
 * Result codes for a registration attempt: success, failure or timeout.
 */
namespace Contract
{
	public enum RegistrationStatus
	{
		Succeed = 0,
		Failed = 1,
		Timeout = 2,
	}
}
