/*
 * Holds the Transform of a blocker's indicator.
 */
using UnityEngine;

public class UIBlockerIndicator : MonoBehaviour
{
    public Transform Indicator;
}
