/*
 * Fills a two-slot element. The left slot uses the sample's own component of type T, and the right
 * slot uses the same component on a second object made from the sample by MakeBro.
 */
using UnityEngine;

public class UIShopBookTypeElement : MonoBehaviour
{
	public GameObject ItemSample;

	public MonoBehaviour ItemLeft { get; set; }
	public MonoBehaviour ItemRight { get; set; }

	public void Initialize<T>() where T : MonoBehaviour
    {
		ItemLeft = ItemSample.GetComponent<T>();

		var obj = GameObjectCreator.MakeBro(ItemSample);
		ItemRight = obj.GetComponent<T>();
	}
}
