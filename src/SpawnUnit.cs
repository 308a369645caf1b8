/*
 * A spawn placement; SpawnTemplate.Initialize assigns OwnerLane, and Size and Radius are per-unit
 * values.
 */
using UnityEngine;

public class SpawnUnit : MonoBehaviour
{
	public int OwnerLane
	{
		get;
		set;
	}

	public eSpawnObjectSize Size;

	public float Radius
	{
		get;
		private set;
	}
}
