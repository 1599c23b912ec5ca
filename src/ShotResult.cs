/*
 * Holds one shot's outcome: trace flag, hit root object and body part.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;



public class ShotResult
{
	public bool needToShowBullitTrace;
	public GameObject rootGameObject;
    public string hitBodyPart;
	public ShotResult()
	{
	}
}
