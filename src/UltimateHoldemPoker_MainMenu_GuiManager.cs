/*
 * Drives the main menu as a state machine: each GuiState has one screen, and assigning guiState
 * hides every screen and shows only the new one. Buttons call the public Open and Dispose methods,
 * sub-screens raise onScreenDispose to return to the title, and the Escape key walks back one
 * level. The banner ad is shown only on the title screen, and the title labels follow the credit
 * manager while the title is open.
 */
using UnityEngine;

public class UltimateHoldemPoker_MainMenu_GuiManager : MonoBehaviour_CustomBase {
	public enum GuiState {
		NONE,
		TITLE,
		IN_APP,
		HELP,
		OPTIONS,
		MORE_GAMES,
		LOADING,
		LEAVING_APP
	}
	private GuiState _guiState;
	public GuiState guiState {
		get { return _guiState; }
		private set {
			// Acts only on a real change. The field starts at NONE, the first enum member, so
			// Start's first assignment to TITLE does run.
			if (value != _guiState) {
				// Records whether the banner is showing now, so SetActive below is called only
				// when visibility actually flips; for example, TITLE to HELP hides it, while HELP
				// to OPTIONS leaves it off.
				bool oldAd = (bannerAd != null && bannerAd.activeSelf);
				bool newAd = false;
				_guiState = value;
				// Hide runs before the new screen's Show, which also unhooks the title's credit
				// handler before any Show can hook it again.
				Hide();
				switch (_guiState) {
					case GuiState.NONE:
						break;
					case GuiState.TITLE:
						newAd = true;
						TitleScreen_Show();
						break;
					case GuiState.IN_APP:
						InAppScreen_Show();
						break;
					case GuiState.HELP:
						HelpScreen_Show();
						break;
					case GuiState.OPTIONS:
						OptionsScreen_Show();
						break;
					case GuiState.MORE_GAMES:
						MoreGamesScreen_Show();
						break;
					case GuiState.LOADING:
						LoadingScreen_Show();
						break;
					case GuiState.LEAVING_APP:
						LeavingAppScreen_Show();
						break;
					default:
						Debug.LogWarning("Should not be in default state : " + _guiState.ToString());
						break;
				}

				if (bannerAd != null && oldAd != newAd) {
					bannerAd.SetActive(newAd);
				}
			}
		}
	}
	public GameObject bannerAd;
	public GameObject titleScreen;
	public UILabel titleScreen_YourStacklabeL;
	public UILabel titleScreen_YourBestStackLabel;
	public UILabel titleScreen_SlotMachineInfosLabel;
	public SlotMachine slotMachine;
	public ChipsInAppScreen inAppScreen;
	protected bool inAppScreenInitialized = false;
	public UltimateHoldemPoker_HelpScreen helpScreen;
	protected bool helpScreenInitialized = false;
	public GuiScreenWithPages optionsScreen;
	protected bool optionsScreenInitialized = false;
	public GameObject moreGamesScreen;
	public GameObject loadingScreen;
	public GameObject leavingAppScreen;
	[ContextMenu("Hide")]
	protected virtual void Hide() {
		TitleScreen_Hide();
		InAppScreen_Hide();
		HelpScreen_Hide();
		OptionsScreen_Hide();
		MoreGamesScreen_Hide();
		LoadingScreen_Hide();
		LeavingAppScreen_Hide();
	}
	public void Start() {
		guiState = GuiState.TITLE;
	}
	public void Update() {
		// Escape goes back one level: the title opens the leave prompt, the leave prompt cancels
		// to the title, each sub-screen returns to the title, and loading ignores the key.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			switch (guiState) {
				case GuiState.NONE:
					break;
				case GuiState.TITLE:
					guiState = GuiState.LEAVING_APP;
					break;
				case GuiState.IN_APP:
					InAppScreen_Dispose();
					break;
				case GuiState.HELP:
					HelpScreen_Dispose();
					break;
				case GuiState.OPTIONS:
					OptionsScreen_Dispose();
					break;
				case GuiState.MORE_GAMES:
					MoreGamesScreen_Dispose();
					break;
				case GuiState.LOADING:
					break;
				case GuiState.LEAVING_APP:
					LeavingAppScreen_Cancel();
					break;
				default:
					Debug.LogWarning("Should not be in default state : " + _guiState.ToString());
					break;
			}
		}
	}
	protected void TitleScreen_Show() {
		if (titleScreen != null) {
			titleScreen.SetActive(true);
		}
		if (titleScreen_SlotMachineInfosLabel != null && slotMachine != null) {
			// Fills the XXX3 and XXX4 placeholders with the slot machine gains formatted as whole
			// numbers.
			titleScreen_SlotMachineInfosLabel.text = Localization.Get("SLOT_MACHINE_INFOS").Replace("XXX3", slotMachine.gainFor3Of4.ToString("0.")).Replace("XXX4", slotMachine.gainFor4Of4.ToString("0."));
		}
		AdaptToCredits();
		// Subscribed here and removed in TitleScreen_Hide, which runs on every state change, so
		// the labels update only while the title is the active screen.
		CasinoCreditsManager.onCasinoCreditChanged += AdaptToCredits;
	}
	/// <summary>
	/// Both parameters are ignored; the labels read credits straight from
	/// CasinoCreditsManager.manager with at most one decimal, so 1234.56 shows as 1234.6 and 100 as
	/// 100.
	/// </summary>
	protected void AdaptToCredits(float newCreditsValue = 0, bool isGreater = false) {
		if (titleScreen_YourStacklabeL != null) {
			titleScreen_YourStacklabeL.text = Localization.Get("YOUR_STACK").Replace("XXX", CasinoCreditsManager.manager.credits.ToString("0.#"));
		}
		if (titleScreen_YourBestStackLabel != null) {
			titleScreen_YourBestStackLabel.text = Localization.Get("YOUR_BEST_STACK").Replace("XXX", CasinoCreditsManager.manager.credits_Best.ToString("0.#"));
		}
	}
	protected void TitleScreen_Hide() {
		if (titleScreen != null) {
			titleScreen.SetActive(false);
		}
		CasinoCreditsManager.onCasinoCreditChanged -= AdaptToCredits;
	}
	public string mainSceneName = string.Empty;
	public void TitleScreen_StartGame() {
		// LOADING is set first so the loading screen is active before the scene load starts.
		guiState = GuiState.LOADING;
		Application.LoadLevel(mainSceneName);
	}
	public void MoreGames() {
		OpenMoreGamesScreen();
	}
	public void OpenInAppScreen() {
		guiState = GuiState.IN_APP;
	}
	protected void InAppScreen_Show() {
		// Hooks onScreenDispose only on the first show, so reopening the screen never adds a
		// second handler.
		if (!inAppScreenInitialized) {
			inAppScreenInitialized = true;
			if (inAppScreen != null) {
				inAppScreen.onScreenDispose += InAppScreen_Dispose;
			}
		}
		if (inAppScreen != null) {
			inAppScreen.gameObject.SetActive(true);
		}
	}
	protected void InAppScreen_Hide() {
		if (inAppScreen != null) {
			inAppScreen.gameObject.SetActive(false);
		}
	}
	protected void InAppScreen_Dispose() {
		guiState = GuiState.TITLE;
	}
	public void OpenHelpScreen() {
		guiState = GuiState.HELP;
	}
	protected void HelpScreen_Show() {
		if (!helpScreenInitialized) {
			helpScreenInitialized = true;
			if (helpScreen != null) {
				helpScreen.onScreenDispose += HelpScreen_Dispose;
			}
		}
		if (helpScreen != null) {
			helpScreen.gameObject.SetActive(true);
		}
	}
	protected void HelpScreen_Hide() {
		if (helpScreen != null) {
			helpScreen.gameObject.SetActive(false);
		}
	}
	protected void HelpScreen_Dispose() {
		guiState = GuiState.TITLE;
	}
	public void OpenOptionsScreen() {
		guiState = GuiState.OPTIONS;
	}
	protected void OptionsScreen_Show() {
		if (!optionsScreenInitialized) {
			optionsScreenInitialized = true;
			if (optionsScreen != null) {
				optionsScreen.onScreenDispose += OptionsScreen_Dispose;
			}
		}
		if (optionsScreen != null) {
			optionsScreen.gameObject.SetActive(true);
		}
	}
	protected void OptionsScreen_Hide() {
		if (optionsScreen != null) {
			optionsScreen.gameObject.SetActive(false);
		}
	}
	protected void OptionsScreen_Dispose() {
		guiState = GuiState.TITLE;
	}
	public void OpenMoreGamesScreen() {
		guiState = GuiState.MORE_GAMES;
	}
	protected void MoreGamesScreen_Show() {
		if (moreGamesScreen != null) {
			moreGamesScreen.SetActive(true);
		}
	}
	protected void MoreGamesScreen_Hide() {
		if (moreGamesScreen != null) {
			moreGamesScreen.SetActive(false);
		}
	}
	public void OpenGame_BlackJackVegas() {
		// Opens the store page of another game; the next three methods follow the same pattern.
		string url = string.Empty;
		url = "https://play.google.com/store/apps/details?id=com.dalrovex.blackjack";
		if (!string.IsNullOrEmpty(url)) {
			Application.OpenURL(url);
		}
	}
	public void OpenGame_BeachRoulette() {
		string url = string.Empty;
		url = "https://play.google.com/store/apps/details?id=com.dalrovex.beachroulette";
		if (!string.IsNullOrEmpty(url)) {
			Application.OpenURL(url);
		}
	}
	public void OpenGame_RouletteDeluxe() {
		string url = string.Empty;
		url = "https://play.google.com/store/apps/details?id=com.dalrovex.roulette";
		if (!string.IsNullOrEmpty(url)) {
			Application.OpenURL(url);
		}
	}
	public void OpenGame_JokerPoker() {
		string url = string.Empty;
		url = "https://play.google.com/store/apps/details?id=com.dalrovex.slotpoker";
		if (!string.IsNullOrEmpty(url)) {
			Application.OpenURL(url);
		}
	}
	public void MoreGamesScreen_Dispose() {
		guiState = GuiState.TITLE;
	}
	protected void LoadingScreen_Show() {
		if (loadingScreen != null) {
			loadingScreen.SetActive(true);
		}
	}
	protected void LoadingScreen_Hide() {
		if (loadingScreen != null) {
			loadingScreen.SetActive(false);
		}
	}
	protected void LeavingAppScreen_Show() {
		if (leavingAppScreen != null) {
			leavingAppScreen.SetActive(true);
		}
	}
	protected void LeavingAppScreen_Hide() {
		if (leavingAppScreen != null) {
			leavingAppScreen.SetActive(false);
		}
	}
	/// <summary>
	/// Returns from the leave prompt to the title, which turns the banner back on.
	/// </summary>
	public void LeavingAppScreen_Cancel() {
		guiState = GuiState.TITLE;
	}
	public void LeavingAppScreen_Confirm() {
		// Application.Quit closes the running player; it has no effect inside the editor.
		Application.Quit();
	}
}
