/*
 * Empty MonoBehaviour; attaching it adds no data or behavior to a GameObject.
 */
using UnityEngine;

public class ShadowMarker : MonoBehaviour
{

}
