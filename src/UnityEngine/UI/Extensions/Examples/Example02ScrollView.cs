using System.Collections.Generic;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example02ScrollView : FancyScrollView<Example02CellDto>
    {
        [SerializeField] ScrollPositionController scrollPositionController = default;

        void Awake()
        {
            // The base Awake runs first, then position updates are routed to the view.
            base.Awake();
            scrollPositionController.OnUpdatePosition.AddListener(UpdatePosition);
        }

        public void UpdateData(List<Example02CellDto> data)
        {
            cellData = data;
            // The controller's count is set before refreshing, so both work from the new list.
            scrollPositionController.SetDataCount(cellData.Count);
            UpdateContents();
        }
    }
}
