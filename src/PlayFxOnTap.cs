using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class PlayFxOnTap : MonoBehaviour
{
    public FxClip clip;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(Play);
    }

    public void Play()
    {
        AudioManager.PlayFx(clip);
    }
}
