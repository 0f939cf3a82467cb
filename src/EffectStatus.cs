/*
 * Marked Serializable so BinaryFormatter, as ASerialize uses it, can store the id.
 */
using System;

[Serializable]
public class EffectStatus
{
	public int id;
}
