/// <summary>
/// Four resolution codes, with 0 for success and 1 to 3 for other outcomes.
/// </summary>
public enum GADInAppResolution {
	RESOLUTION_SUCCESS = 0,
	RESOLUTION_FAILURE = 1,
	RESOLUTION_INVALID_PRODUCT = 2,
	RESOLUTION_CANCELLED = 3
}
