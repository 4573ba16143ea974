using UnityEngine;
using UnityEngine.UI;

public class EndlessGamePlayUI : MonoBehaviour {
	[SerializeField] Text enemies;
	[SerializeField] Text nextCheckpointReward;

	public void Refresh() {
		nextCheckpointReward.text = FindObjectOfType<GameManager>().nextEndlessCheckpointReward.ToString();
		RefreshEnemies();
	}

	public void RefreshEnemies() {
		enemies.text = FindObjectOfType<GameManager>().levelIndex.ToString();
	}
}
