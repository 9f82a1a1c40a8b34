/// <summary>
/// Time spans declared in reverse order, so ALL_TIME is 2, WEEK 1 and TODAY 0.
/// </summary>
public enum GPBoardTimeSpan {
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}
