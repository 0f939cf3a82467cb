/*
 * Holds the settings for identifier setup and decides at startup whether the consent scene can be
 * skipped. Start reads the stored hash. If a choice was already made and AdlinkGUIMessage names a
 * next scene, that scene loads at once. In debugMode the hash is deleted so the prompt appears
 * again. RunSetAdlinkParameter, called by AdlinkGUIMessage's left button, spawns the
 * native-message prefab and copies these fields into SetAdlinkParameter.Instance before asking it
 * for the identifier.
 */
using UnityEngine;
using AdlinkSDK;



public class AdlinkSDKInterface : MonoBehaviour
{

	public string pid;
	public string UrlSchema = string.Empty;
	public bool iOSVerCheckFlag = true; 
	public bool AndroidVerCheckFlag = false;
    public string BundleVersion = string.Empty;
    public GameObject adlinkNativeMessage;


	public bool debugMode = false;

	void Start()
	{
        string adlinkUidHash = PlayerPrefs.GetString("adlink_uid_hash", "default_adlink_uid_hash");

		if( this.debugMode == true )
		{
			
			Debug.Log("adlinkUidHash:" + adlinkUidHash);


		}


        // The return below comes before the debug delete, so a decided hash is kept whenever a
        // next scene is loaded, even in debugMode.
        if (adlinkUidHash != "default_adlink_uid_hash")
        {
            string nextLoadlevelName = gameObject.GetComponent<AdlinkGUIMessage>().NextLoadLevelName;
            if ( nextLoadlevelName != string.Empty && nextLoadlevelName != null)
            {
                Application.LoadLevel(nextLoadlevelName);
                return;
            }
        }

		if( this.debugMode == true )
		{

			Debug.Log("Debug Start");

			// Clearing the key puts the hash back to its default, so AdlinkGUIMessage shows the
			// prompt again.
			PlayerPrefs.DeleteKey("adlink_uid_hash");

		}

		if( this.debugMode == true )
		{
			Debug.Log("Debug End");

		}



    }

    /// <summary>
    /// Runs the set adlink paramter. This function is triggred by UI.
    /// </summary>
    public void RunSetAdlinkParameter()
    {
        string adlinkUidHash = PlayerPrefs.GetString("adlink_uid_hash", "default_adlink_uid_hash");

        // The default check stops the prefab being spawned and setup repeated once a choice has
        // been stored.
        if (adlinkUidHash == "default_adlink_uid_hash")
        {
			GameObject obj = (GameObject)Instantiate(adlinkNativeMessage, new Vector3(0, 0, 0), Quaternion.identity);
			obj.name = "GetAdlinkNativeMessage";

            // Every field is copied before GetUniqueIdentifier, so that call sees this component's
            // settings.
            SetAdlinkParameter.Instance.UrlSchema = this.UrlSchema;
            SetAdlinkParameter.Instance.pid = this.pid;
            SetAdlinkParameter.Instance.iOSVerCheckFlag = this.iOSVerCheckFlag;
            SetAdlinkParameter.Instance.AndroidVerCheckFlag = this.AndroidVerCheckFlag;
            SetAdlinkParameter.Instance.debugMode = this.debugMode;
            SetAdlinkParameter.Instance.BundleVersion = this.BundleVersion;

            SetAdlinkParameter.Instance.GetUniqueIdentifier();
        }
    }
    
}
