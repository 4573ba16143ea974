/*
 * Hands back navigation to UIController, which restores the previous UI state.
 */
using UnityEngine;

public class BackNavigationUI : MonoBehaviour
{
	// Use this for initialization
	public void Start ()
    {
	    
	}

    public void GoBack()
    {
        UIController.Instance.SetPreviousState();
    }
}
