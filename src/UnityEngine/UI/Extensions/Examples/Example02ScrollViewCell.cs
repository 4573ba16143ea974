using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example02ScrollViewCell : FancyScrollViewCell<Example02CellDto>
    {
        [SerializeField] Animator animator = null;
        [SerializeField] Text message = null;

        readonly int scrollTriggerHash = Animator.StringToHash("scroll");

        public override void UpdateContent(Example02CellDto itemData)
        {
            message.text = itemData.Message;
        }

        public override void UpdatePosition(float position)
        {
            // Position is a normalized time in the "scroll" state. Speed 0 holds the pose so only
            // scrolling moves the cell.
            animator.Play(scrollTriggerHash, -1, position);
            animator.speed = 0;
        }
    }
}
