// Stand-in for the Pag point-ad SDK (not the real SDK): the start parameters pagStart fills in;
// submitting only logs them, no ad view opens.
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
			Debug.Log("PagSDK: no ad view (" + DomainPag + ", " + MediaName + ")");
		}
	}
}
