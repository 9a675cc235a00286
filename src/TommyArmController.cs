/*
 * Swaps the arm sprite between one-handed and two-handed weapon images, and on death hides every
 * child of the arm.
 */
using UnityEngine;

public class TommyArmController : MonoBehaviour {
	public Sprite spriteOnHandWp;
	public Sprite spriteTwoHandWp;

	private SpriteRenderer sprHand;

	void Awake () {
		sprHand = GetComponent<SpriteRenderer>();
	}

	public void ChangeToOneHand() {
		sprHand.sprite = spriteOnHandWp;
	}

	public void ChangeToTwoHand() {
		sprHand.sprite = spriteTwoHandWp;
	}

	public void HandDead() {
		for(int i=0; i<transform.childCount; i++) {
			transform.GetChild(i).gameObject.SetActive(false);
		}
	}
}
