/*
 * Drives which top-level panel is visible through a small state machine, and opens or closes
 * popups on top of it. Each panel or popup prefab is instantiated under the root Canvas the first
 * time it is shown. SetState records the previous state, logs the switch to analytics and calls
 * ShowOnly, which shows one panel and hides the rest. The pro cup list sits behind a lock, and a
 * confirm popup offers to pay for it. Activate is the shared path for every show and hide, and it
 * replaces each serialized prefab reference with its live instance. Awake caches the parent Canvas
 * before Start makes the first Activate call.
 */
using UnityEngine;
using System.Collections;

public class UIController : MonoBehaviour
{

    //state machine
    UIState state;
    /// <summary>
    /// State that was active before the last SetState call; only this one step of history is kept.
    /// </summary>
    UIState prevState;
    /// <summary>
    /// Canvas on this same GameObject; every instantiated panel and popup is parented to it.
    /// </summary>
    Canvas rootCanvas;

    //panels
    [SerializeField] UIElement MainMenuPanel;
    /// <summary>
    /// These fields start as prefab references, and Activate overwrites each with its instance on
    /// first show.
    /// </summary>
    [SerializeField] UIElement CupListCasualPanel;
    [SerializeField] UIElement CupListProPanel;
    [SerializeField] UIElement GamePlayPanel;
    
    [SerializeField] UIElement Album;
    [SerializeField] UIElement popupStore;

    //popups
    [SerializeField] UIElement popupWin;
    [SerializeField] UIElement popupCheckpoint;
    [SerializeField] UIElement popupLost;
    [SerializeField] UIElement popupLostEndless;
    [SerializeField] UIElement popupReward;
    [SerializeField] UIElement popupSettings;
    [SerializeField] UIElement popupConfirm;
    [SerializeField] UIElement popupCountDown;
    
    /// <summary>
    /// Found with FindObjectOfType on first access and then cached; it is null if no UIController
    /// is loaded.
    /// </summary>
    public static UIController Instance
    {
        get
        {
            if (UIController.instance == null)
            {
                UIController.instance = FindObjectOfType<UIController>();
            }
            return UIController.instance;
        }
    }

    static UIController instance;

    /// <summary>
    /// Shows the given panel and hides the other four, and leaves popups alone. A value that
    /// matches none of the five hides them all. Callers must pass the field itself, because
    /// Activate may already have swapped it for the instance.
    /// </summary>
    void ShowOnly(UIElement element) {
        Activate(ref MainMenuPanel, element == MainMenuPanel);
        Activate(ref CupListCasualPanel, element == CupListCasualPanel);
        Activate(ref CupListProPanel, element == CupListProPanel);
        Activate(ref GamePlayPanel, element == GamePlayPanel);
        Activate(ref Album, element == Album);
    }

    void Awake() {
        rootCanvas = GetComponent<Canvas>();

        GameAdvertising.InitAdMob();
    }

    
    void Start() {
        SetFirstTimeData();
        SetState(UIState.mainmenu);
    }

    /// <summary>
    /// Records the first launch once: the UTC time as a DateTime.ToBinary number written as a
    /// string under FirstRun. Later launches find the key and keep the stored value.
    /// </summary>
    static void SetFirstTimeData()
    {
      if (PlayerPrefs.HasKey("FirstRun")) { return; }
      PlayerPrefs.SetString("FirstRun", TimeManager.CurrentTime().ToBinary().ToString());
    }

    /// <summary>
    /// Opens one popup over the current panel without closing any other popup. Popup.none instead
    /// hides every popup, the store included, and leaves panels as they are. Only Popup.confirm
    /// returns its element, so the caller can set up the ConfirmPopup on it; every other case
    /// returns null.
    /// </summary>
    public UIElement ShowPopup(Popup popup) {
        switch (popup) {
            case Popup.none:
                //close all popups
                Activate(ref popupConfirm, false);
                Activate(ref popupCountDown, false);
                Activate(ref popupWin, false);
                Activate(ref popupLost, false);
                Activate(ref popupSettings, false);
                Activate(ref popupReward, false);
                Activate(ref popupStore, false);
                Activate(ref popupLostEndless, false);
                Activate(ref popupCheckpoint, false);
                break;
            case Popup.won:
                Activate(ref popupWin, true);
                break;
            case Popup.checkpoint:
                Activate(ref popupCheckpoint, true);
                break;
            case Popup.reward:
                Activate(ref popupReward, true);
                break;
            case Popup.settings:
                Activate(ref popupSettings, true);
                break;
            case Popup.lost:
                Activate(ref popupLost, true);
                break;
            case Popup.lostEndless:
                Activate(ref popupLostEndless, true);
                break;
            case Popup.confirm:
                Activate(ref popupConfirm, true);
                return popupConfirm;
            case Popup.countdown:
                Activate(ref popupCountDown, true);
                break;
            case Popup.store:
                Activate(ref popupStore, true);
                break;
        }
        return null;
    }

    /// <summary>
    /// SetState overwrites prevState, so two calls in a row toggle between the last two states.
    /// </summary>
    public void SetPreviousState()
    {
        SetState(prevState);
    }

    public void SetState(UIState newState) {
        // Example: going from mainmenu to album leaves prevState as mainmenu and logs State_album
        // with "Switched Ui State From mainmenu to album".
        prevState = state;
        Analytics.Track(AnalyticsEventType.ContentView, "State_"+newState, "Switched Ui State From " + prevState + " to " + newState);
        state = newState;
        switch (state) {
            case UIState.mainmenu:
                ShowOnly(MainMenuPanel);
                break;
            case UIState.gamePlay:
                ShowOnly(GamePlayPanel);
                break;
            case UIState.cuplistCasual:
                ShowOnly(CupListCasualPanel);
                break;
            case UIState.cuplistPro:
                    // The pro list opens at once only if the first lock of the current pro cup is
                    // unlocked; this relies on that cup existing and having a lock. Otherwise a
                    // confirm popup shows the lock's unlock amount, and OpenProCupList handles the
                    // answer.
                    Cup cup = UserInventory.GetCurrentProCup();
                    if (UserInventory.IsLockUnlocked(cup.locks[0].properties.objectId))
                    {
                        ShowOnly(CupListProPanel);
                    }
                    else
                    {
                        ConfirmPopup popCup = ShowPopup(Popup.confirm).GetComponent<ConfirmPopup>();
                        popCup.Setup(OpenProCupList);
                        popCup.content.ID = "PLAY_PRO_COST";
                        popCup.content.SetValues(cup.locks[0].GetUnlockAmmount());
                        // No panel changed, so the state is set back to what was showing before
                        // the request.
                        this.state = prevState;
                    }
                break;
            case UIState.album:
                ShowOnly(Album);
                break;

        }
    }
    
    /// <summary>
    /// Callback of the pay popup. A false result does nothing. On true it calls the lock's Unlock,
    /// then shows the pro list if that succeeds or the not-enough-money popup if it fails. The
    /// panel is shown through ShowOnly, so state is not set to cuplistPro here.
    /// </summary>
    void OpenProCupList(bool res) {
        if (res) {
            Cup cup = UserInventory.GetCurrentProCup();
            if (cup.locks[0].Unlock()) {
                ShowOnly(CupListProPanel);
            } else {
                OpenCannotExecuteTransactionPopUp();
            }
        }
    }

    /// <summary>
    /// The coroutine makes the popup appear at the end of the current frame instead of right away.
    /// </summary>
    public void OpenCannotExecuteTransactionPopUp()
    {
        StartCoroutine(OpenCannotExecuteTransactionPopUpAsync());
    }

    public IEnumerator OpenCannotExecuteTransactionPopUpAsync()
    {
        // Waiting lets the rest of this frame, including the caller, finish before the shared
        // confirm popup gets new texts and a new callback.
        yield return new WaitForEndOfFrame();
        ConfirmPopup confirm = ShowPopup(Popup.confirm).GetComponent<ConfirmPopup>();
        confirm.Setup(OpenStore);
        confirm.title.ID = "NOTENOUGHMONEY";
        confirm.content.ID = "NOTENOUGHMONEY";
        confirm.confirm.ID = "GOTOSTORE";
    }

    /// <summary>
    /// Confirm callback that opens the store popup on true and does nothing on false.
    /// </summary>
    void OpenStore(bool res) 
    {
        if (res) 
        {
            instance.ShowPopup(Popup.store);
        }
    }

    /// <summary>
    /// On show, the first call clones the prefab, parents it to the root Canvas keeping its local
    /// layout, marks the clone instantiated and writes it back through ref. Panels then move to the
    /// first sibling slot so they draw behind; popups move last so they draw on top. Hiding an
    /// element that was never instantiated does nothing.
    /// </summary>
    void Activate(ref UIElement element, bool activate) {
        if (activate) {           
            if (!element.instantiated) {
                // The ref assignment keeps one instance per field; later shows find instantiated
                // set and reuse it.
                element = Instantiate(element);
                element.transform.SetParent(rootCanvas.transform,false);
                element.instantiated = true;
            }
            if (!element.isPopUp)
            {
                element.transform.SetAsFirstSibling();
            }
            else
            {
                element.transform.SetAsLastSibling();
            }
            element.Show();
        } else if (element.instantiated) {
            // Moving it last makes its hide animation draw over the other UI while it plays.
            element.transform.SetAsLastSibling();
            element.Hide();
        }
    }
    
}

/// <summary>
/// Screens SetState can switch to; each one selects a single panel.
/// </summary>
public enum UIState {
    mainmenu,
    gamePlay,
    cuplistCasual,
    cuplistPro,
    album
}

/// <summary>
/// Values for ShowPopup; none closes all popups instead of opening one.
/// </summary>
public enum Popup {
    none,
    won,
    checkpoint,
    reward,
    settings,
    lost,
    lostEndless,
    confirm,
    countdown,
    store
}

/// <summary>
/// Shape of a popup answer handler, matching OpenProCupList and OpenStore.
/// </summary>
public delegate void PopUpCallback(bool result);
