// Stand-in for the Adlink SDK's SetAdlinkParameter (not the real SDK): the settings that
// AdlinkSDKInterface copies in; GetUniqueIdentifier fetches and stores nothing.
namespace AdlinkSDK
{
	public class SetAdlinkParameter
	{
		private static SetAdlinkParameter instance;

		public static SetAdlinkParameter Instance
		{
			get
			{
				if (instance == null) instance = new SetAdlinkParameter();
				return instance;
			}
		}

		public string UrlSchema = string.Empty;
		public string pid = string.Empty;
		public bool iOSVerCheckFlag;
		public bool AndroidVerCheckFlag;
		public bool debugMode;
		public string BundleVersion = string.Empty;

		public void GetUniqueIdentifier()
		{
		}
	}
}
