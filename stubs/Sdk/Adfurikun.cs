// Stand-in for the Adfurikun ad SDK's components (banner, interstitial, wall), not the real SDK:
// placeholders that AdfurikunUtility holds; no ads are shown.
using UnityEngine;

public class AdfurikunBannerAd : MonoBehaviour
{
	public enum AndroidTransition
	{
	}
}

public class AdfurikunIntersAd : MonoBehaviour
{
}

public class AdfurikunWallAd : MonoBehaviour
{
}
