/*
 * Drives one tile of a mine-sweeping board. It turns TouchScript single taps, double taps and long
 * presses into reveal, chord and flag actions, and it swaps the tile's sprite to show the tile's
 * state. Each tile keeps its own state in the bool fields, while board-wide rules and counters are
 * read from and written to the Main singleton and the static Grid. A single tap passes through
 * ordered checks (tutorial, chest, rock, collect phase, flag, armed powerup, then plain reveal),
 * so the first matching check decides what happens. Revealing a numbered tile moves it from
 * single-tap to double-tap input, and powerups sweep neighbouring tiles through staggered
 * coroutines before handing the area to Grid.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;

using System.Collections.Generic;
using ClassicGrid;
using UnityEngine.Events;
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using UnityEngine.EventSystems;


public class Element:MonoBehaviour
{
    /// <summary>
    /// OnDisable clears most of these flags and OnEnable clears Disabled, so a re-enabled tile
    /// starts covered, unflagged and in play.
    /// </summary>
    internal bool Mine;
    internal bool Flag;
	internal bool Collected;
	public bool Rock;
	internal bool Chest;
	internal bool Artifact;
    internal bool Empty;
	internal bool Disabled;
    public Sprite[] EmptyTextures;
    public Sprite[] PressedTextures;
    public Sprite MineTexture;
    public Sprite DefaultTexture;
    public Sprite[] RockTexture;
    public Sprite ChestTexture;
    public Sprite ArtifactTexture;
	public GameObject Coin;
    public bool HasCoin;
	public Sprite[] BasicTiles;
	public delegate void UiEvent();
	/// <summary>
	/// Static, so one subscription serves every tile; it is raised without a null check, so a
	/// listener must be attached before any tile changes a counter.
	/// </summary>
	public static event UiEvent UpdateUI;
	/// <summary>
	/// SingleTap reads this to count a move and play the click only on a first reveal, and the
	/// detonators read it to show the defuse effect only once per tile.
	/// </summary>
	internal bool Clicked;
    /// <summary>
    /// Index into BasicTiles chosen on enable; PressTile uses the same index for PressedTextures,
    /// so that array must be at least as long as BasicTiles.
    /// </summary>
    private int _defaultTextureNr;
	public GameObject FlagGameObject;
    /// <summary>
    /// Board coordinates of the tile: x runs along the row (bounded by BoardLenght) and y along the
    /// column (bounded by BoardHeight); both are cast to int for every Grid call.
    /// </summary>
    public Vector2 Index;
    /// <summary>
    /// Filled in by EnableTapEvents according to each gesture's tap count; the tile switches input
    /// between these two gestures as it is revealed.
    /// </summary>
    internal TapGesture OneClick;
    internal TapGesture TwoClicks;
    internal LongPressGesture HoldClick;
    public GameObject ExplosionDeath;
	public GameObject ExplosionDefuse;

    //tile loading
	void OnEnable()
    {
		// The int overload of Random.Range excludes the upper bound, so with 4 basic tiles the
		// result is 0 to 3, always a valid index.
		_defaultTextureNr	=	UnityEngine.Random.Range (0,BasicTiles.Length);
		DefaultTexture		=	BasicTiles[_defaultTextureNr];
        gameObject.GetComponent<SpriteRenderer>().sprite	=	DefaultTexture;
		// The Animator stays off until a flag is placed; AddFlag and FlagGO turn it on before they
		// play a flag clip.
		gameObject.GetComponent<Animator>().enabled			=  	false;
	          
        // Subscribes the gestures and returns the tile to single-tap input for the new board.
        EnableTapEvents();
        Disabled    =   false;
        ExplosionDeath.SetActive(false);
    }
	


    //reset element on disable
	void OnDisable()
	{
		// Unhooks the handlers first, so they are not left attached while the tile is inactive.
		DisableTapEvent();
	    Mine            =   false;
        Flag            =   false;
        Collected       =   false;
	    Rock            =   false;
        Artifact        =   false;
        Chest           =   false;
        Empty           =   false;
        Clicked         =   false;
        FlagGameObject.SetActive(false);
		// Local position goes back to the parent's origin; whatever places the tile must set the
		// position again after enabling it.
		transform.localPosition						= new Vector3(0,0,0);
        ExplosionDeath.SetActive(false);
    }
	

    
    
    //event listener handlers for touch input
    public void DisableTapEvent()
    {
        // Unhooks every TapGesture on the object, enabled or not, plus the long press, so the tile
        // ignores all input until EnableTapEvents re-subscribes it.
        foreach (TapGesture t in GetComponents<TapGesture>() )
        {
            t.Tapped   -=  tappedHandler;
        }
        HoldClick.StateChanged  -= longPressStateChangedHandler;
    }
    public void EnableTapEvents()
    {
        foreach (TapGesture t in GetComponents<TapGesture>())
        {
            // Gestures are told apart only by tap count: the one needing one tap becomes OneClick
            // and any other becomes TwoClicks, so the object is expected to carry one gesture of
            // each kind.
            if(t.NumberOfTapsRequired==1)
            {
            OneClick    =   t;
            OneClick.enabled    =   true;
            // Removing before adding stops the handler from being attached twice when this method
            // runs again, for example from OnEnable and then at the end of a radar flash.
            OneClick.Tapped     -=  tappedHandler;
            OneClick.Tapped     +=  tappedHandler;
            }
            else
            {
            TwoClicks    =   t;
            TwoClicks.enabled   =   false;
            }
        }
        // The long press that places flags uses the same remove-then-add pattern.
        HoldClick = GetComponent<LongPressGesture>();
        HoldClick.StateChanged  -= longPressStateChangedHandler;
        HoldClick.StateChanged  += longPressStateChangedHandler;
        // Clears the single tap's dependency on the double tap, so single taps fire without
        // waiting for a possible second tap.
        EnableSingleTap();

    }   
    private void tappedHandler(object sender, EventArgs eventArgs)
    {
        // Input is dropped while Main blocks clicks, or when the touch lands on a UI element known
        // to the EventSystem.
        if(!Main.Instance.CanClick)
            return;

        if(EventSystem.current.IsPointerOverGameObject())
            return;

		TapGesture gesture = sender as TapGesture;

        // Both tap gestures share this handler, and the sender's tap count picks the action; any
        // other count does nothing.
        switch (gesture.NumberOfTapsRequired) {
		case 1:
                SingleTap();
			break;
		case 2:
                DoubleTap();
			break;
		}
    }

		
    //element manipulation and gameplay

	public void DisableElement()
	{
		// Takes the tile out of play: it gets no gestures and no sprite, so IsCovered reports
		// false and the powerup sweeps skip it through the Disabled check.
		Disabled    =   true;
		DisableTapEvent();
        GetComponent<SpriteRenderer>().sprite   =   null;
    }


	        
    public void EnableSingleTap()
    {
        // Undoes the double-tap wiring for the second gesture; OneClick itself is switched back on
        // by EnableTapEvents.
        TwoClicks.enabled       =   false;
        OneClick.RequireGestureToFail   =   null;
    }
    /// <summary>
    /// Re-attaches the long-press flag handler that EnableDoubleTap removes; removing it first
    /// prevents a second subscription.
    /// </summary>
    public void EnableHoldClick()
    {
        HoldClick.StateChanged  -= longPressStateChangedHandler;
        HoldClick.StateChanged  += longPressStateChangedHandler;

    }
    public void EnableDoubleTap()
    {
        // The guard stops repeated reveals from re-wiring a tile that is already in double-tap
        // mode.
        if (TwoClicks.enabled == true)
            return;

        // Once a tile shows its number, single taps are switched off and the double tap takes over
        // for chording; the long-press handler is dropped, so an opened tile cannot be flagged by
        // holding it.
        OneClick.RequireGestureToFail   =   TwoClicks;
        OneClick.enabled                =   false;

        TwoClicks.enabled               =   true;
        TwoClicks.Tapped                -=  tappedHandler;
        TwoClicks.Tapped                +=  tappedHandler;

        HoldClick.StateChanged  -= longPressStateChangedHandler;

    }

    //process single tap
    private void SingleTap()
    {
        // A new tap cancels any ReleaseTile still pending from PressTile, so that delayed restore
        // cannot overwrite the sprite this tap is about to set.
        CancelInvoke("ReleaseTile");
        if(EventSystem.current.IsPointerOverGameObject())
        	return;
             
        //tutorial steps on empty tiles
    	if ((Main.Instance.GetTutorial()==true)&&(Empty==true)&&(Main.Instance.CurrentLevel<5))
        {
        	// In tutorial levels below 5, tapping an empty tile advances the level 1 or level 2
        	// script; execution then continues into the normal checks below.
        	AudioAssistant.Main.Shot("ClickTileClear",false);
    		if(Main.Instance.CurrentLevel==1)
				Main.Instance.LevelOnePhase2();
            if(Main.Instance.CurrentLevel==2)
                Main.Instance.LevelTwoPhase2();
            transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,0);
        }

        //chest uncovers all mines
        if((Chest==true)&&(Main.Instance.Radar==false)&&(Main.Instance.Square==false)&&(Main.Instance.Horizontal==false)&&(Main.Instance.Vertical==false))
        {
            Grid.UncoverMines();
            Grid.CollectPhase();
            AudioAssistant.Main.Shot("ClickTileChestReveal",false);
            Main.Instance.DisablePowerups();
            Main.Instance.PowerupActive = false;
        }

        //not affected by single tap
        if (Rock==true)
                return;

        //collect coins after all mines are marked
        if(Main.Instance.CollectPhase == true)
        {
            if(Collected==true)
                return;
            AudioAssistant.Main.Shot("ClickTileStardust",false);
            Collected   =   true;
            Coin.GetComponent<Coin>().CoinCollect();
            Main.Instance.IncrementCoins();
            ScoringSystem.TotalScore    +=  1000;
            UIManager.UpdateScore();
            if(Main.Instance.CoinsCollected==Main.Instance.BombsNumber)
            	Main.Instance.EndCollectPhaseFaster();
            return;
        }

        //flagged tiles are not revealed
        if(Flag==true)
            return;

        //powerup reveal
        if (Main.Instance.Radar == true) 
        {
             if((Main.Instance.GetTutorial()==true)&&(Main.Instance.CurrentLevel<5))
            {
                if((Index.x!=2)||(Index.y!=2))
                    return;
                else
                    Main.Instance.LevelTwoPhase5();
            }
            Main.Instance.DisableRadar();
            AudioAssistant.Main.Shot("ClickTileRadar",false);
            Grid.Show9((int)Index.x,(int)Index.y);
            Main.Instance.PowerupActive = false;
            
        }

        
        //powerup 9 tile cut
        else if(Main.Instance.Square==true)
        {
            // Square, Horizontal and Vertical behave alike: the tutorial pins each one to a single
            // tile ((5,5), (3,8) and (0,5)), and a coroutine then plays the sweep.
            if((Main.Instance.GetTutorial()==true)&&(Main.Instance.CurrentLevel<5))
            {
                if((Index.x!=5)||(Index.y!=5))
                    return;
                else
                    Main.Instance.LevelThreePhase7();
            }
            StartCoroutine(PowerupSquare());
        }

        
         
		//powerup horizontal line cut
		else if(Main.Instance.Horizontal == true)
        {   
            if((Main.Instance.GetTutorial()==true)&&(Main.Instance.CurrentLevel<5))
            {
                if((Index.x!=3)||(Index.y!=8))
                    return;
                else
                    Main.Instance.LevelThreePhase5();
            }
            StartCoroutine(PowerupHorizontal());
        }


		//powerup vertical line cut
        else if(Main.Instance.Vertical == true)
        {
            if((Main.Instance.GetTutorial()==true)&&(Main.Instance.CurrentLevel<5))
            {
                if((Index.x!=0)||(Index.y!=5))
                    return;
                else
                    Main.Instance.LevelThreePhase3();
            }
            StartCoroutine(PowerupVertical());

        }
        else
        {
            // CollectPhase is already false at this point, so in flags mode a plain tap never
            // reveals a tile; that mode is played by placing flags.
            if((Main.Instance.GameModeFlags==true)&&(Main.Instance.CollectPhase==false))
                return;

            // The first reveal of a board never loses: if it lands on a mine, Grid moves that mine
            // elsewhere and this tile is cleared before the mine check below.
            if(Main.Instance.FirstClick==true)
            {
            Main.Instance.FirstClick=false;
                if(Mine==true)
                {
                    Grid.ReasignMine();
                    Mine=false;
                }
            }
            
            if(Mine == true)
            {
                // In reveal mode a mine costs a life while more than one life remains: with 3
                // lives, a hit leaves 2, shows the mine and locks this tile. With one life left,
                // the shield or the game over applies instead.
                if((Main.Instance.GameModeReveal == true) && (Main.Instance.CurrentLives>1))
                {
                    Main.Instance.CurrentLives--;
        			UpdateUI();
                    LoadTexture(0);
                    DisableTapEvent();
                	return;
                }
                // A shield absorbs the hit by using itself up and force-flagging the mine.
                if(Main.Instance.Shield==true)
                {
                    Main.Instance.DisableShield();
                    FlagGO();
        		return;
                   
                 }
                else
                {
                    Grid.EndGame();      
                    GGDie(); 
        		}
                return;
            }

            // Only the first reveal of this tile counts as a move and plays the click; later taps
            // still redraw the tile below.
            if(Clicked==false)
            {
                EnableDoubleTap();
                Main.Instance.MovesNumber++;
                AudioAssistant.Main.Shot("ClickTileClear",false);
            }
            LoadTexture(Grid.AdjacentMines((int)Index.x, (int)Index.y));
            
            // CurrentPoints is zeroed so the score gains only what this FloodFill adds up, and the
            // new bool array gives FloodFill its own visited map sized to the board.
            Grid.CurrentPoints = 0;
            Grid.FloodFill((int)Index.x, (int)Index.y, new bool[Grid.Width, Grid.Height]);
            ScoringSystem.TotalScore+=Grid.CurrentPoints;
            UIManager.UpdateScore();
            
            // In artifact mode a finished board does not start the collect phase here;
            // RevealArtifact starts it instead once every artifact is found.
            if ((Grid.IsFinished()==true)&&(Main.Instance.GameModeArtifact==false))
                Grid.CollectPhase();


            
        }
            
    }

    /// <summary>
    /// Walks the whole board, with the outer loop over x, and blows up each mine with a 0.05 s gap,
    /// so the last explosion comes about 0.05 s times the mine count after the start. GGDie
    /// schedules Die from that same figure plus one second.
    /// </summary>
    IEnumerator DetonateMines()
    {
  		Element[,] Elements		=	Grid.Elements;
		int xDim	=	Elements.GetLength(0);
		int yDim 	=	Elements.GetLength(1);    
	    
			for (int i = 0; i < xDim; i++)
			{
				for (int j = 0; j < yDim; j++)
				{
                    Element elem = Elements[i,j];
                    if(elem.Mine==true)
                    {
                        elem.LoadTexture(0);
                        elem.ExplosionDeath.SetActive(true);
                        AudioAssistant.Main.Shot("ExplosionBad", false);
                        yield return new WaitForSeconds(0.05f);
                    }
                }
			}
        

    }

	void Die()
	{
		Grid.Die();

	}
    /// <summary>
    /// Chording runs only outside flags mode and the collect phase, and only on an opened,
    /// unflagged tile. When the flags around the tile match its mine count, Grid.Clear9 opens the
    /// neighbours; otherwise Grid.PressArround is called. For example, a 2 with two flagged
    /// neighbours clears the rest.
    /// </summary>
    private void DoubleTap()
    {
       if (Main.Instance.GameModeFlags==true)
            return;
        
        if(Main.Instance.CollectPhase==true)
            return;

        if(Flag==true)
            return;
        
        // An unopened tile still shows DefaultTexture, so it is not chorded.
        if(GetComponent<SpriteRenderer>().sprite==DefaultTexture)
            return;
        
        if(Grid.AdjacentMines((int)Index.x, (int)Index.y) == Grid.AdjacentFlags((int)Index.x, (int)Index.y))
        {

            Grid.Clear9((int)Index.x, (int)Index.y);
        }
        else
            Grid.PressArround(Index);
        UIManager.UpdateScore();
        
    }


    //texturing methods

    public void Unreveal()
    {
        StartCoroutine(RadarPowerup());
    }

	public void ResetTexture()
	{
        GetComponent<SpriteRenderer>().sprite=DefaultTexture;
	}

    /// <summary>
    /// Flashes the tile's number six times, each visible spell about half as long as the last (1.5,
    /// 0.75, 0.33, 0.16, 0.08, 0.04 s), and ends covered. InRadarAnim keeps LoadTexture from
    /// counting an artifact during the flash, and EnableTapEvents at the end restores single-tap
    /// input.
    /// </summary>
    IEnumerator RadarPowerup()
    {
        Main.Instance.InRadarAnim = true;
        LoadTexture(Grid.AdjacentMines ((int)Index.x, (int)Index.y));
        yield return new WaitForSeconds (1.5f);
        ResetTexture();
        yield return new WaitForSeconds (0.1f);
        LoadTexture(Grid.AdjacentMines ((int)Index.x, (int)Index.y));
        yield return new WaitForSeconds (0.75f);
        ResetTexture();
        yield return new WaitForSeconds (0.1f);
        LoadTexture(Grid.AdjacentMines ((int)Index.x, (int)Index.y));
        yield return new WaitForSeconds (0.33f);
        ResetTexture();
        yield return new WaitForSeconds (0.1f);
        LoadTexture(Grid.AdjacentMines ((int)Index.x, (int)Index.y));
        yield return new WaitForSeconds (0.16f);
        ResetTexture();
        yield return new WaitForSeconds (0.05f);
        LoadTexture(Grid.AdjacentMines ((int)Index.x, (int)Index.y));
        yield return new WaitForSeconds (0.08f);
        ResetTexture();
        yield return new WaitForSeconds (0.02f);
        LoadTexture(Grid.AdjacentMines ((int)Index.x, (int)Index.y));
        yield return new WaitForSeconds (0.04f);
        ResetTexture();

        Main.Instance.InRadarAnim = false;
        EnableTapEvents();

    }

	/// <summary>
	/// Counts this artifact; when the count reaches ArtifactNumber, the collect phase starts and
	/// the counter goes back to 0 for the next board.
	/// </summary>
	public void RevealArtifact()
	{
        Main.Instance.RevealedArtifacts++;
        Clicked     =   true;
        if(Main.Instance.RevealedArtifacts==Main.Instance.ArtifactNumber)
        {
            AudioAssistant.Main.Shot("AllArtifactsRevealed",false);
        	Grid.CollectPhase();
            Main.Instance.RevealedArtifacts = 0;
        }
	}

    /// <summary>
    /// Picks the sprite by priority: chest, then artifact, then a flag (which keeps its current
    /// sprite), then mine, and otherwise the number sprite at adjacentCount. EmptyTextures
    /// therefore needs an entry for every count Grid.AdjacentMines can return.
    /// </summary>
    public void LoadTexture(int adjacentCount)
    {

        if (Chest == true)
        {
            GetComponent<SpriteRenderer>().sprite = ChestTexture;
            return;
        }

        if (Artifact == true)
		{	
		    // An artifact is counted once, on its first change to ArtifactTexture, and not while
		    // radar is armed or flashing.
		    if((GetComponent<SpriteRenderer>().sprite!=ArtifactTexture)&&(Main.Instance.Radar==false)&&(Main.Instance.InRadarAnim==false))
		    {
		        RevealArtifact();
		        UpdateUI();
		    }
            GetComponent<SpriteRenderer>().sprite = ArtifactTexture;
            return;
        }

        if (Flag == true)
            return;
        
        if (Mine == true)
        {
            GetComponent<SpriteRenderer>().sprite = MineTexture;
            return;
        }
        GetComponent<SpriteRenderer>().sprite = EmptyTextures[adjacentCount];
    }
    
    /// <summary>
    /// Covered state is read from the sprite alone, so anything that swaps the sprite, such as
    /// PressTile's 0.2 s pressed look or DisableElement's null, changes this answer.
    /// </summary>
    public bool IsCovered()
    {                                              
        return (GetComponent<SpriteRenderer>().sprite == DefaultTexture) ;
    }


    //hold to flag
    private void longPressStateChangedHandler(object sender, GestureStateChangeEventArgs e)
    {
        if(!Main.Instance.CanClick)
            return;
        // Only the Recognized state places a flag; other long-press state changes are ignored.
        if (e.State == Gesture.GestureState.Recognized)
        {
            AddFlag();
        }
    }

    public void AddFlag()
    {
        if (!Main.Instance.CanClick)
            return;
        
        // Scheduled before the mode checks, so the level 1 tutorial step follows any flag attempt,
        // even one refused below.
        Invoke("DelayTutorial",0.5f);
        
        // Reveal mode has no flags.
        if (Main.Instance.GameModeReveal == true)
            return;

        // In flags mode, a shield spent on a tile that is not a mine is used up and nothing else
        // happens.
        if ((Main.Instance.Shield==true)&&(Main.Instance.GameModeFlags==true)&&(Mine==false))
        {
            Main.Instance.DisableShield();
            return;
        }

        // Unflagging restores the covered sprite, puts the mine back on the remaining count and
        // takes one off RevealedFlags.
        if (Flag == true)
		{
            AudioAssistant.Main.Shot("ClickTileFlag",1);
			ResetTexture();
		    Flag	=	false;
            gameObject.GetComponent<Animator>().enabled=true;
        	Main.Instance.RemainingMines++;
        	Main.Instance.RevealedFlags--;
           	UpdateUI();
        	gameObject.GetComponent<Animator>().Play("DisabledFlag");
		}
		else
		{
		    // Only a covered tile, or one showing a mine, can be flagged; opened number tiles are
		    // refused.
		    if((GetComponent<SpriteRenderer>().sprite!=DefaultTexture)&&(GetComponent<SpriteRenderer>().sprite!=MineTexture))
		        return;

            Flag = true;
            AudioAssistant.Main.Shot("ClickTileFlag",0);
            gameObject.GetComponent<Animator>().enabled=true;
                        gameObject.GetComponent<Animator>().Play("Flag");
            Main.Instance.RemainingMines--;
            UpdateUI();
            
            if (Grid.IsFinished() == true)
                Grid.CollectPhase();

		    // Flag was just set to true, so the inner test passes only when the tile is a mine. A
		    // correct flag counts toward FlagNumber, clears around the tile through
		    // Grid.ClearArroundFlag and starts the collect phase when the last flag is found, such
		    // as the 5th of 5; a wrong flag ends the game.
		    if (Main.Instance.GameModeFlags == true) 
		    {
                if (Flag == false || Mine == true) 
                {
                        Main.Instance.RevealedFlags++;
                        UpdateUI();
                        Grid.ClearArroundFlag ((int)Index.x, (int)Index.y);
                        if (Main.Instance.RevealedFlags == Main.Instance.FlagNumber) 
                        {
                            Grid.CollectPhase ();
                            Main.Instance.RevealedFlags = 0;
                        }
                } 
                else 
                {
                    Grid.EndGame();
		    	    GGDie();
                }
		    }	    
            
        }
    }

    /// <summary>
    /// Starts the board-wide detonation, shows this tile's explosion, and calls Die once the
    /// detonation has had time to finish: 10 mines give 10*0.05+1 = 1.5 s.
    /// </summary>
    public void GGDie()
    {
        //detonate all mines and end game
        StartCoroutine(DetonateMines());
        ExplosionDeath.SetActive(true);
        Invoke("Die",Main.Instance.BombsNumber*0.05f+1f);        
    }

    /// <summary>
    /// Runs 0.5 s after a flag attempt; LevelOnePhase3Shown keeps the step from showing twice.
    /// </summary>
    private void DelayTutorial()
    {
        if((Main.Instance.GetTutorial()==true)&&(Main.Instance.CurrentLevel==1)&&(Main.Instance.LevelOnePhase3Shown==false))
        {
            Main.Instance.LevelOnePhase3Shown=true;
            Main.Instance.LevelOnePhase3();
        }
    } 

	//forced flag methods
	public void RemoveFlag()
	{
		// Unlike the unflag branch of AddFlag, this leaves RemainingMines and RevealedFlags
		// unchanged and plays no sound.
		ResetTexture();
	    Flag	=	false;
            gameObject.GetComponent<Animator>().Play("DisabledFlag",0,-1);
   	}

	/// <summary>
	/// Forced flag used by the shield and the powerup sweeps; the early return stops RemainingMines
	/// from dropping twice for the same mine.
	/// </summary>
	public void FlagGO()
	{
        if (Flag == true)
            return;
        AudioAssistant.Main.Shot("ClickTileFlag",0);
        AudioAssistant.Main.Shot("Shield",1);

        Main.Instance.RemainingMines--;
        UpdateUI();
		gameObject.GetComponent<Animator>().enabled=true;
		Flag	=	true;
        gameObject.GetComponent<Animator>().Play("IdleFlag",0,-1);
		
	}
	 

    //texture handling
	public void TurnRock()
	{
        // Worlds are numbered from 1, so world 1 uses RockTexture[0].
        GetComponent<SpriteRenderer>().sprite = RockTexture[Main.Instance.WorldNumber-1];
    }
    
    /// <summary>
    /// Shows the pressed look for 0.2 s before ReleaseTile restores DefaultTexture; cancelling
    /// first restarts the timer on repeated presses.
    /// </summary>
    public void PressTile()
    {
        CancelInvoke("ReleaseTile");
        GetComponent<SpriteRenderer>().sprite   =    PressedTextures[_defaultTextureNr];
        Invoke("ReleaseTile",0.2f);
    }
    
    public void ReleaseTile()
    {
        GetComponent<SpriteRenderer>().sprite=DefaultTexture;
    }

    /// <summary>
    /// Lists the 3x3 block around the tile, starting at the centre and circling it. Entries that
    /// fall off the board stay in the list, and SquareDetonate drops them.
    /// </summary>
    List<Vector2> SpiralMatrix()
    {
        List<Vector2> Order     =   new List<Vector2>();
        Order.Add(new Vector2(Index.x,Index.y));
        Order.Add(new Vector2(Index.x,Index.y+1));
        Order.Add(new Vector2(Index.x-1,Index.y+1));
        Order.Add(new Vector2(Index.x-1,Index.y));
        Order.Add(new Vector2(Index.x-1,Index.y-1));
        Order.Add(new Vector2(Index.x,Index.y-1));
        Order.Add(new Vector2(Index.x+1,Index.y-1));
        Order.Add(new Vector2(Index.x+1,Index.y));
        Order.Add(new Vector2(Index.x+1,Index.y+1));
        
		return Order;
	}
    
    /// <summary>
    /// Powerup mode is cleared first so later taps act normally. Each cell starts its own
    /// detonation 0.05 s apart, and after the ninth cell Grid.Sqare9 does the board work, with
    /// Grid.CurrentPoints added to the score.
    /// </summary>
    IEnumerator PowerupSquare()
    {
        Main.Instance.PowerupActive = false;
        Main.Instance.DisableSquare();
        foreach(Vector2 elem in SpiralMatrix())
        {
            StartCoroutine(SquareDetonate((int)elem.x,(int)elem.y));
            yield return new WaitForSeconds(0.05f);
        }
        Grid.Sqare9((int)Index.x,(int)Index.y);
        ScoringSystem.TotalScore += Grid.CurrentPoints ; 
    }

    /// <summary>
    /// Skips cells that are off the board, disabled, rock or chest, and stops if the collect phase
    /// began in the meantime. Each opened cell scores 100 plus 100 per adjacent mine, so a 3 gives
    /// 400.
    /// </summary>
    IEnumerator SquareDetonate(int i,int j)
    {
        if(Main.Instance.CollectPhase==true)
            yield break;
        if(i<0)
            yield break;
        if(j<0)
            yield break;
        if(i>=Main.Instance.BoardLenght)
            yield break;
        if(j>=Main.Instance.BoardHeight)
            yield break;

        if(Grid.Elements[i,j].Disabled==true)
            yield break;
        if(Grid.Elements[i,j].Rock==true)
            yield break;
        if(Grid.Elements[i,j].Chest==true)
            yield break;

        Grid.Elements[i,j].LoadTexture(Grid.AdjacentMines(i,j));
        ScoringSystem.TotalScore += Grid.AdjacentMines(i,j)*100+100;
        if(Grid.Elements[i,j].Clicked==false)
        Grid.Elements[i,j].ExplosionDefuse.SetActive(true);
        Grid.Elements[i,j].Clicked=true;
        if(Grid.AdjacentMines(i,j)!=0)
            Grid.Elements[i,j].EnableDoubleTap();
        AudioAssistant.Main.Shot("ExplosionGood",false);

        // A mine caught in the sweep is defused rather than set off: it is force-flagged and shown
        // covered again. In flags mode it counts toward FlagNumber only if it was not already
        // flagged, so an earlier correct flag is not counted twice.
        if(Grid.Elements[i,j].Mine==true)
        {
            bool flagged = Grid.Elements[i,j].Flag;
            Grid.Elements[i,j].FlagGO();
            Grid.Elements[i,j].ResetTexture();
            if ((Main.Instance.GameModeFlags == true)&&(flagged == false)) 
            {
                    Main.Instance.RevealedFlags++;
                    if (Main.Instance.RevealedFlags == Main.Instance.FlagNumber) 
                    {
                        Grid.CollectPhase ();
                        Main.Instance.RevealedFlags = 0;
                    }
            }
        }
    }

    /// <summary>
    /// Sweeps outward from the tile in five waves 0.075 s apart, each wave hitting x+k and its
    /// mirror x-k. For x = 3 the waves are {3}, {4,2}, {5,1}, {6,0} and {7}, with -1 falling off
    /// the board; after that Grid.HorizontalLine runs.
    /// </summary>
    IEnumerator PowerupHorizontal()
    {
        Main.Instance.PowerupActive = false;
        Main.Instance.DisableHorizontal();

		for (int i = (int)Index.x; i <= (int)Index.x+4; i++) 
		{
			StartCoroutine(HorizontalDetonator(i));
            // The centre gets only one detonator, because the mirror 2x-i equals i only when k =
            // 0.
            if(i!=Index.x)
			StartCoroutine(HorizontalDetonator(2*(int)Index.x-i));

			yield return new WaitForSeconds(0.075f);
		}
		Grid.HorizontalLine((int)Index.x,(int)Index.y);
		ScoringSystem.TotalScore += Grid.CurrentPoints ; 
	}
    /// <summary>
    /// Applies SquareDetonate's checks, scoring and mine defusing to cell i of this tile's row.
    /// </summary>
    IEnumerator HorizontalDetonator(int i)
    {
        if(Main.Instance.CollectPhase==true)
            yield break;
        if(i<0)
            yield break;
        if(i>=Main.Instance.BoardLenght)
            yield break;
        

        if(Grid.Elements[i,(int)Index.y].Disabled==true)
            yield break;
        if(Grid.Elements[i,(int)Index.y].Rock==true)
            yield break;
        if(Grid.Elements[i,(int)Index.y].Chest==true)
            yield break;

        Grid.Elements[i,(int)Index.y].LoadTexture(Grid.AdjacentMines(i,(int)Index.y));
        ScoringSystem.TotalScore += Grid.AdjacentMines(i,(int)Index.y)*100+100;
        if(Grid.Elements[i,(int)Index.y].Clicked==false)
        Grid.Elements[i,(int)Index.y].ExplosionDefuse.SetActive(true);
        Grid.Elements[i,(int)Index.y].Clicked=true;
        if(Grid.AdjacentMines(i,(int)Index.y)!=0)
            Grid.Elements[i,(int)Index.y].EnableDoubleTap();
		AudioAssistant.Main.Shot("ExplosionGood",false);
					    
        if(Grid.Elements[i,(int)Index.y].Mine==true)
        {
            bool flagged = Grid.Elements[i,(int)Index.y].Flag;
            Grid.Elements[i,(int)Index.y].FlagGO();
            Grid.Elements[i,(int)Index.y].ResetTexture();
            if ((Main.Instance.GameModeFlags == true)&&(flagged == false)) 
            {
                    Main.Instance.RevealedFlags++;
                    if (Main.Instance.RevealedFlags == Main.Instance.FlagNumber) 
                    {
                        Grid.CollectPhase ();
                        Main.Instance.RevealedFlags = 0;
                    }
            }
        }
    } 

    /// <summary>
    /// Vertical twin of PowerupHorizontal: five waves along y reaching four cells each way, then
    /// Grid.VerticalLine.
    /// </summary>
    IEnumerator PowerupVertical()
    {
        Main.Instance.PowerupActive = false;
        Main.Instance.DisableVertical();
		for (int i = (int)Index.y; i <= (int)Index.y+4; i++) 
		{
			StartCoroutine(VerticalDetonator(i));
            if(i!=Index.y)
            StartCoroutine(VerticalDetonator(2*(int)Index.y-i));

			yield return new WaitForSeconds(0.075f);
		}
		Grid.VerticalLine((int)Index.x,(int)Index.y);
        ScoringSystem.TotalScore += Grid.CurrentPoints ; 
        
	}
    /// <summary>
    /// Works like HorizontalDetonator, but varies the row index within this tile's column and is
    /// bounded by BoardHeight.
    /// </summary>
    IEnumerator VerticalDetonator(int i)
    {
        if(Main.Instance.CollectPhase==true)
            yield break;
        if(i<0)
            yield break;
        if(i>=Main.Instance.BoardHeight)
            yield break;
        
        if(Grid.Elements[(int)Index.x,i].Disabled==true)
            yield break;
        if(Grid.Elements[(int)Index.x,i].Rock==true)
            yield break;
        if(Grid.Elements[(int)Index.x,i].Chest==true)
                yield break;
        
        Grid.Elements[(int)Index.x,i].LoadTexture(Grid.AdjacentMines((int)Index.x,i));
        ScoringSystem.TotalScore +=  Grid.AdjacentMines((int)Index.x,i)*100+100;

        if(Grid.Elements[(int)Index.x,i].Clicked==false)
            Grid.Elements[(int)Index.x,i].ExplosionDefuse.SetActive(true);
        Grid.Elements[(int)Index.x,i].Clicked=true;
        if(Grid.AdjacentMines((int)Index.x,i)!=0)
            Grid.Elements[(int)Index.x,i].EnableDoubleTap();
        AudioAssistant.Main.Shot("ExplosionGood",false);
        if(Grid.Elements[(int)Index.x,i].Mine==true)
        {
            bool flagged = Grid.Elements[(int)Index.x,i].Flag;
            Grid.Elements[(int)Index.x,i].FlagGO();
            Grid.Elements[(int)Index.x,i].ResetTexture();
            if ((Main.Instance.GameModeFlags == true)&&(flagged == false)) 
            {
                    Main.Instance.RevealedFlags++;
                    if (Main.Instance.RevealedFlags == Main.Instance.FlagNumber) 
                    {
                        Grid.CollectPhase ();
                        Main.Instance.RevealedFlags = 0;
                    }
            }
        }
    }
 
}
