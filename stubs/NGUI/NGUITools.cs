// Stand-in for NGUI's NGUITools helpers (not the real plug-in).
public static class NGUITools
{
	// Both ends included.
	public static int RandomRange(int min, int max)
	{
		if (min == max) return min;
		return UnityEngine.Random.Range(min, max + 1);
	}
}
