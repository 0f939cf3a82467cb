/*
 * Stores any BinaryFormatter-serializable value in Unity PlayerPrefs under a key, as Base64 text
 * of its binary form, and reads it back; Save and Load must be used with the same T for a given
 * key.
 */
using System.Text;
using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class ASerialize
{
	public static void Save<T> (string prefKey, T serializableObject)
	{
		System.IO.MemoryStream mem = new System.IO.MemoryStream ();

		BinaryFormatter bf = new BinaryFormatter ();
		bf.Serialize (mem, serializableObject);

		string binaryData = System.Convert.ToBase64String (mem.ToArray ());
		UnityEngine.PlayerPrefs.SetString (prefKey, binaryData);
	}
	
	
	
	public static T Load<T> (string prefKey)
	{
		if (!UnityEngine.PlayerPrefs.HasKey (prefKey)) {
			// A missing key yields default(T), null for reference types, rather than an error.
			return default(T);
		}
		
		
		BinaryFormatter bf = new BinaryFormatter ();
		string binaryData = UnityEngine.PlayerPrefs.GetString (prefKey);

		System.IO.MemoryStream mem = new System.IO.MemoryStream (System.Convert.FromBase64String (binaryData));
		return (T)bf.Deserialize (mem);
	}

	public static bool Exist (string prefkey)
	{
		return UnityEngine.PlayerPrefs.HasKey (prefkey);
	}
	

}
