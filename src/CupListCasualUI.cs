/*
 * Rebuilds the casual cup's mission list each time the screen is enabled. SetInfo shows the
 * current avatar's icon, clears the old buttons, and creates one MissionButton per mission of the
 * current casual cup. Each button's state comes from comparing its index with the avatar's
 * progress. The current mission alone is interactable, shows saved progress and a continue option,
 * and becomes the scroll target. The other methods switch UI state or open popups.
 */
using UnityEngine;
using UnityEngine.UI;

public class CupListCasualUI : UIElement
{
    [SerializeField]
    GameObject MissionButtonPrefab;

    [SerializeField]
    VerticalLayoutGroup content;
    [SerializeField]
    Image CurrentCharacter;

    public void Back()
    {
        UIController.Instance.SetState(UIState.mainmenu);
    }

    public void Settings()
    {
        UIController.Instance.ShowPopup(Popup.settings);
    }

    void OnEnable()
    {
        SetInfo();
    }

    void SetInfo()
    {
        GameObject character = ResourcesManager.Load<GameObject>(GameManager.CHARACTER_PREFABS + UserInventory.GetCurrentAvatar());
        CurrentCharacter.sprite = character.GetComponentInChildren<CharacterAnimationController>().icon;

        Cup currentCup = UserInventory.GetCurrentCasualCup();

        int n = currentCup.missions.Length;

        for (int i = content.transform.childCount - 1; i >= 0; i--)
            Destroy(content.transform.GetChild(i).gameObject);

        // Progress is the index of the mission the avatar has reached. With progress 2 and five
        // missions, missions 0 and 1 are won, mission 2 is current, and missions 3 and 4 are
        // locked.
        int progress = UserInventory.GetAvatarProgress(UserInventory.GetCurrentAvatar());
        GameObject toFocus = null;
        for (int i = 0; i < n; i++)
        {
            GameObject missionButton = Instantiate(MissionButtonPrefab);
            Mission mission = currentCup.missions[i];
            missionButton.transform.SetParent(content.transform, false);
            missionButton.GetComponent<MissionButton>().missionIdx = i;
            missionButton.GetComponent<MissionButton>().notWonState.SetActive(progress == i);
            missionButton.GetComponent<MissionButton>().lockedState.SetActive((progress < i));
            missionButton.GetComponent<MissionButton>().wonState.SetActive((progress > i));

            if (progress > i)
            {
                // The place object is moved under whichever state object is visible, keeping its
                // world position. Making it the first sibling afterwards draws it behind that
                // state's other children.
                missionButton.GetComponent<MissionButton>().place.transform.SetParent(missionButton.GetComponent<MissionButton>().wonState.transform, true);
            }
            else
                    if (progress < i)
            {
                missionButton.GetComponent<MissionButton>().place.transform.SetParent(missionButton.GetComponent<MissionButton>().lockedState.transform, true);
            }
            else
            {

                missionButton.GetComponent<MissionButton>().place.transform.SetParent(missionButton.GetComponent<MissionButton>().notWonState.transform, true);
            }
            missionButton.GetComponent<MissionButton>().place.transform.SetAsFirstSibling();

            // The prize badge appears only on the current mission when it has a coin reward,
            // though the prize text is filled in for every rewarded mission.
            missionButton.GetComponent<MissionButton>().prize.SetActive(mission.HasSoftCurrencyReward() && progress == i);

            if (mission.HasSoftCurrencyReward())
                missionButton.GetComponent<MissionButton>().SetPrize(mission.SoftCurrencyRewardAmmount().ToString());

            missionButton.GetComponent<MissionButton>().SetEnemyCount(mission.GetLevelsLenght());
            missionButton.GetComponent<MissionButton>().SetIcon(GetLocationIcon(mission.iconAsset));
            missionButton.GetComponent<MissionButton>().isProCupMission = false;
            missionButton.GetComponent<CanvasGroup>().interactable = progress == i;

            if (progress == i)
            {
                // The saved level count is passed as both the current and the saved level, and the
                // continue option appears only once at least one level was saved.
                int savedProg = UserInventory.GetMissionSavedProgression(UserInventory.GetCurrentAvatar());
                missionButton.GetComponent<MissionButton>().SetProgressMeter(mission.GetLevelsLenght(), savedProg, savedProg);
                missionButton.GetComponent<MissionButton>().SetContinue(savedProg > 0);
                toFocus = missionButton;
            }
            else
            {
                missionButton.GetComponent<MissionButton>().SetContinue(false);
                missionButton.GetComponent<MissionButton>().progressMap.gameObject.SetActive(false);
            }

        }

        // The list is reset to the top before focusing. When progress is past the last mission,
        // nothing is focused and the list stays at the top.
        GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
        if (toFocus != null)
            GetComponent<UIScrollToSelection>().SelectGameObject(toFocus, 400, 3);
    }

    /// <summary>
    /// Loads the sprite at MISSION_ICON_SPRITES plus the asset name.
    /// </summary>
    Sprite GetLocationIcon(string iconAsset)
    {
        string path = GameManager.MISSION_ICON_SPRITES + iconAsset;
        return ResourcesManager.Load<Sprite>(path);
    }


    public void OpenAlbum()
    {
        UIController.Instance.SetState(UIState.album);
    }

    public void OpenStore()
    {
        UIController.Instance.ShowPopup(Popup.store);
    }
}
