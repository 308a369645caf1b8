/*
 * An empty MonoBehaviour; attaching it to a GameObject is its only effect.
 */
using UnityEngine;

public class FireSpawnMarker : MonoBehaviour
{
}
