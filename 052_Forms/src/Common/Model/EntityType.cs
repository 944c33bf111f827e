namespace Forms.Common.Model
{
	/// <summary>
	/// Kind of a share recipient; EMAIL is 0, the value an unset row has.
	/// </summary>
	public enum EntityType
	{
		EMAIL = 0,
		CISCO_ID = 1
	}

	/// <summary>
	/// Access a share recipient gets.
	/// </summary>
	public enum AccessTypeEntity
	{
		READ = 0,
		READ_WRITE = 1
	}
}
