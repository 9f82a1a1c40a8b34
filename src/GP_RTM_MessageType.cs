/// <summary>
/// Message delivery modes, with Reliable as 0 and Unreliable as 1.
/// </summary>
public enum GP_RTM_MessageType {
	Reliable = 0,
	Unreliable = 1
}
