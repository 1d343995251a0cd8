using UnityEngine;

public class TimeUpPanel : MonoBehaviour
{
	[SerializeField] private GameLoop gameloop;
	[SerializeField] private GameObject panel;

	// GameLoop calls this every frame of the round's last seconds: the panel opens once and stays until the round is over
	public void TriggerPanel()
	{
		if (!panel.activeSelf)
		{
			Debug.Log("TimeUpPanel :: time is up, showing panel");
			panel.SetActive(true);
		}
	}

	void Update()
	{
		if (panel.activeSelf && gameloop.getCurrGameState != GameLoop.eGameState.GameLoop)
		{
			panel.SetActive(false);
		}
	}
}
