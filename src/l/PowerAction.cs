namespace l
{
	/// <summary>
	/// The box's power commands, valued as the web interface's newstate numbers.
	/// </summary>
	public enum PowerAction
	{
		Reboot = 2,
		Restart = 3,
		Wakeup = 4,
		Standby = 5
	}
}
