/*
 * Keeps one friend entry's selected state, its tick and MainMenu's InvitionIds or AskLifeIds list
 * in step. IsExistedInAll decides which list holds the entry's ID. Changes arrive from a click on
 * the entry, from MainMenu.SelectFriendEvent for every entry at once, and from
 * SelectAllFriends.SelectFriendsEvent for the entries of one tab. Start selects the entry, so a
 * freshly built list begins fully ticked with every ID recorded.
 */
using UnityEngine;

public class SelectThis : MonoBehaviour
{


    public GetImage ParentDetails;
    public GameObject Tick;
    // Use this for initialization
    void Start()
    {
        SelectFriendEventHandler(true);
        MainMenu.SelectFriendEvent += SelectFriendEventHandler;
    }

    void OnEnable()
    {
        SelectAllFriends.SelectFriendsEvent += SelectFriendsEventHandler;
        
    }

    void OnDisable()
    {
        SelectAllFriends.SelectFriendsEvent -= SelectFriendsEventHandler;
    }

    /// <summary>
    /// Ends the MainMenu subscription that Start made, which stays while the entry's tab is hidden,
    /// and repeats OnDisable's; removing a handler that is no longer attached leaves a C# event unchanged.
    /// </summary>
    void OnDestroy()
    {
        MainMenu.SelectFriendEvent -= SelectFriendEventHandler;
        SelectAllFriends.SelectFriendsEvent -= SelectFriendsEventHandler;
    }


    void OnMouseUpAsButton()
    {
        ParentDetails.IsSelected = !ParentDetails.IsSelected;
        Tick.SetActive(ParentDetails.IsSelected);

        if (ParentDetails.IsSelected)
        {
            if (ParentDetails.IsExistedInAll)
            {
                MainMenu.InvitionIds.Add(ParentDetails.ID);

            }
            else
            {
                MainMenu.AskLifeIds.Add(ParentDetails.ID);
            }

        }
        else
        {
            if (ParentDetails.IsExistedInAll)
            {
                MainMenu.InvitionIds.Remove(ParentDetails.ID);

            }
            else
            {
                MainMenu.AskLifeIds.Remove(ParentDetails.ID);
            }
        }

    }

    /// <summary>
    /// Sets rather than toggles, so the tick, IsSelected and list membership follow isSelect
    /// regardless of the entry's earlier state.
    /// </summary>
    public void SelectFriendEventHandler(bool isSelect)
    {
        Tick.SetActive(isSelect);
        ParentDetails.IsSelected = isSelect;
        if (isSelect)
        {
            if (ParentDetails.IsExistedInAll)
            {
                MainMenu.InvitionIds.Add(ParentDetails.ID);

            }
            else
            {
                MainMenu.AskLifeIds.Add(ParentDetails.ID);
            }

        }
        else
        {
            if (ParentDetails.IsExistedInAll)
            {
                MainMenu.InvitionIds.Remove(ParentDetails.ID);

            }
            else
            {
                MainMenu.AskLifeIds.Remove(ParentDetails.ID);
            }
        }
    
    }

    /// <summary>
    /// When isAppliedForAll is true only entries with IsExistedInAll react; otherwise only entries
    /// without it react. For example, an IsExistedInAll entry receiving false returns before its
    /// tick changes, so a select-all on one tab leaves the other tab's entries alone.
    /// </summary>
    void SelectFriendsEventHandler(bool isSelect, bool isAppliedForAll)
    {
        if (isAppliedForAll)
        {
            if (!ParentDetails.IsExistedInAll)
            {
              return;
            }
        }
        else
        {
            if (ParentDetails.IsExistedInAll)
            {
                return;
            }
        }
        Tick.SetActive(isSelect);
        ParentDetails.IsSelected = isSelect;
        if (isSelect)
        {
            if (ParentDetails.IsExistedInAll)
            {
                MainMenu.InvitionIds.Add(ParentDetails.ID);

            }
            else
            {
                MainMenu.AskLifeIds.Add(ParentDetails.ID);
            }

        }
        else
        {
            if (ParentDetails.IsExistedInAll)
            {
                MainMenu.InvitionIds.Remove(ParentDetails.ID);

            }
            else
            {
                MainMenu.AskLifeIds.Remove(ParentDetails.ID);
            }
        }

    }

}
