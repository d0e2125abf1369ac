/*
 * Data-only component holding a shop item's integer id and State.
 */
using UnityEngine;

public class ShopItemInfo : MonoBehaviour 
{
	public int id;
	public int State;
}
