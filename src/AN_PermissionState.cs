/// <summary>
/// Permission outcome where granted is 0 and denied is -1, so the values are signed.
/// </summary>
public enum AN_PermissionState {
	PERMISSION_GRANTED = 0,
	PERMISSION_DENIED = -1
}
