[System.FlagsAttribute]
public enum tk2dTileFlags 
{
	None = 0,
	
	/// <summary>
	/// Flags use bits 24–26, so they combine with values kept in lower bits.
	/// </summary>
	FlipX = 1 << 24,
	FlipY = 1 << 25,
	
	// Rot 90 is supported
	Rot90 = 1 << 26,
}
