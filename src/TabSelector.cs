/*
 * Switches between the scroll areas of the friends or requests popup when a tab is pressed. It
 * hides and re-centres every area, records the tab as MainMenu's active list, and shows the chosen
 * area scrolled to its top. It then computes how far that area may scroll and broadcasts this
 * through SetBoundsEvent. IsRequestsPopup decides whether the friends or requests index, and
 * GetImage or Request items, are used.
 */
using System.Collections;
using UnityEngine;
using Parse;


public class TabSelector : MonoBehaviour
{
    public delegate void SetBounds(int i, Vector2 BoundsInY);
    public static event SetBounds SetBoundsEvent;

    public GameObject[] ScrollAreas;

    /// <summary>
    /// Index of this tab's area in ScrollAreas; the same value is stored as MainMenu's active list.
    /// </summary>
    public int CurrentArea;

    public bool IsRequestsPopup;

    private Vector2 BoundsInY;

    private Vector3 localScale;
    void Start()
    {
        localScale = transform.localScale;
    }

    /// <summary>
    /// Pressing the tab that is already active returns early, so its scroll position is not reset
    /// and no event fires.
    /// </summary>
    void OnMouseDown()
    {
        if (!IsRequestsPopup)
        {
            if (MainMenu.ActiveFriendsList == CurrentArea)
            {
                return;
            }
        }
        else
        {
            if (MainMenu.ActiveRequestsList == CurrentArea)
            {
                return;
            }
        }
        DeactiveAll();
        StartCoroutine(ClickEffect());
        if (!IsRequestsPopup)
        {
            MainMenu.ActiveFriendsList = CurrentArea;
        }
        else
        {
            MainMenu.ActiveRequestsList = CurrentArea;
            // LivesHandler.SetTexture runs only after ActiveRequestsList holds the new tab.
            LivesHandler.SetTexture();

        }

        Vector3 temp;
        temp = ScrollAreas[CurrentArea].transform.localPosition;
        temp.y = 0.0f;
        ScrollAreas[CurrentArea].transform.localPosition = temp;
        ScrollAreas[CurrentArea].SetActive(true);
        CalculateBounds();
        if (SetBoundsEvent != null)
        {
            SetBoundsEvent(CurrentArea, BoundsInY);
        }
    }

    IEnumerator ClickEffect()
    {
        transform.localScale = localScale * 0.9f;
        yield return new WaitForSeconds(0.25f);
        transform.localScale = localScale;
    }



    void DeactiveAll()
    {
        foreach (GameObject srcollArea in ScrollAreas)
        {
            srcollArea.SetActive(false);
            srcollArea.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Only BoundsInY.y is ever written; x stays 0.
    /// </summary>
    void CalculateBounds()
    {
        if (!IsRequestsPopup)
        {
            GetImage[] imgs = ScrollAreas[CurrentArea].GetComponentsInChildren<GetImage>();

            int allImagesCount = imgs.Length;
            // Up to 12 friend entries fit without scrolling, and each extra one adds 0.5 to the
            // bound. For example, 20 entries give 8 * 0.5 = 4.
            int extraImages = allImagesCount - 12;

            if (extraImages > 0)
            {
                BoundsInY.y = extraImages * 0.5f;
            }
            else
            {
                BoundsInY.y = 0.0f;
            }
        }
        else
        {
            Request[] imgs = ScrollAreas[CurrentArea].GetComponentsInChildren<Request>();

            int allImagesCount = imgs.Length;
            // Here 5 requests fit, and each extra adds 1.5, so 7 requests give 2 * 1.5 = 3.
            int extraImages = allImagesCount - 5;

            if (extraImages > 0)
            {
                BoundsInY.y = extraImages * 1.5f;
            }
            else
            {
                BoundsInY.y = 0.0f;
            }
        }
    }
}
