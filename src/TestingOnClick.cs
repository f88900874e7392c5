/*
 * On a left click whose ray hits a collider carrying a ProductID, passes what sendProdductName
 * returns to compareProducts on this object's GameManager.
 */
using UnityEngine;

public class TestingOnClick : MonoBehaviour {

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {
				ProductID product_id = hit.collider.GetComponent<ProductID> ();
				if (product_id != null) {
					gameObject.GetComponent<GameManager> ().compareProducts (product_id.sendProdductName ());
				}
			}
		}
	}
}
