/*
 * Toggles one life request's selection on click and shows or hides its tick. The request's user
 * and request IDs go into MainMenu's send lists or accept lists, chosen by IsExistedToSent.
 */
using UnityEngine;

public class SelectRequest : MonoBehaviour
{


    public Request ParentDetails;
    public GameObject Tick;

	// Use this for initialization
	void Start () 
    {
	
	}
	
    

    void OnMouseUpAsButton()
    {
        // Both IDs are always added or removed together, so each user ID and its request ID stay
        // paired across the two lists of the chosen kind.
        ParentDetails.IsSelected = !ParentDetails.IsSelected;
        Tick.SetActive(ParentDetails.IsSelected);
        if (ParentDetails.IsSelected)
        {
            if (ParentDetails.IsExistedToSent)
            {
                MainMenu.SendLifeIds.Add(ParentDetails.UserID);
                MainMenu.SendRequestIds.Add(ParentDetails.RequestID);
            }
            else
            {
                MainMenu.AcceptLifeIds.Add(ParentDetails.UserID);
                MainMenu.AcceptRequestIds.Add(ParentDetails.RequestID);

            }
        }
        else
        {
            if (ParentDetails.IsExistedToSent)
            {
                MainMenu.SendLifeIds.Remove(ParentDetails.UserID);
                MainMenu.SendRequestIds.Remove(ParentDetails.RequestID);
            }
            else
            {
                MainMenu.AcceptLifeIds.Remove(ParentDetails.UserID);
                MainMenu.AcceptRequestIds.Remove(ParentDetails.RequestID);
            }
        }
    }

}
