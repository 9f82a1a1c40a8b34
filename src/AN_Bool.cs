/// <summary>
/// Yes/No flag stored as integers, with Yes equal to 0 and No equal to 1.
/// </summary>
public enum AN_Bool {
	Yes = 0,
	No = 1
}
