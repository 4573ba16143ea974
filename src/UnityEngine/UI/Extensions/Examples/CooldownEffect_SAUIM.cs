/*
 * Each frame sets the soft mask cutoff to the cooldown's elapsed fraction; Mathf.Lerp clamps it to
 * 0..1, so 2 elapsed of a 4 timeout gives 0.5.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    [RequireComponent(typeof(SoftMaskScript))]
    public class CooldownEffect_SAUIM : MonoBehaviour
    {
        public CooldownButton cooldown;
        SoftMaskScript sauim;

        private void Start()
        {
            if (cooldown == null)
            {
                Debug.LogError("Missing Cooldown Button assignment");
            }

            sauim = GetComponent<SoftMaskScript>();
        }

        private void Update()
        {
            sauim.CutOff = Mathf.Lerp(0, 1, cooldown.CooldownTimeElapsed / cooldown.CooldownTimeout);
        }
    }
}
