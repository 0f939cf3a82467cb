// Stand-in for the Pag point-ad SDK (not the real SDK): the start parameters pagStart fills in;
// no ad view opens, so submitting goes straight back to the scene named in PlayerPrefs "fromPagView".
using UnityEngine;

namespace PagSDK
{
	public class SetStartPagParam
	{
		public string DomainPag;
		public string Key;
		public string MediaName;

		public void SubmitNoIncentivePag()
		{
			string back = PlayerPrefs.GetString("fromPagView");
			Debug.Log("PagSDK: no ad view (" + DomainPag + ", " + MediaName + "), back to " + back);
			Application.LoadLevel(back);
		}
	}
}
