/*
 * Stores a product name that sendProdductName returns to callers.
 */
using UnityEngine;

public class ProductID : MonoBehaviour {

	public string product_id;

	public string sendProdductName () {
		return product_id;
	}
}
