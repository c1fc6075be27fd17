/*
 * Drives the game's HUD and its end-of-level popups. OnEnable fills the settings sliders from Main
 * and subscribes handlers to game, element, wheel and powerup events, and OnDisable removes the
 * same handlers. Each popup opener first calls CloseAllPopups, then shows its panel and usually
 * locks the board through Main.CanClick. A win turns the score into stars with CheckStarNumbers,
 * compares them with the stored stars for the level to award coins, and saves progress through
 * PersistenceManager. The slider callbacks write board settings back into Main, and
 * UpdateTotalStars raises UnlockWorld when the star total reaches a world's threshold.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;




public class UIManager : MonoBehaviour {

	/// <summary>
	/// These mirror Main's board settings: InitUI copies Main into them and the Change methods copy
	/// them back.
	/// </summary>
	[SerializeField]
	public Slider LenghtSlider, HeightSlider, BombsCountSlider, EmptyCountSlider;
	[SerializeField]
	public Text EmptyCount, BombsCount, HeightText, LenghText,LevelCoins;
	[SerializeField]
	public Image Icon;
	/// <summary>
	/// Static so that the static UpdateScore can reach ScoreText. Both are assigned by name lookup
	/// in InitUI and must be set before UpdateScore or UpdateAmount runs.
	/// </summary>
	public static Text TypeAmount, ScoreText;
	[SerializeField]
	public Sprite[] LevelIcons;

	//Popups
	public GameObject PopupWin,PopupWinQuick,PopupLose,PopupPre,PopupWheel,Shop,Tutorial,Fireworks,PopupDoneAll,TutorialHeadStart,DailyFail;
	/// <summary>
	/// Loaded from saved game data in InitUI and saved once the all-levels-done popup has appeared,
	/// so that popup shows at most once.
	/// </summary>
	bool _DoneAllShown;
	public Text TotalStars;
	/// <summary>
	/// Starts as 116 zeros and Start replaces it with PlayerProgress.LevelsProgress. Each entry is
	/// a level's star count, indexed by CurrentLevel - 1.
	/// </summary>
	internal List<int> StarsList = new List<int>(new int[116]);

	/// <summary>
	/// Runs on every OnEnable. It copies Main's board values into the sliders and labels, then
	/// finds the score, amount and icon components by object name.
	/// </summary>
	public void InitUI()
	{
		LenghtSlider.value = CustomUnitySingleton<Main>.Instance.BoardLenght;
		LenghText.text = CustomUnitySingleton<Main>.Instance.BoardLenght.ToString();
		
		HeightSlider.value = CustomUnitySingleton<Main>.Instance.BoardHeight;
		HeightText.text = CustomUnitySingleton<Main>.Instance.BoardHeight.ToString();
		
		BombsCountSlider.value = CustomUnitySingleton<Main>.Instance.BombsNumber;
		BombsCount.text = CustomUnitySingleton<Main>.Instance.BombsNumber.ToString();

		EmptyCountSlider.value = CustomUnitySingleton<Main>.Instance.EmptyNumber;
		EmptyCount.text = CustomUnitySingleton<Main>.Instance.EmptyNumber.ToString();

		// GameObject.Find returns only active objects, so objects named ScoreText, Amount and
		// LevelIcon must be active in the scene at this point.
		ScoreText = GameObject.Find ("ScoreText").GetComponent<Text> ();
		TypeAmount = GameObject.Find ("Amount").GetComponent<Text>();
		Icon = GameObject.Find("LevelIcon").GetComponent<Image>();
		_DoneAllShown = CustomUnitySingletonPersistent<PersistenceManager>.Instance.GameData.ShowDoneAll;

	}
	
	void OnEnable()
	{
		// Runs before the subscriptions, so the handlers find their text fields already assigned.
		InitUI();
		
		Main.UpdateUI += UpdateAmount;
		Element.UpdateUI += UpdateAmount;
		ElementHex.UpdateUI += UpdateAmount;
		ElementOctagon.UpdateUI += UpdateAmount;
		ElementRomb.UpdateUI += UpdateAmount;
		LevelSelect.LevelSelectOpen +=UpdateTotalStars;
		// An adventure win opens the wheel first, and closing the wheel leads to OpenWinPopup.
		// Quick and daily wins share OpenWinQuickPopup.
		Main.EndGameWin += OpenWheelPopup;
		Main.EndGameWinQuick +=OpenWinQuickPopup;
		Main.EndGameWinDaily +=OpenWinQuickPopup;
		Wheel.CloseWheel += OpenWinPopup;
		Main.EndGameLose += OpenLosePopup;
		Main.StartGame += OpenPrePopup;
		ButtonPowerup.NoCoins += OpenShopCoins;
		ButtonPowerup.NoPowerups += OpenShopPowerups;
	}
	void Start()
	{
		// From here on, star comparisons and CheckAllLevelsDone read the persisted progress list.
		StarsList = CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.LevelsProgress;
	}
	void OnDisable()
	{
		Main.UpdateUI -= UpdateAmount;
		Element.UpdateUI -= UpdateAmount;
		ElementHex.UpdateUI -= UpdateAmount;
		ElementOctagon.UpdateUI -= UpdateAmount;
		ElementRomb.UpdateUI -= UpdateAmount;
		LevelSelect.LevelSelectOpen -=UpdateTotalStars;
		Main.EndGameWin -= OpenWheelPopup;
		Main.EndGameWinQuick -=OpenWinQuickPopup;
		Main.EndGameWinDaily -=OpenWinQuickPopup;
		Wheel.CloseWheel -= OpenWinPopup;
		Main.EndGameLose -= OpenLosePopup;
		Main.StartGame -= OpenPrePopup;
		ButtonPowerup.NoCoins -= OpenShopCoins;
		ButtonPowerup.NoPowerups -= OpenShopPowerups;
		
	}

	/// <summary>
	/// Logs a loss with win false and value 0, locks the board and shows the lose popup, with the
	/// daily-fail part only in daily games. Quick play shows its interstitial and returns before
	/// SaveProgress. Adventure shows an interstitial and saves, and a daily game saves without an
	/// interstitial.
	/// </summary>
	public void OpenLosePopup()
	{
		CloseAllPopups();
		bool win=false;
		string gm = CustomUnitySingleton<Main>.Instance.GameMode;
		Analytics.CustomEvent("LevelEnd_"+CustomUnitySingleton<Main>.Instance.CurrentLevel, new Dictionary<string, object>
		                      {
			{ "Win",win },
			{ "Game Mode",gm }
		});

		CustomUnitySingletonPersistent<MyAnalytics>.Instance.TrackCustomEvent("End Game",CustomUnitySingleton<Main>.Instance.CurrentLevel.ToString(),gm,0);


		// Set after CloseAllPopups, which switches to AutoRotation, so the popup stays in
		// portrait.
		Screen.orientation = ScreenOrientation.Portrait;
		CustomUnitySingleton<Main>.Instance.CanClick = false;
		PopupLose.SetActive(true);
		//Fails
		if (CustomUnitySingleton<Main>.Instance.DailyGame) {
			DailyFail.SetActive (true);
		}
		else{
			DailyFail.SetActive(false);
		}
		if(CustomUnitySingleton<Main>.Instance.QuickPlay){
			CustomUnitySingleton<MyApptrAdds>.Instance.ShowInstertitial("MSU_Fullscreen_QuickPlay_Fail");
			return;
		}
		else if(!CustomUnitySingleton<Main>.Instance.DailyGame){
			CustomUnitySingleton<MyApptrAdds>.Instance.ShowInstertitial("MSU_Fullscreen_Adventure_Fail");
		}
		CustomUnitySingletonPersistent<PersistenceManager>.Instance.SaveProgress();
	}
	/// <summary>
	/// Awards 1, 2 or 3 coins for the Easy, Medium or Hard QuickPlayName. Any other name awards
	/// nothing and leaves CoinsCollected as it was. It saves the total, fills the coin label, and
	/// shows fireworks for 3 seconds before WinQuickDelay runs.
	/// </summary>
	public void OpenWinQuickPopup()
	{
		CloseAllPopups();
		Screen.orientation = ScreenOrientation.Portrait;
		CustomUnitySingleton<Main>.Instance.CanClick = false;
		switch(CustomUnitySingleton<Main>.Instance.QuickPlayName){
		case "Easy":
			CustomUnitySingleton<Main>.Instance.CoinsCollected=1;
			CustomUnitySingleton<Main>.Instance.TotalCoins++;
			CustomUnitySingleton<Main>.Instance.UpdateCoins();
			break;
		case "Medium":
			CustomUnitySingleton<Main>.Instance.CoinsCollected=2;
			CustomUnitySingleton<Main>.Instance.TotalCoins+=2;
			CustomUnitySingleton<Main>.Instance.UpdateCoins();
			break;
		case "Hard":
			CustomUnitySingleton<Main>.Instance.CoinsCollected=3;
			CustomUnitySingleton<Main>.Instance.TotalCoins+=3;
			CustomUnitySingleton<Main>.Instance.UpdateCoins();
			break;
		}
		// Copies the new total into persisted progress so that the save below includes it.
		CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.TotalCoins = CustomUnitySingleton<Main>.Instance.TotalCoins;
		CustomUnitySingletonPersistent<PersistenceManager>.Instance.SaveProgress();
		//Coins
		if (CustomUnitySingleton<Main>.Instance.DailyGame) {
			// Daily games show a fixed 3 rather than CoinsCollected, and then Main.WinDaily runs.
			LevelCoins.text = "<color=#763502FF> :</color>"+"<color=#fff5bcff>      "+3+"</color>";
			CustomUnitySingleton<Main>.Instance.WinDaily ();
		}
		else{
			LevelCoins.text = "<color=#763502FF> :</color>"+"<color=#fff5bcff>      "+CustomUnitySingleton<Main>.Instance.CoinsCollected+"</color>";
		}
		Fireworks.SetActive (true);
		// Invoke finds the method by its name string, so renaming WinQuickDelay without changing
		// this string would stop the popup from appearing.
		Invoke ("WinQuickDelay",3f);

	}
	/// <summary>
	/// Runs 3 seconds after a quick or daily win. It shows the interstitial that matches the mode,
	/// then the popup, and hides the fireworks.
	/// </summary>
	void WinQuickDelay(){
		if (CustomUnitySingleton<Main>.Instance.DailyGame) {
		//Win Daily Interstitial
		CustomUnitySingleton<MyApptrAdds>.Instance.ShowInstertitial("MSU_Fullscreen_DailyQuest_Win");
		}
		else{
		//Win Quick Intertitial
			CustomUnitySingleton<MyApptrAdds>.Instance.ShowInstertitial("MSU_Fullscreen_QuickPlay_Win");
		}
		PopupWinQuick.SetActive(true);
		Fireworks.SetActive (false);
	}
	/// <summary>
	/// Runs 3 seconds after an adventure win and opens the wheel. OpenWinPopup follows when Wheel
	/// raises CloseWheel.
	/// </summary>
	void WinDelay(){
		PopupWheel.SetActive(true);
		Fireworks.SetActive (false);
	}
	/// <summary>
	/// Logs the win with value 1. Tutorial levels below 4 skip the wheel and the fireworks and go
	/// straight to the win popup.
	/// </summary>
	public void OpenWheelPopup()
	{
		CloseAllPopups();

		bool win=true;
		string gm = CustomUnitySingleton<Main>.Instance.GameMode;
		Analytics.CustomEvent("LevelEnd_"+CustomUnitySingleton<Main>.Instance.CurrentLevel, new Dictionary<string, object>
		                      {
			{ "Win",win },
			{ "Game Mode",gm }
		});

		CustomUnitySingletonPersistent<MyAnalytics>.Instance.TrackCustomEvent("End Game",CustomUnitySingleton<Main>.Instance.CurrentLevel.ToString(),gm,1);
		
		Screen.orientation = ScreenOrientation.Portrait;
		//No wheel in tutorial levels 1-3
		if(CustomUnitySingleton<Main>.Instance.CurrentLevel<4 && CustomUnitySingleton<Main>.Instance.GetTutorial()){
			// CanClick is not cleared on this path because OpenWinPopup locks the board itself.
			OpenWinPopup();
		}
		else{
		CustomUnitySingleton<Main>.Instance.CanClick = false;
		Fireworks.SetActive (true);
		Invoke ("WinDelay",3f);
		}
	}

	/// <summary>
	/// Hides the tutorial overlay in tutorial levels below 5 and shows the win popup. It awards
	/// coins only for stars beyond the level's previous best, keeps the best star count, saves, and
	/// shows the all-done popup once.
	/// </summary>
	public void OpenWinPopup()
	{
		CloseAllPopups();
		Screen.orientation = ScreenOrientation.Portrait;
		CustomUnitySingleton<Main>.Instance.CanClick = false;
		if(CustomUnitySingleton<Main>.Instance.GetTutorial()){
			if(CustomUnitySingleton<Main>.Instance.CurrentLevel<5)
			{
				Tutorial.SetActive(false);
			}
		}
		

			PopupWin.SetActive (true);
			//Coins
			if (CheckStarNumbers (ScoringSystem.TotalScore) > StarsList [CustomUnitySingleton<Main>.Instance.CurrentLevel - 1]) {
				LevelCoins.text = "<color=#763502FF> :  " + CheckStarNumbers (ScoringSystem.TotalScore) + "</color>";
				CustomUnitySingleton<Main>.Instance.TotalCoins += CheckStarNumbers (ScoringSystem.TotalScore) - StarsList [CustomUnitySingleton<Main>.Instance.CurrentLevel - 1];
				CustomUnitySingleton<Main>.Instance.UpdateCoins ();
			} else {
				LevelCoins.text = "<color=#763502FF> :  " + 0 + "</color>";
			}
			// Only a higher star count is written, so a weaker replay never lowers the stored
			// best.
			if (CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.LevelsProgress [CustomUnitySingleton<Main>.Instance.CurrentLevel - 1] < CheckStarNumbers (ScoringSystem.TotalScore)) {
			CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.LevelsProgress [CustomUnitySingleton<Main>.Instance.CurrentLevel - 1] = CheckStarNumbers (ScoringSystem.TotalScore);
			}		
			CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.TotalCoins = CustomUnitySingleton<Main>.Instance.TotalCoins;
			CustomUnitySingletonPersistent<PersistenceManager>.Instance.SaveProgress();

			//Done all
			if (CheckAllLevelsDone () && !_DoneAllShown) {
				PopupDoneAll.SetActive (true);
				_DoneAllShown=true;
				// Saved so that the popup is not shown again after the game restarts.
				CustomUnitySingletonPersistent<PersistenceManager>.Instance.GameData.ShowDoneAll  =_DoneAllShown;
				CustomUnitySingletonPersistent<PersistenceManager>.Instance.SaveGameData();
			}
	
	}


	/// <summary>
	/// Opens the shop on page 0 in both the page manager and the toggle group, so the tabs match
	/// the content. OpenShopPowerups does the same with page 1.
	/// </summary>
	public void OpenShopCoins()
	{
		Shop.SetActive(true);
		Shop.GetComponentInChildren<ShopPageManager>().SetPage(0);
		Shop.GetComponentInChildren<ShopToggleGroup>().SetPage(0);
	}
	public void OpenShopPowerups()
	{
		Shop.SetActive(true);
		Shop.GetComponentInChildren<ShopPageManager>().SetPage(1);
		Shop.GetComponentInChildren<ShopToggleGroup>().SetPage(1);
	}
	/// <summary>
	/// Shows the head-start hint only when the head start is unused and the tutorial is off. It
	/// always hides the tutorial overlay and locks the board until the pre-game popup is handled.
	/// </summary>
	public void OpenPrePopup()
	{
		CloseAllPopups();
		Screen.orientation = ScreenOrientation.Portrait;
		if (!CustomUnitySingleton<Main>.Instance._UsedHeadStart && !CustomUnitySingleton<Main>.Instance.GetTutorial ()) {
			TutorialHeadStart.SetActive (true);
		} else {
			TutorialHeadStart.SetActive (false);
		}
		Tutorial.SetActive (false);
		PopupPre.SetActive (true);
		CustomUnitySingleton<Main>.Instance.CanClick = false;

	}

	/// <summary>
	/// Hides only the five result popups and leaves Shop, Tutorial, Fireworks and the others alone.
	/// It also frees the orientation, so callers that need portrait set it afterwards.
	/// </summary>
	public void CloseAllPopups()
	{
		PopupWinQuick.SetActive (false);
		PopupLose.SetActive(false);
		PopupPre.SetActive(false);
		PopupWin.SetActive(false);
		PopupWheel.SetActive (false);
		Screen.orientation = ScreenOrientation.AutoRotation;
	}

	//UpdateUI
	public void UpdateAmount()
	{
		switch(CustomUnitySingleton<Main>.Instance.GameMode)
		{
			case "chest":
				Icon.sprite = LevelIcons[2];
				TypeAmount.text = "<color=#fdab6bff>" + "0"+ "</color>" + "<color=#fff5bcff>" + "/" +"</color>" +"<color=#fdab6bff>"+ "1" + "</color>";
				break;
			case "artifact":
				Icon.sprite = LevelIcons[1];
				TypeAmount.text = "<color=#fdab6bff>" + CustomUnitySingleton<Main>.Instance.RevealedArtifacts+ "</color>" + "<color=#fff5bcff>" + "/" +"</color>" +"<color=#fdab6bff>"+  CustomUnitySingleton<Main>.Instance.ArtifactNumber+ "</color>";
				break;
			case "flags":
				Icon.sprite = LevelIcons[4];
				TypeAmount.text =  "<color=#fdab6bff>" + CustomUnitySingleton<Main>.Instance.RevealedFlags + "</color>" + "<color=#fff5bcff>" + "/" +"</color>" +"<color=#fdab6bff>"+  CustomUnitySingleton<Main>.Instance.FlagNumber+ "</color>";
				break;
			case "reveal":
				Icon.sprite = LevelIcons[3];
				TypeAmount.text = "<color=#fdab6bff>" +  CustomUnitySingleton<Main>.Instance.CurrentLives+ "</color>" + "<color=#fff5bcff>" + "/" +"</color>" +"<color=#fdab6bff>"+  CustomUnitySingleton<Main>.Instance.LivesNumber+ "</color>";
				break;
			default:
				Icon.sprite = LevelIcons[0];
				TypeAmount.text = "<color=#fdab6bff>" + CustomUnitySingleton<Main>.Instance.RemainingMines+ "</color>" + "<color=#fff5bcff>" + "/" +"</color>" +"<color=#fdab6bff>"+  CustomUnitySingleton<Main>.Instance.BombsNumber+ "</color>";
				break;
		}
		// A nonzero pinchDistanceDelta replaces the label with the raw delta value.
		if(Mathf.Abs(DetectTouchMovement.pinchDistanceDelta)>0f)
		{
			TypeAmount.text = DetectTouchMovement.pinchDistanceDelta.ToString();
		}

	}
	public void Restart()
	{
		CustomUnitySingleton<Main>.Instance.ResetGameMode();
		CustomUnitySingleton<Main>.Instance.RestartGame();

	}


	/// <summary>
	/// Static, so it is callable without an instance, but it relies on ScoreText having been
	/// assigned by InitUI.
	/// </summary>
	public static void UpdateScore()
	{
		ScoreText.text ="<color=#fff5bcff>" + ScoringSystem.TotalScore + "</color>";
	
	}
	/// <summary>
	/// True only when every entry is nonzero, that is, every level has at least one star. An empty
	/// list returns true.
	/// </summary>
	bool CheckAllLevelsDone()
	{
		foreach(int i in StarsList)
		{
			if(i==0)
			{
				return false;
			}
		}
		return true;
	}

	public delegate void WorldUnlocked(int worldNr);
	public static event WorldUnlocked UnlockWorld;
	/// <summary>
	/// Shows the star sum over a fixed 35 and stores the sum in Main. For each of worlds 1 to 3
	/// that is still locked, it raises UnlockWorld once the sum reaches 35, 70 or 110. For example,
	/// 72 stars with worlds 1 and 2 locked raises 1 and then 2.
	/// </summary>
	public void UpdateTotalStars()
	{
		TotalStars.text = "<color=#FEF0AFFF>" + CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.LevelsProgress.Sum() +"</color>"+ "<color=#DE5D01FF>" + "/" + "</color>"+"<color=#FEF0AFFF>"  +35+ "</color>";
		CustomUnitySingleton<Main>.Instance.TotalStars = CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.LevelsProgress.Sum();
		if(!CustomUnitySingleton<Main>.Instance.UnlockedWorld[1] && CustomUnitySingleton<Main>.Instance.TotalStars>=35)
		{
			UnlockWorld.Invoke (1);
		}
		if(!CustomUnitySingleton<Main>.Instance.UnlockedWorld[2] && CustomUnitySingleton<Main>.Instance.TotalStars>=70)
		{
			UnlockWorld.Invoke (2);
		}
		if(!CustomUnitySingleton<Main>.Instance.UnlockedWorld[3] && CustomUnitySingleton<Main>.Instance.TotalStars>=110)
		{
			UnlockWorld.Invoke (3);
		}
	}

	//Update sliders

	public void ChangeEmpty()
	{

		// The cast truncates, so 7.9 becomes 7 while the label shows the float text. With
		// whole-number sliders the two agree. The other Change methods follow the same pattern.
		CustomUnitySingleton<Main>.Instance.EmptyNumber = (int)EmptyCountSlider.value;
		EmptyCount.text = EmptyCountSlider.value.ToString ();
	}
	public void ChangeLenght(){

		CustomUnitySingleton<Main>.Instance.BoardLenght = (int)LenghtSlider.value;
		LenghText.text = LenghtSlider.value.ToString ();
	}
	public void ChangeHeight(){

		CustomUnitySingleton<Main>.Instance.BoardHeight = (int)HeightSlider.value;
		HeightText.text = HeightSlider.value.ToString ();
	}
	public void ChangeBombsCount(){

		CustomUnitySingleton<Main>.Instance.BombsNumber = (int)BombsCountSlider.value;
		BombsCount.text = BombsCountSlider.value.ToString ();
	}

	//Powerups
	public void ActivateRadar(){
		// These powerup buttons only raise a flag on Main and check no count, unlike
		// ActivateShield.
		CustomUnitySingleton<Main>.Instance.Radar = true;
	}
	public void ActivateVertical(){
		CustomUnitySingleton<Main>.Instance.Vertical = true;
	}
	public void ActivateHorizontal(){
		CustomUnitySingleton<Main>.Instance.Horizontal = true;
	}
	public void ActivateSquare(){
		CustomUnitySingleton<Main>.Instance.Square = true;
	}
	/// <summary>
	/// In tutorial levels below 5, nothing happens until CanSelectPowerupTutorial[0] is set. When
	/// it is set, the tutorial moves on through LevelTwoPhase3. The shield activates only if
	/// ShieldCount is above 0.
	/// </summary>
	public void ActivateShield(){
		if(CustomUnitySingleton<Main>.Instance.GetTutorial ()){
			if(CustomUnitySingleton<Main>.Instance.CurrentLevel<5)
			{
				if(CustomUnitySingleton<Main>.Instance.CanSelectPowerupTutorial [0] == false)
				{
					return;
				}
				else{
					// Runs before the ShieldCount check, so the tutorial step advances even when
					// no shields are left.
					CustomUnitySingleton<Main>.Instance.LevelTwoPhase3 ();
				}
			}
		}
		if (CustomUnitySingleton<Main>.Instance.ShieldCount <= 0) {
			return;
		}
		CustomUnitySingleton<Main>.Instance.ActivateShield();
		CustomUnitySingleton<Main>.Instance.Shield = true;
	}
	//Stars
	int CheckStarNumbers(int score){
		// Maps a score to stars using ascending ScoreThreshold entries, up to the level's
		// StarsNumber. For example, with StarsNumber 3 and thresholds 100, 200 and 300, a score of
		// 250 gives 2. A score below ScoreThreshold[0], or a StarsNumber outside 1 to 3, gives 0.
		if (CustomUnitySingleton<Main>.Instance.StarsNumber == 3) {
			if(score >= CustomUnitySingleton<Main>.Instance.ScoreThreshold[2])
			{
				return 3;
			}
			else if(score >= CustomUnitySingleton<Main>.Instance.ScoreThreshold[1])
			{
				return 2;
			}
			else if(score >= CustomUnitySingleton<Main>.Instance.ScoreThreshold[0])
			{
				return 1;
			}
		}
		else if (CustomUnitySingleton<Main>.Instance.StarsNumber == 2) {
			if(score >= CustomUnitySingleton<Main>.Instance.ScoreThreshold[1])
			{
				return 2;
			}
			else if(score >= CustomUnitySingleton<Main>.Instance.ScoreThreshold[0])
			{
				return 1;
			}	
		}
		else if (CustomUnitySingleton<Main>.Instance.StarsNumber == 1) {
			if(score >= CustomUnitySingleton<Main>.Instance.ScoreThreshold[0])
			{
				return 1;
			}
		}
		return 0;

	}


	static void DeactivatePowerups()
	{
		CustomUnitySingleton<Main>.Instance.DisablePowerups ();
	}
}
