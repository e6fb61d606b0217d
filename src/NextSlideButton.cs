/*
 * Swaps one slide image for another and one slide-level object for another when ButtonNextSlide is
 * invoked; all four references must be assigned.
 */
using UnityEngine;

public class NextSlideButton : MonoBehaviour {

	public GameObject slideImage;
	public GameObject slide2Image;

	public GameObject nextSlideLevel;
	public GameObject oldSlideLevel;


	public void ButtonNextSlide () {

		slideImage.SetActive(false);
		slide2Image.SetActive(true);

		nextSlideLevel.SetActive(true);
		oldSlideLevel.SetActive(false);

	}

}
