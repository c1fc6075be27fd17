/// <summary>
/// Nine named language options; each value's number is its position, French being 0.
/// </summary>
public enum PossibleLanguages
{
	French,
	Italian,
	German,
	Spanish,
	Portuguese,
	Turkish,
	Polish,
	Dutch,
	Romanian
}
