/*
 * Component with an explicit empty constructor and an empty Update. It holds no fields.
 */
using UnityEngine;

public class TraderIosDel : MonoBehaviour
{
	public TraderIosDel ()
	{
	}
	
	void Update ()
	{
	}
}
