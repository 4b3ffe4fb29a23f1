/*
 * Awake binds the quit, continue and refresh buttons, then lays them out by game-play type, hiding
 * refresh in arena game play. Quit ends the battle and sends the end message; continue resumes;
 * refresh restores cameras and sound and loads another level.
 */
using UnityEngine;


public class PanelPauseScript : SingletonUnity<PanelPauseScript>
{

    public GameObject btnQuit;
    public GameObject btnContinue;
	public GameObject btnRefresh;

	//初始化一部分游戏时不需要的方法
    void Awake()
    {
		UIEventListener.Get(btnQuit).onClick = OnClickButtonQuit;
		UIEventListener.Get(btnContinue).onClick = OnClickButtonContinue;
		UIEventListener.Get(btnRefresh).onClick = OnClickButtonRefresh;

		InitUI();
    }

	private void InitUI()
	{
		if (SingletonUnity<OrcBattleManager>.Instance.GamePlay is ArenaGamePlay)
		{
			SetBtnPos(false);
		}
		else
		{
			SetBtnPos(true);
		}
	}

	private void SetBtnPos(bool isShowRefresh)
	{
		if (isShowRefresh) //正常播放时的逻辑
		{
			if(!btnRefresh.activeSelf)
			{
				btnRefresh.SetActive(true);
			}
			// With refresh shown, the three buttons sit 160 apart centred on it; without it, quit
			// and continue move to -120 and 120.
			btnRefresh.transform.localPosition = new Vector3(0, 0, 0);
			btnQuit.transform.localPosition = new Vector3(-160, 0, 0);
			btnContinue.transform.localPosition = new Vector3(160, 0, 0);
		}
		else //演武场回放时的逻辑
		{
			if(btnRefresh.activeSelf)
			{
				btnRefresh.SetActive(false);
			}
			btnQuit.transform.localPosition = new Vector3(-120, 0, 0);
			btnContinue.transform.localPosition = new Vector3(120, 0, 0);
		}
	}


	private void OnClickButtonQuit(GameObject button)
	{
		SingletonUnity<OrcUiManager>.Instance.OnClickButtonEnd(null);
		
		//发送协议
		SingletonUnity<OrcBattleManager>.Instance.battleStatus = BattleStatus.END;
		SingletonUnity<OrcUiManager>.Instance.sendEndBattle(0, false, -1);
	}

    private void OnClickButtonContinue(GameObject button)
    {
		// Resumes slowed while _daStartTime is under 0.8: 0.1 time scale, or 0.16 with
		// speedUpPlay; otherwise normal speed.
		if ((SingletonUnity<OrcBattleManager>.Instance)._daStartTime < 0.8f)
		{
			Time.timeScale = 0.1f*(SingletonUnity<OrcBattleManager>.Instance.speedUpPlay ? 1.6f : 1f);
		}
		else{
			Time.timeScale = 1;
		}

		SingletonUnity<OrcUiManager>.Instance.uiResume();
    }

	private void OnClickButtonRefresh(GameObject button)
	{
		// Restored first so the loaded scene does not start paused or slowed, since Unity's time
		// scale persists across level loads.
		Time.timeScale = 1;

		// Hands the UI back to the main UI camera, turns sound back on and disables the main
		// camera's AudioListener before loading.
		UIManager.mInstance.uiCamera.gameObject.SetActive(true);
		SingletonUnity<OrcUiManager>.Instance.uiCamera.gameObject.SetActive(false);
		
		SoundManager.Instance.OpenSound();
		SoundManager.Instance.gameObject.SetActive(true);
		AudioListener listener =Camera.main.GetComponent<AudioListener>();
		listener.enabled = false;

		ApplicationHelper.LoadLevel("dynamicLoad");
	}
}
