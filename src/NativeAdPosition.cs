/// <summary>
/// The screen edge for a native ad: top or bottom, as 0 and 1.
/// </summary>
public enum NativeAdPosition
{
		Top = 0,
		Bottom = 1,
}
