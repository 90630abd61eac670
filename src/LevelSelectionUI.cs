/*
 * Runs the level selection screen. On start it reads the unlocked level count from the
 * GameController singleton, lets the newest unlocked level's button animate, hides the lock cover
 * of every unlocked stage and makes its button clickable. Picking a level stores it in PlayerPrefs
 * and on the controller and marks it, and start loads the Gameplay scene. Screen changes go
 * through whatever UIScreensHandler is found in the scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelSelectionUI : MonoBehaviour
{
	public GameObject[] stagesArray;
	public Text coins;
	public  Text RewardText, ShipsText, HeliText;
	int currentCoins;
	public List<int> LevelsReward;
	public GameObject RewardPanel,Objs_toShow , MoreMissions , LevelUp;
	public int[] Kills = new int[] {3, 5, 7, 9,11, 11, 11, 11, 11, 11, 11,11, 11, 11 , 11 };
	public GameObject LevelFail;
	public Button[] SB;
	public List<int> ShipsInLevel , HeliInLevel;
	/// <summary>
	/// This is a count starting at 1, so level n maps to array index n-1.
	/// </summary>
	int unlockedLevels=1;
	void Start () 
	{
        Time.timeScale = 1f;

		unlockedLevels = Singleton<GameController>.Instance.getUnlockedLevels();
		print (unlockedLevels);

		// This expects unlockedLevels to be between 1 and SB's length. With 3 unlocked levels,
		// SB[2], the newest open level, gets its animator switched on.
		SB[unlockedLevels-1].GetComponent<Animator> ().enabled=true;
		
		StartCoroutine(InstantiateStages());
	}
	void OnEnable()
	{
		Singleton<GameController>.Instance.Open_All_MISSIONS ();
	}
    void OnDisable()
    {
        UIScreensHandler screensHandler = FindObjectOfType<UIScreensHandler>();
		if(screensHandler != null)
		{
			screensHandler.LevelDisabled ();
		}
    }
    /// <summary>
    /// All the toggling runs on the first step, before the wait. With 2 unlocked levels, indices 0
    /// and 1 lose their covers and become interactable, and every later cover stays visible.
    /// </summary>
    IEnumerator InstantiateStages()
	{
		print("unlocked stages "+unlockedLevels);
		for ( int i = 0;i <stagesArray.Length; i++)
		{
			if (i < unlockedLevels)
			{
				stagesArray[i].SetActive(false);
				SB[i].interactable=true;
			}
			else
			{
				stagesArray[i].SetActive(true);
			}
		}
		yield return new WaitForSeconds (0.2f);
	}


	/// <summary>
	/// When more than one mission is selected, only the MoreMissions panel opens and no level is
	/// chosen. The level number is saved to PlayerPrefs before the lock check, so a locked level's
	/// number is still stored even though it is never selected.
	/// </summary>
	public void LevelClicked (int lvlNumb)
	{
		if ( Singleton<GameController>.Instance.SelectedMission>1)
		{
			MoreMissions.SetActive(true);
			RewardPanel.SetActive (false);
			return;
		}
		else
		{
			RewardPanel.SetActive (true);
			MoreMissions.SetActive(false);
		}
		PlayerPrefs.SetInt("Level", lvlNumb);
		print ("unlockedStages "+unlockedLevels);
		if (lvlNumb > unlockedLevels)
			return;
		Singleton<GameController>.Instance.SelectedLevel = lvlNumb;
		for (int i =0;i <stagesArray.Length; i++)
		{
			// The first child under each stage's parent is cleared, so only the chosen level keeps
			// that child visible.
			stagesArray[i].transform.parent.GetChild(0).gameObject.SetActive(false);
		}
		stagesArray[lvlNumb-1].transform.parent.GetChild(0).gameObject.SetActive(true);
		RewardPanel.SetActive (true);
	}



	public void startClicked()
	{
        Singleton<GameController>.Instance.soundController.PlayButtonClick();
		UIScreensHandler screensHandler = FindObjectOfType<UIScreensHandler>();
		screensHandler.setScreen(5);
        if (PlayerPrefs.GetString("remove_ads", "0") == "0" && AdsManager.Instance)
        {
            AdsManager.Instance.HideBanner();
        }
        // LoadScene does not replace the scene within this call, so the lines after it still run
        // on the current screen.
        SceneManager.LoadScene("Gameplay");
        Resources.UnloadUnusedAssets();
        Objs_toShow.SetActive(false);
		if (AdsManager.Instance)
		{
			AdsManager.Instance.HideBanner();
			AdsManager.Instance.OnLoading();
			AdsManager.Instance.SetEvent("GamePlay_Started");
		}
    }
	public void BackClicked()
	{
        Singleton<GameController>.Instance.soundController.PlayButtonClick();
        UIScreensHandler screensHandler = FindObjectOfType<UIScreensHandler>();
		screensHandler.setScreen(1);
		int current = Singleton<GameController>.Instance.SelectedLevel;
		RewardPanel.SetActive (false);
		// A SelectedLevel of 0 means nothing was chosen, which would otherwise index stagesArray
		// at -1.
		if (current != 0) // no level selected  
		{
			stagesArray[Singleton<GameController>.Instance.SelectedLevel-1].transform.parent.GetChild(0).gameObject.SetActive(false);
			for (int i = 0; i < stagesArray.Length; i++)
			{
				stagesArray[i].transform.parent.GetChild(0).gameObject.SetActive(false);
			}
		}
	}

	public void OpenStore()
	{
		UIScreensHandler screensHandler = FindObjectOfType<UIScreensHandler>();
		if(screensHandler != null)
		{
			screensHandler.setScreen(6);
			screensHandler.OpenCashPanel ("Level");
		}
	}

	public void OpenLevelCompletepanel()
	{
		
		LevelUp.SetActive (true);
	}


}
