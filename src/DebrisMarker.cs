/*
 * A MonoBehaviour with no members, carried on objects only as a marker.
 */
using UnityEngine;

public class DebrisMarker : MonoBehaviour
{
}
