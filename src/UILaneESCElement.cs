/*
 * Escape-queue icon element; only its Image is set, by the pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILaneESCElement : MonoBehaviour
{
    public Image Icon;
}
