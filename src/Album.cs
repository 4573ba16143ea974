/*
 * Builds a grid of avatar buttons, one per name in UserInventory.avatarNames, each time the panel
 * is enabled, and then scrolls to the first button. The rebuild runs as a coroutine that clears
 * the old buttons and adds each new button one frame apart. It then toggles the grid off and on
 * before passing the first button to UIScrollToSelection.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Album : UIElement
{
    [SerializeField]
    AlbumBtn buttonPrefab;

    [SerializeField]
    GridLayoutGroup content;

    GameObject firstButton;


    void OnEnable()
    {
        StartCoroutine(OnEnableRT());
    }

    IEnumerator OnEnableRT()
    {
        for (int i = content.transform.childCount - 1; i >= 0; i--)
            Destroy(content.transform.GetChild(i).gameObject);
        // Destroy does not remove objects at once, so this wait lets the old buttons go before new
        // ones join the grid.
        yield return new WaitForEndOfFrame();

        firstButton = null;

        foreach (string avtname in UserInventory.avatarNames)
        {
            AlbumBtn button = Instantiate(buttonPrefab);
            button.transform.SetParent(content.transform, false);
            button.AvatarName = avtname;

            // Only the button for the first name is kept; with an empty avatarNames list it stays
            // null.
            if (firstButton == null)
                firstButton = button.gameObject;

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();
        // Disabling and re-enabling the grid makes the layout group recompute positions before the
        // scroll target is measured.
        content.gameObject.SetActive(false);
        yield return new WaitForEndOfFrame();
        content.gameObject.SetActive(true);
        GetComponent<UIScrollToSelection>().SelectGameObject(firstButton, 500, 5);
    }

    public void OnSettings()
    {
        UIController.Instance.ShowPopup(Popup.settings);
    }

    public void OpenStore()
    {
        UIController.Instance.ShowPopup(Popup.store);
    }
}
