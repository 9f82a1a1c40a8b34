/// <summary>
/// Four social providers numbered 1 to 4, so the default value 0 names no member.
/// </summary>
public enum AN_SoomlaSocialProvider {
	FACEBOOK = 1,
	TWITTER = 2,
	GOOGLE = 3,
	INSTAGRAM = 4
}
