/*
 * Drives the exit dialog's buttons: quitting the application, closing the dialog, and opening
 * store pages in the browser. ExitClicked routes a named button action to the matching handler,
 * and each press plays the shared click sound through the GameController singleton. A separate
 * press counter adds coins through the store manager once enough presses add up.
 */
using UnityEngine;

public class ExitUIController : MonoBehaviour
{

	private int count=0;
	public GameObject Objs_toShow;
	void Start()
	{

	}
	public void YesPressed()
	{
        PlayerPrefs.SetInt("Gameplay_Check", 0);
        Application.Quit ();
	}
	public void NoPressed()
	{
        Singleton<GameController>.Instance.soundController.PlayButtonClick();
        Destroy (this.gameObject,0.13f);
        Resources.UnloadUnusedAssets();

    }
	/// <summary>
	/// Action names must match exactly and are case-sensitive; an unknown name only plays the click
	/// sound.
	/// </summary>
	public void ExitClicked(string action)
	{
        Singleton<GameController>.Instance.soundController.PlayButtonClick();
        switch(action)
		{
		case "Cancel":
                UIScreensHandler screensHandler = FindObjectOfType<UIScreensHandler>();
                screensHandler.setScreen(0);
                Objs_toShow.SetActive(true);
			break;
		case "MoreGames":
			MoreGamesPressed ();
			break;
		case "RateUs":
			RateUsPressed ();
			break;
		case "Game1":
			Game1Pressed ();
			break;
		case "Game2":
			Game2Pressed ();
			break;
		case "Game3":
			Game3Pressed ();
			break;
		}
	}

	public void MoreGamesPressed()
	{
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
    }
	public void RateUsPressed()
	{
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.battlegame");
    }
    public void Game1Pressed()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game1");
    }
    public void Game2Pressed()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game2");
    }
    public void Game3Pressed()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game3");
    }

    /// <summary>
    /// The count lives only on this instance and starts at 0 again with each new dialog. The 20th
    /// press adds 5000 coins and resets the count, so presses 40, 60 and so on add coins again.
    /// </summary>
    public void CoderButtonPress()
	{
		count++;
		print ("count is : "+count);
		if (count >= 20)
		{
			Singleton<GameController>.Instance.storeManager.addCoins(5000);
			count=0;
		}
	}

}
