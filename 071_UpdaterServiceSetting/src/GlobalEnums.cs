/*
 * Shared enumerations for update checks, scheduling, proxy settings, application identity and
 * file-processing actions. Each member has an explicit integer value, so stored or transmitted
 * numbers map back to the same member.
 */
namespace UpdaterServiceSetting
{
	using System.ComponentModel;

	public enum UpdateType
	{
		None = 0,
		Full = 1,
		Delta = 2
	}

	public enum UpdateState
	{
		Error = 0,
		NewUpdate = 1,
		NoUpdate = 2,
		ConnectionFailed = 3,
		ClientNotRegistered = 4
	}

	public enum ScheduleMode
	{
		Auto = 0,
		Schedule = 1,
		Manual = 2,
	}

	/// <summary>
	/// Daily is 0 and Sunday through Saturday run 1 to 7, so a value is System.DayOfWeek plus one
	/// (Sunday 0 becomes 1).
	/// </summary>
	public enum DailySchedule
	{
		Daily = 0,
		Sunday = 1,
		Monday = 2,
		Tuesday = 3,
		Wednesday = 4,
		Thursday = 5,
		Friday = 6,
		Saturday = 7
	}

	public enum ProxyMode
	{
		None = 0,
		DefaultIE = 1,
		Custom = 2,
		Authentication = 3,
	}

	public enum ProxyType
	{
		Http = 0,
		Https = 1,
		Ftp = 2,
		Unknown = 3
	}

	public enum ApplicationType
	{
		DesignXpert = 0,
		/// <summary>
		/// The Description attribute carries a display name with a plus sign, which the member name
		/// cannot contain.
		/// </summary>
		[Description("SalesXpert+")]
		SalesXpertPlus = 1,
		None = 2
	}

	public enum ProcessAction
	{
		/// <summary>
		/// Members are lowercase, unlike the other enums here.
		/// </summary>
		delete = 0,
		move = 1,
		executeService = 2,
		executeLauncher = 3
	}
}
