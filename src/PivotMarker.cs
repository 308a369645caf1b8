/*
 * Empty marker; Wreck uses its transform as the pivot that sinks on destruction.
 */
using UnityEngine;


public class PivotMarker : MonoBehaviour
{
}
