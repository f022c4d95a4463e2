/*
 * Holds an array of ShopItem slots in a serialized public field.
 */
using UnityEngine;

public class ShopItems : MonoBehaviour
{
	public ShopItem[] items;
}
