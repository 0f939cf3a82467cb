/*
 * Shows a full-screen consent prompt drawn with immediate-mode GUI while the platform's flag is
 * on, the stored "adlink_uid_hash" still holds its default, and no choice has been made. The left
 * button passes control to the AdlinkSDKInterface on the same GameObject, which starts identifier
 * setup, and hides the prompt. The right button stores "optout" as the hash, then loads
 * NextLoadLevelName or destroys this GameObject. After a left-button choice with the interface's
 * debugMode on, a panel shows debug values read from PlayerPrefs.
 */
using UnityEngine;

namespace AdlinkSDK
{
    public class AdlinkGUIMessage : MonoBehaviour
    {

        public bool AndroidOptOutFlag = true;
        public bool iOSOptOutFlag = false;
        [HideInInspector]
        public string OptOutMessage;
        public string NextLoadLevelName = string.Empty;
        private bool selectedFlag;

        public GUIStyle OptOutMessageStyle = new GUIStyle();

        private Vector2 scrollViewVector = Vector2.zero;

        void OnGUI()
        {

            // Any operating system string without "Android" uses the iOS flag, so desktop and
            // editor runs follow iOSOptOutFlag.
            bool showOptOutMessageFlag = SystemInfo.operatingSystem.Contains("Android") ? AndroidOptOutFlag : iOSOptOutFlag;
          
            // The default works as a "nothing decided yet" marker: a missing key returns it, and
            // the prompt shows only while the value equals it.
            string adlinkUidHash = PlayerPrefs.GetString ("adlink_uid_hash", "default_adlink_uid_hash");
            
            // The platform's flag must be on, the stored hash still the default, and no button
            // pressed yet.
            if (showOptOutMessageFlag && selectedFlag == false && adlinkUidHash == "default_adlink_uid_hash") {

                // scrollViewVector is kept in a field so the scroll position survives between
                // OnGUI calls; the content rect is 800 pixels tall.
                scrollViewVector = GUI.BeginScrollView(new Rect(0, 0, Screen.width, Screen.height), scrollViewVector, new Rect(0, 0, 0, 800));
                

                GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
                GUI.Label(new Rect(10, Screen.height / 2 - 150, Screen.width - 20 , 300), OptOutMessage, OptOutMessageStyle);

                GUI.EndScrollView();

                // The left half of the bottom 100-pixel strip. selectedFlag is set after the call,
                // so the prompt is gone on the next OnGUI pass.
                if (GUI.Button(new Rect(0, Screen.height - 100, Screen.width / 2, 100), "はい"))
                {
					gameObject.GetComponent<global::AdlinkSDKInterface> ().RunSetAdlinkParameter ();
                    selectedFlag = true;
                }

                if (GUI.Button(new Rect(Screen.width / 2, Screen.height - 100, Screen.width / 2, 100), "いいえ"))
                {
                    // A non-default hash keeps this prompt hidden from now on, and lets
                    // AdlinkSDKInterface.Start jump straight to the next scene on later runs.
                    PlayerPrefs.SetString("adlink_uid_hash", "optout");

                    if (NextLoadLevelName != string.Empty)
                    {
                        Application.LoadLevel(NextLoadLevelName);
                    }
                    else
                    {
                        Destroy(this.gameObject);
                    }
                }
            }

            // The interface component is looked up on every OnGUI call, so it must be on this
            // GameObject.
            if ( gameObject.GetComponent<global::AdlinkSDKInterface> ().debugMode && selectedFlag == true )
            {
                GUI.Label(new Rect(5, 10, 70, 50), "xid:");
                GUI.Label(new Rect(5, 60, 70, 50), "debugging xid:");
                GUI.Label(new Rect(5, 110, 70, 50), "hashed xid:");

                GUI.Label(new Rect(5, 160, 70, 50), "persistent id:");
                GUI.Label(new Rect(5, 210, 70, 50), "hashed persistent id:");


                GUI.Label(new Rect(5, 260, 70, 50), "keychain key:");
                GUI.Label(new Rect(5, 310, 70, 50), "hashed keychain key");


                // Labels sit at x=5 and fields at x=80, in rows 50 pixels apart. The returned text
                // is not stored, so each pass shows the saved PlayerPrefs value again.
                GUI.TextField(new Rect(80, 10, 400, 50), PlayerPrefs.GetString("xid_debug", "none"));
                GUI.TextField(new Rect(80, 60, 400, 50), PlayerPrefs.GetString("debugging_xid_debug", "none"));
                GUI.TextField(new Rect(80, 110, 400, 50), PlayerPrefs.GetString("hashed_xid_debug", "none"));

                GUI.TextField(new Rect(80, 160, 400, 50), PlayerPrefs.GetString("persistent_id_debug", "none"));
                GUI.TextField(new Rect(80, 210, 400, 50), PlayerPrefs.GetString("hashed_persistent_id_debug", "none"));


                GUI.TextField(new Rect(80, 260, 400, 50), PlayerPrefs.GetString("keychain_key_debug", "none"));
                GUI.TextField(new Rect(80, 310, 400, 50), PlayerPrefs.GetString("hashed_keycahin_key_debug", "none"));
            }
        }
    }
}
