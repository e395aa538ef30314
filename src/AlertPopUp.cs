/*
 * A short notice, such as keys or coins added. showStoreAletPop shows the popup with the text
 * set in AlertTxt and hides it again two seconds later.
 */
using UnityEngine;

public class AlertPopUp : MonoBehaviour
{
	public static AlertPopUp mee;

	// The popup shown and hidden; AlertTxt is its text.
	public GameObject alertPop;
	public TextMesh AlertTxt;

	void Awake()
	{
		mee = this;
	}

	public void showStoreAletPop()
	{
		alertPop.SetActive(true);
		CancelInvoke("hideAlertPop");
		Invoke("hideAlertPop", 2f);
	}

	void hideAlertPop()
	{
		alertPop.SetActive(false);
	}
}
