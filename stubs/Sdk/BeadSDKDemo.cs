// Stand-in for the Bead ad SDK's BeadSDKDemo (not the real SDK): the static request flags the game
// sets; no ads are shown.
using UnityEngine;

public class BeadSDKDemo : MonoBehaviour
{
	public static bool BeadOpen;
	public static bool BeadCloseOk;
}
