/*
 * A select/deselect-all button for the friends popup keeps one flag per tab. Clicking it flips the
 * flag of the tab MainMenu reports as active and broadcasts the new state through
 * SelectFriendsEvent, so each friend entry can update itself. Tab switches from TabSelector
 * refresh the label and texture, and a MainMenu popup event resets both tabs to all-selected.
 */
using UnityEngine;

public class SelectAllFriends : MonoBehaviour
{
    public delegate void SelectFriends(bool isSelect,bool isAppliedForAll);
    public static event SelectFriends SelectFriendsEvent;

    /// <summary>
    /// Indexed by MainMenu.ActiveFriendsList and written at indexes 0 and 1. True means that tab is
    /// all-selected, so the button offers to deselect.
    /// </summary>
    public bool[] ActiveTwoTabs;

    public TextMesh SelectText;
    public Texture[] SelectDeselectTextures;

    void OnEnable()
    {
        MainMenu.PopupEvent += PopupEventHandler;
        TabSelector.SetBoundsEvent += HandleSetBoundsEvent;
    }

    void OnDisable()
    {
        MainMenu.PopupEvent -= PopupEventHandler;
        TabSelector.SetBoundsEvent -= HandleSetBoundsEvent;
    }

    /// <summary>
    /// BoundsInY is ignored. The tab index alone picks texture 0 and the deselect label, or texture
    /// 1 and the select label.
    /// </summary>
    void HandleSetBoundsEvent(int i, Vector2 BoundsInY)
    {

        if (ActiveTwoTabs[i])
        {
            if (SelectText)
            {
                SelectText.text = "Deselect All";
            }
            if (SelectDeselectTextures.Length > 0)
            {
                renderer.material.mainTexture = SelectDeselectTextures[0];
            }
        }
        else
        {
            if (SelectDeselectTextures.Length > 0)
            {
                renderer.material.mainTexture = SelectDeselectTextures[1];
            }
            if (SelectText)
            { 
                SelectText.text = "Select All";
            }
        }
    }
    void OnMouseUpAsButton()
    {
        Debug.Log("Selecting all");
        ActiveTwoTabs[MainMenu.ActiveFriendsList] = !ActiveTwoTabs[MainMenu.ActiveFriendsList];
        // Tab 0 is signalled as true and any other tab as false. Listeners use this to choose
        // which entries react.
        bool isAppliedForAll=false;
        if (MainMenu.ActiveFriendsList == 0)
        {
            isAppliedForAll = true;
        }
        // Refreshes the button with the flag it just flipped. The empty vector is passed because
        // bounds are unused here.
        HandleSetBoundsEvent(MainMenu.ActiveFriendsList,new Vector2());
        if (SelectFriendsEvent != null)
            SelectFriendsEvent(ActiveTwoTabs[MainMenu.ActiveFriendsList],isAppliedForAll);
        else
            Debug.Log("No Events are there");
    }
    void PopupEventHandler()
    {
        ActiveTwoTabs[0] = true;
        ActiveTwoTabs[1] = true;
        if (SelectText)
        {
            SelectText.text = "DeselectAll";
        }
        if (SelectDeselectTextures.Length > 0)
        {
            renderer.material.mainTexture = SelectDeselectTextures[0];
        }
    }

 
}
