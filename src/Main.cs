/*
 * Runs the menu scene, where the player browses, buys and picks fighters and buys or loads maps.
 * All progress lives in PlayerPrefs: coins, best score, the picked fighter, one key per fighter
 * index and one per map name, with 1 meaning owned. Start seeds any missing keys and sets player,
 * now and coin, which the button callbacks below rely on. Start also decides whether the rate
 * panel opens instead of the button panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Main : MonoBehaviour {
	
	/// <summary>
	/// Fighters, FighterName and price are read by the same fighter index, so FighterName and price
	/// need at least as many entries as Fighters.
	/// </summary>
	public Transform[] Fighters;
	public Transform[] FighterName;
	public int[] price;
	/// <summary>
	/// Entries 0, 1 and 2 are the price icons for Snow, Rock and Ocean.
	/// </summary>
	public Transform[] mapPriceIcon;
	public AudioSource audioMain;
	public AudioClip clickNext;
	public AudioClip clickSellect;
	public AudioClip clickPlay;
	public AudioClip clickBuy;
	public AudioClip clickFalse;
	public Transform buttonPanel;
	public Transform mapPanel;
	public Transform loadingPanel;
	public Transform ratePanel;
	public Transform tien;
	public Text playText;
	public Text coinText;
	public Text bestScoreText;
	public Transform nextButton;
	public Transform backButton;
	/// <summary>
	/// player is the fighter saved as picked; now is the one on screen.
	/// </summary>
	int player;
	int now;
	int coin;
	int mapPrice;
	int bestScore;
	int rateCountDown;
	string PlusUrl = string.Empty;
	AsyncOperation asy;
	AN_PlusButton PlusButton;

	// Use this for initialization
	void Start () {

			// On the first launch RateReady is still 0, so no countdown runs. The second launch
			// stores 3, and later launches count down, giving 2, 1 and 0, so the fifth launch
			// opens the rate panel. It keeps opening on every launch until a rate button resets
			// the countdown.
			if (PlayerPrefs.GetInt("RateReady") == 0)
			{
				buttonPanel.gameObject.SetActive(true);
				mapPanel.gameObject.SetActive(false);
				loadingPanel.gameObject.SetActive(false);
				ratePanel.gameObject.SetActive(false);
			}
			else
			{
				if (!PlayerPrefs.HasKey("RateCountDown"))
				{
					PlayerPrefs.SetInt("RateCountDown", 3);
					PlayerPrefs.Save();
					rateCountDown = 3;
				}
				else
				{
					rateCountDown = PlayerPrefs.GetInt("RateCountDown");
					rateCountDown--;
					PlayerPrefs.SetInt("RateCountDown", rateCountDown);
					PlayerPrefs.Save();
				}
				if (rateCountDown < 1)
				{
					buttonPanel.gameObject.SetActive(false);
					mapPanel.gameObject.SetActive(false);
					loadingPanel.gameObject.SetActive(false);
					ratePanel.gameObject.SetActive(true);
				}
				else
				{
					buttonPanel.gameObject.SetActive(true);
					mapPanel.gameObject.SetActive(false);
					loadingPanel.gameObject.SetActive(false);
					ratePanel.gameObject.SetActive(false);
				}
			}

		// This is set only after the check above, so the first launch always starts on the button
		// panel.
		PlayerPrefs.SetInt("RateReady", 1);
		PlayerPrefs.Save();

		if (!PlayerPrefs.HasKey ("Coin")) {
			PlayerPrefs.SetInt("Coin", 0);
			PlayerPrefs.Save();
		}
		coin = PlayerPrefs.GetInt ("Coin");
		coinText.text = coin.ToString ();

		if (!PlayerPrefs.HasKey ("BestScore")) {
			PlayerPrefs.SetInt("BestScore", 0);
			PlayerPrefs.Save();
		}
		bestScore = PlayerPrefs.GetInt ("BestScore");
		bestScoreText.text = bestScore.ToString ();



		if (!PlayerPrefs.HasKey ("Fighter")) {
			PlayerPrefs.SetInt("Fighter", 0);
			PlayerPrefs.Save();

		}
		// Key "0" marks the fighter keys as seeded: fighter 0 is owned for free and every other
		// index starts locked.
		if (!PlayerPrefs.HasKey ("0")) {
			for(int i = 1 ; i < Fighters.Length ; i++)
			{
				PlayerPrefs.SetInt(""+i, 0);
			}
			PlayerPrefs.SetInt("0", 1);
			PlayerPrefs.Save();
		}
		// Map keys use the same strings that SellectLevel gets as scene names. Grass starts owned,
		// so it has no price icon.
		if (!PlayerPrefs.HasKey ("Grass")) {
			PlayerPrefs.SetInt("Grass", 1);
			PlayerPrefs.SetInt("Snow", 0);
			PlayerPrefs.SetInt("Rock", 0);
			PlayerPrefs.SetInt("Ocean", 0);
			PlayerPrefs.Save();
		}
		player = PlayerPrefs.GetInt ("Fighter");
		now = player;
		display ();
		DisplayMap ();
	}

	/// <summary>
	/// Every fighter is hidden before the browsed one is shown. Back and next are hidden at the
	/// ends of the list. The label reads Play for the picked fighter, Sellect for an owned one and
	/// the price for a locked one.
	/// </summary>
	public void display()
	{
		for (int i = 0; i < Fighters.Length ; i++) {
			Fighters[i].gameObject.SetActive(false);
			FighterName[i].gameObject.SetActive(false);
		}
		backButton.gameObject.SetActive(now != 0);
		nextButton.gameObject.SetActive(now != Fighters.Length - 1);
		Fighters [now].gameObject.SetActive (true);
		FighterName [now].gameObject.SetActive (true);
		if (PlayerPrefs.GetInt(""+now) == 1) {
			tien.gameObject.SetActive(false);
			if(now == player)
				playText.text = "Play";
			else
				playText.text = "Sellect";
		} else {
			playText.text = price[now].ToString();
			tien.gameObject.SetActive(true);
		}
		
	}

	public void next()
	{
		if (now < Fighters.Length - 1) {
			
			now++;
			display();
			audioMain.clip = clickNext;
			audioMain.Play();
		}
	}
	public void back()
	{
		if (now > 0) {
			now--;
			display ();
			audioMain.clip = clickNext;
			audioMain.Play();
		}
	}

	/// <summary>
	/// One button does three things: it opens the map panel for the picked fighter, picks an owned
	/// fighter, or buys a locked one.
	/// </summary>
	public void sellect()
	{
		if (PlayerPrefs.GetInt (""+now) == 1) {

			if(now == player)
			{
				buttonPanel.gameObject.SetActive(false);
				loadingPanel.gameObject.SetActive(false);
				mapPanel.gameObject.SetActive(true);
				audioMain.clip = clickSellect;
				audioMain.Play();

			}else
			{
				PlayerPrefs.SetInt ("Fighter", now);
				PlayerPrefs.Save ();
				audioMain.clip = clickSellect;
				audioMain.Play();
				player = now;
				playText.text = "Play";
			}

		}else
		{
			// A purchase does not pick the fighter, so display then shows Sellect and a second
			// press picks it.
			if (coin >= price [now]) {
				audioMain.clip = clickBuy;
				audioMain.Play();

				coin = coin - price [now];
				PlayerPrefs.SetInt ("Coin", coin);
				coinText.text = coin.ToString ();
				PlayerPrefs.SetInt("" + now, 1);
				PlayerPrefs.Save ();
				display ();
			}
			else
			{
				audioMain.clip = clickFalse;
				audioMain.Play();
			}
		}
	}

	 /// <summary>
	 /// This only hides icons and never shows them again, so the icons start visible in the scene.
	 /// </summary>
	 void DisplayMap(){
		
		
		
		
		if (PlayerPrefs.GetInt ("Snow") == 1) {
			mapPriceIcon[0].gameObject.SetActive(false);
		}
		
		
		if (PlayerPrefs.GetInt ("Rock") == 1) {
			mapPriceIcon[1].gameObject.SetActive(false);
		}
		
		if (PlayerPrefs.GetInt ("Ocean") == 1) {
			mapPriceIcon[2].gameObject.SetActive(false);
		}
		
		
	}

	public void ShowRatePanel()
	{
		audioMain.clip = clickSellect;
		audioMain.Play();
		buttonPanel.gameObject.SetActive(false);
		mapPanel.gameObject.SetActive(false);
		loadingPanel.gameObject.SetActive(false);
		ratePanel.gameObject.SetActive(true);
		
		
	}

	/// <summary>
	/// SellectLevel charges whatever price was set last, so this must run first with the chosen
	/// map's price.
	/// </summary>
	public void SetPrice(int pr)
	{
		mapPrice = pr;
	}
	public void SellectLevel(string lv)
	{
		if (PlayerPrefs.GetInt ("" + lv) == 1) {
			audioMain.clip = clickPlay;
			audioMain.Play();
			loadingPanel.gameObject.SetActive(true);
			asy = Application.LoadLevelAsync(lv);
		} else {
			// Buying a map only unlocks it; a second press loads the scene.
			if (coin >= mapPrice){
				coin -= mapPrice;
				audioMain.clip = clickBuy;
				audioMain.Play();
				PlayerPrefs.SetInt ("Coin", coin);
				coinText.text = coin.ToString ();
				PlayerPrefs.SetInt ("" + lv, 1);
				PlayerPrefs.Save ();
				DisplayMap();
			}else
			{
				audioMain.clip = clickFalse;
				audioMain.Play();
			}
		}
	}
	
	
	

	public void RateOK()
	{
		audioMain.clip = clickSellect;
		audioMain.Play();
		buttonPanel.gameObject.SetActive(true);
		mapPanel.gameObject.SetActive(false);
		loadingPanel.gameObject.SetActive(false);
		ratePanel.gameObject.SetActive(false);
		// Each later start lowers this value by one, so 100 holds off the rate panel for 100 more
		// launches, 30 for 30 and 10 for 10.
		PlayerPrefs.SetInt("RateCountDown", 100);
		PlayerPrefs.Save();
		Application.OpenURL ("market://details?id=com.example.aircraft");
	}

	public void RateNo()
	{
		audioMain.clip = clickSellect;
		audioMain.Play();
		buttonPanel.gameObject.SetActive(true);
		mapPanel.gameObject.SetActive(false);
		loadingPanel.gameObject.SetActive(false);
		ratePanel.gameObject.SetActive(false);
		PlayerPrefs.SetInt("RateCountDown", 30);
		PlayerPrefs.Save();
	}

	public void RateLater()
	{
		audioMain.clip = clickSellect;
		audioMain.Play();
		buttonPanel.gameObject.SetActive(true);
		mapPanel.gameObject.SetActive(false);
		loadingPanel.gameObject.SetActive(false);
		ratePanel.gameObject.SetActive(false);
		PlayerPrefs.SetInt("RateCountDown", 10);
		PlayerPrefs.Save();
	}

	public void QuitGame()
	{
		audioMain.clip = clickSellect;
		audioMain.Play();
		Application.Quit ();
	}
}
