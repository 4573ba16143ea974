/*
 * A Button that shows one avatar in the album, with all of its state driven by setting AvatarName.
 * Setting the name fills in the number and icon, picks the backgrounds and titles, and applies the
 * lock and selection looks. Update keeps the countdown text current while that text is shown.
 * Click uses the same checks to equip the avatar, return to the main menu, or open the pro cup
 * list.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AlbumBtn : Button
{
    public Image avatar;

    public Text avatarNumber;
    public MonoBehaviour lockedEffect;

    public Image normalBackground;
    public Image selectedBackground;
    public Image nowBackground;
    public Image winNowBackground;

    public LocalizedText timeLeftTxt;

    public Image LevelTitle;
    public LocalizedText levelTxt;
    public Image nowTitle;
    public Image winNowTitle;

    public GameObject avatarPercent;
    public LocalizedText percentTxt;
    string avatarName = "Player1";
    public string AvatarName
    {
        get { return avatarName; }
        set
        {
            // The number is the 1-based position in avatarNames, padded to two digits: index 0
            // shows "01", and a name missing from the list (IndexOf gives -1) shows "00".
            avatarName = value;
            // Set the avatar number
            avatarNumber.text = String.Format("{0:d2}", (1 + Array.IndexOf(UserInventory.avatarNames, avatarName)));

            // The background and win-now elements start hidden, and the branches below turn on
            // only what applies. SetSelected at the end then shows either the normal or the
            // selected background.
            normalBackground.gameObject.SetActive(false);
            nowBackground.gameObject.SetActive(false);
            selectedBackground.gameObject.SetActive(false);
            winNowBackground.gameObject.SetActive(false);
            winNowTitle.gameObject.SetActive(false);

            // The checks run in priority order: the current pro cup's award first, then an
            // unlocked avatar, and then a locked avatar that some cup awards.
            if (IsCurrentProAward())
            {
                nowTitle.gameObject.SetActive(true);
                nowBackground.gameObject.SetActive(true);
                timeLeftTxt.gameObject.SetActive(true);
            }
            else
                if (UserInventory.IsAvatarUnlocked(avatarName))
            {
                winNowBackground.gameObject.SetActive(false);
                winNowTitle.gameObject.SetActive(false);
            }
            else
                {
                nowTitle.gameObject.SetActive(false);
                timeLeftTxt.gameObject.SetActive(false);
                // A locked avatar gets the win-now look only when a cup that awards it exists and
                // that cup is itself unlocked.
                Cup respectiveCup = UserInventory.GetCupWithAvatarAward(avatarName);
                if (respectiveCup != null)
                {
                    if (respectiveCup.IsUnlocked())
                    {
                        winNowBackground.gameObject.SetActive(true);
                        winNowTitle.gameObject.SetActive(true);

                    }
                }
            }

            // The icon comes from the CharacterAnimationController under the prefab loaded from
            // CHARACTER_PREFABS plus the avatar name.
            GameObject character = ResourcesManager.Load<GameObject>(GameManager.CHARACTER_PREFABS + avatarName);
            SetUnlocked(false);
            SetAvatarIcon(character.GetComponentInChildren<CharacterAnimationController>().icon);
            SetUnlocked(UserInventory.IsAvatarUnlocked(avatarName));
            // The avatar counts as selected when its name equals the currently equipped avatar.
            SetSelected(avatarName == UserInventory.GetCurrentAvatar());
        }
    }

    private void Update()
    {
        // The remaining time is queried only while the timer text is active, and the setter turns
        // that text on only for the current pro cup award.
        if(timeLeftTxt.isActiveAndEnabled)
            timeLeftTxt.SetValues(UserInventory.GetCurrentProCup().GetRemainingTime());
    }

    /// <summary>
    /// Returns false when there is no current pro cup; otherwise it compares that cup's reward name
    /// with this button's avatar.
    /// </summary>
    bool IsCurrentProAward()
    {
        Cup respectivePro = UserInventory.GetCurrentProCup();
        if (respectivePro == null)
            return false;
        return respectivePro.GetAvatarRewardName() == AvatarName;
    }

    public void SetAvatarIcon(Sprite sp)
    {
        avatar.sprite = sp;
    }

    /// <summary>
    /// An unlocked avatar is equipped and the UI returns to its previous state. The current pro
    /// award goes to the main menu. A locked avatar whose awarding cup is unlocked sets that cup as
    /// the override and opens the pro cup list. Any other case does nothing.
    /// </summary>
    public void Click()
    {
        if (UserInventory.IsAvatarUnlocked(AvatarName))
        {

            UserInventory.SetCurrentAvatar(AvatarName);
            UIController.Instance.SetPreviousState();
        }
        else
                if (IsCurrentProAward())
        {
            UIController.Instance.SetState(UIState.mainmenu);
        }
        else
        {
            Cup respectiveCup = UserInventory.GetCupWithAvatarAward(AvatarName);
            if (respectiveCup != null && respectiveCup.IsUnlocked())
            {
                UserInventory.currentProCupOverride = respectiveCup;
                UIController.Instance.SetState(UIState.cuplistPro);
            }
        }
    }

    /// <summary>
    /// A locked avatar shows its number and the locked effect. An unlocked one shows the level
    /// title filled with the avatar's progress.
    /// </summary>
    public void SetUnlocked(bool unlocked)
    {
        lockedEffect.enabled = !unlocked;
        avatarNumber.gameObject.SetActive(!unlocked);
        LevelTitle.gameObject.SetActive(unlocked);

        if (unlocked)
        {
            levelTxt.SetValues(UserInventory.GetAvatarProgress(AvatarName));
        }
    }

    public void SetSelected(bool sel)
    {
        selectedBackground.gameObject.SetActive(sel);
        normalBackground.gameObject.SetActive(!sel);
    }
}
