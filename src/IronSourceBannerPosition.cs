/// <summary>
/// Screen edge for a banner: top or bottom, numbered from 1.
/// </summary>
public enum IronSourceBannerPosition
{
	TOP = 1,
	BOTTOM = 2
}
