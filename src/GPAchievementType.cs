/// <summary>
/// Achievement kinds, with standard as 0 and incremental as 1.
/// </summary>
public enum GPAchievementType {
	TYPE_STANDARD = 0,
	TYPE_INCREMENTAL = 1
}
