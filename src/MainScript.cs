using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class MainScript : MonoBehaviour
{
	public GameObject[] CardTypes;
	public GUISkin MainSkin;
	
	public LayerMask tileMask;

	bool IntroOn = true;
	bool HelpOn;
	bool InGame;
	bool OnClock;
	bool ScoreCard;
	bool cardCooldown;

	card[,] CardArray;
	card[] CheckCardArray = new card[0];


	int matchAttempts;
	int matchesRequired;
	int matchesMade;
	
	
	string formattedTime = "00:00";
	
	float actualTime;
	
	// Shuffled textures loaded from the Cards folder
	Texture[] TextureArray;
	
	
	
	bool Gallery;
	bool ArtCard;
	
	int ArtInt;
	
	Vector2 ArtListPosition = Vector2.zero;
	private Vector2 IndividualListingDescriptionPosition = Vector2.zero;
	bool showFullImage;
	
	public Texture borderColor,topGradient,bottomGradient;
	public Dictionary<string,card> potentialCards = new Dictionary<string, card>();
	public Dictionary<string,card> activeCards = new Dictionary<string, card>();
	public TextAsset cardTextFile;
	public Texture backgroundImage,backgroundColor;
	
	// Active Card We're Viewing
	int currentCard;
	//UnlockedCards
	card[] UnlockedCards;
	//AllCards
	card[] AllCards;
	
	private languageGroup languageEnglish = new languageGroup();
	
	private languageGroup currentLanguage;
	
	void Start()
	{
		FillEnglishLanguage();
		// Load our language selection
		currentLanguage = languageEnglish;
		// Run our  initial setup
		CardInitialize();
		
		// Run our card parsing
		BuildCardPool(cardTextFile,potentialCards);
		
		buildInitialActiveCards(potentialCards,activeCards);
	}
	
	void Update()
	{
		//Clock handling
		if (InGame && OnClock)
		{
			actualTime += Time.deltaTime;
			
			// Minutes and seconds are whole, and seconds are zero-padded. For example, 75.6 seconds
			// shows as "1:15".
			formattedTime = string.Format("{0:0}:{1:00}", Mathf.Floor(actualTime/60), Mathf.Floor(actualTime%60));
		}
		
		
		// This starts a coroutine every frame. CheckAndAdd does nothing when no tile was hit or a
		// comparison is still running, so most of these calls end at once.
		StartCoroutine(CheckAndAdd(CardRaycast() ) );
	}
	
	void OnGUI()
	{
		// Layout uses an 800x1280 design canvas scaled to the real screen. On a 1600x2560 screen
		// every rect is drawn at twice its size.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero,Quaternion.identity,new Vector3(Screen.width/800f,Screen.height/1280f,1));
		GUI.skin = MainSkin;
		if (Gallery)
			ArtListMenu();
		if (ArtCard)
			individualListing(UnlockedCards[currentCard]);
		if (IntroOn)
			IntroMenu();
		if (HelpOn)
			HelpMenu();
		if (InGame)
		{	inGameGUI();
			if (Input.GetButtonDown("BackButtonAndroid"))
				EndGameEarly();
		}
		if (ScoreCard)
			ScoreSheetGUI();
	}
	
	/// <summary>
	/// Leaves the board by destroying every tile object of the current grid. CardArray still holds
	/// the card entries, but their GameOb references now point to destroyed objects. Their face-up
	/// state and a half-made pair are cleared, so the next game doesn't inherit them. Slots not dealt
	/// yet are still empty.
	/// </summary>
	void EndGameEarly()
	{
		InGame = false;
		IntroOn = true;
		
		foreach (card x in CardArray)
		{
			if (x == null)
				continue;
			Destroy(x.GameOb);
			x.inPlay = false;
		}
		// A half-made pair is dropped. A full pair is still being compared and clears itself.
		if (CheckCardArray.Length == 1)
			CheckCardArray = new card[0];
	}
	
	
	#region Draw GUI
	void IntroMenu()
	{
		GUI.DrawTexture(new Rect(0,0,800,175),topGradient);
		GUI.DrawTexture(new Rect(0,691,800,589),bottomGradient);
		
		GUI.Box(new Rect(0,0,800,1280),string.Empty,"menuBG");
		GUI.Label(new Rect(30,40,740,40),currentLanguage.gameName,"menuTitle");
		GUI.Label(new Rect(30,180,740,40),currentLanguage.menuText,"menuText");
		
		if (GUI.Button(new Rect(100,300,600,150),currentLanguage.menuOpt1,"menuButton-aligned"))
		{
			// The menu closes first: it swaps in the plain background, which SetTiles then replaces.
			OpenIntroMenu(false);
			StartCoroutine(SetTiles(3,4));
		}
		// Drawing with GUI.enabled false greys out the 5x6 and 7x8 buttons, so only the 3x4 board
		// can be started from this menu.
		GUI.enabled = false;
		if (GUI.Button(new Rect(100,475,600,150),currentLanguage.menuOpt2,"menuButton-aligned"))
		{
			StartCoroutine(SetTiles(5,6));
			OpenIntroMenu(false);
		}
		if (GUI.Button(new Rect(100,650,600,150),currentLanguage.menuOpt3,"menuButton-aligned"))
		{
			StartCoroutine(SetTiles(7,8));
			OpenIntroMenu(false);
		}
		GUI.enabled = true;
		
		if ( GUI.Button(new Rect(150,825,500,120),currentLanguage.menuArtList,"menuButton-centered") && !HelpOn)
		{
			OpenGallery(true);
			OpenIntroMenu(false);
		}
		
		if ( GUI.Button(new Rect(150,1025,500,120),currentLanguage.menuHelp,"menuButton-centered") && !HelpOn)
		{
			OpenHelp(true);
			OpenIntroMenu(false);
		}
		
	}
	void HelpMenu()
	{
		GUI.DrawTexture(new Rect(0,0,800,175),topGradient);
		GUI.DrawTexture(new Rect(0,691,800,589),bottomGradient);
		
		GUI.Box(new Rect(0,0,800,1280),string.Empty,"menuBG");
		GUI.Label(new Rect(30,40,740,40),currentLanguage.menuHelp,"menuTitle");
		GUI.TextArea(new Rect(70,120,660,600),currentLanguage.helpText,"helpMenu");
		
		if ( GUI.Button(new Rect(150,1050,500,120),currentLanguage.close,"menuButton-centered"))
		{
			OpenIntroMenu(true);
			OpenHelp(false);
		}
	}
	
	
	
	#endregion
	#region ArtList And Card Viewer
	
	
	
	
	
	void BuildCardPool(TextAsset TabSeperatedValues, Dictionary<string,card> cardPool)
	{
		// Split each line into an array, skipping empty lines such as the one after a final newline
		var source = TabSeperatedValues.ToString().Split(new[] {'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
		
		// For each line in the array
		foreach (string x in source)
		{
			// Split the line into seperate array items at a tab separation
			string[] splitString = x.Split('\t');
			
			// Check the array items for <p> key and insert \n\n to simulate a carriage return through GUI
			for (int s = 0; s < splitString.Length; s++)
			{
				// A "<p>" marker in the data file becomes a blank line in the GUI text.
				splitString[s] = splitString[s].Replace("<p>","\n\n");
			}
			
			card newCard = new card();
			// Set Identifier
			newCard.UID = splitString[0];
			// The first column must parse as an integer, or int.Parse throws and loading stops.
			// Resource paths "card/<id>" and "full/<id>" use the same id.
			newCard.UIDint = int.Parse(splitString[0]);
			
			// Load Texture From Resources
			newCard.CardImage = Resources.Load("card/" + splitString[0],typeof(Texture) ) as Texture;
			
			// Load Full Texture From Resources
			newCard.FullImage = Resources.Load("full/" + splitString[0],typeof(Texture) ) as Texture;
			
			// Column order in each line: 0 id, 3 name, 4 description, 5 image URL, 6 photo credit,
			// 7 artist URL, 8 artist contact, 9 artist name.
			newCard.ImageName = splitString[3];
			newCard.ImageDescription = splitString[4];
			newCard.ImageUrl = splitString[5];
			
			// Populate Artist Information
			newCard.ArtistName = splitString[9];
			newCard.ArtistUrl = splitString[7];
			newCard.ArtistContact = splitString[8];
			newCard.PhotoCredit = splitString[6];
			
			// Dictionary.Add throws if two lines share the same id.
			cardPool.Add(newCard.UID,newCard);
		}
	}
	
	void buildInitialActiveCards(Dictionary<string,card> sourceCards, Dictionary<string,card> targetCards)
	{
		// The saved value is a comma-separated list of unlocked ids. When it is empty it is
		// treated as a first run: every card whose id is below 3 is unlocked and saved.
		var availableCardsString = PlayerPrefs.GetString("AvailableCards",string.Empty);
		
		if ( availableCardsString == string.Empty )
		{
			foreach (var s in sourceCards)
			{
				if (int.Parse(s.Key) < 3)
				{
					AddCardToActive(s.Value,targetCards);
				}
			}
		}
		else
		{
			// AddCardToActive always writes ",id", so the stored list starts with a comma. The
			// resulting empty first entry matches no key.
			var playerCards = availableCardsString.Split(',');
			
			foreach (var s in sourceCards)
			{
				if (playerCards.Contains(s.Key))
				{
					targetCards.Add(s.Key,s.Value);
				}
			}
		}
		
		int unlockedInt = 0;
		//populate UnlockedCards from targetCards
		UnlockedCards = new card[targetCards.Count];
		foreach (var c in targetCards)
		{			UnlockedCards[unlockedInt] = c.Value;
			unlockedInt++;
		}
		
		int unlockInt = 0;
		//populate allCards from sourceCards
		AllCards = new card[sourceCards.Count];
		foreach (var c in sourceCards)
		{
			AllCards[unlockInt] = c.Value;
			unlockInt++;
		}
	}
	
	void AddCardToActive(card cardToAdd, Dictionary<string,card> activeCards)
	{
		// Add card to the active cards
		activeCards.Add(cardToAdd.UID, cardToAdd);
		var availableCardsString = PlayerPrefs.GetString("AvailableCards",string.Empty);
		
		availableCardsString += "," + cardToAdd.UID;
		PlayerPrefs.SetString("AvailableCards",availableCardsString);
		
	}
	
	void DisplayArtList(Dictionary<string, card> activeCards)
	{
		var cardPosition = new Vector3();
		
	}
	
	void ArtListMenu()
	{
		GUI.DrawTexture(new Rect(0,0,800,175),topGradient);
		GUI.DrawTexture(new Rect(0,691,800,589),bottomGradient);
		
		
		
		GUI.Box(new Rect(50,130,750,125),"Your Library","ListingImageName");
		
		
		
		Texture[] cardImages = new Texture[UnlockedCards.Length];
		
		var i = 0;
		
		foreach (var unlockedCard in UnlockedCards)
		{
			cardImages[i] = unlockedCard.CardImage;
			
			i++;
		}
		
		// ArtInt is set to -1 at the end of every frame. Any click in the grid therefore counts as
		// a change and opens that card.
		var originalInt = ArtInt;

		// The division is integer division before Ceil, and one extra row is always added. For
		// example, 9 textures give 9/4 = 2 rows plus 1, so the height is 3*270 = 810.
		var scrollCalc = (1 + Mathf.Ceil(cardImages.Length / 4)) * 270;

		ArtListPosition = GUI.BeginScrollView(new Rect(25,300,750,600),ArtListPosition, new Rect(0,0,730,scrollCalc));		ArtInt = GUI.SelectionGrid(new Rect(0,0,730,scrollCalc),ArtInt, cardImages, 4,"ArtList");
		
		GUI.EndScrollView();
		
		if (originalInt != ArtInt)
		{
			
			ArtCard = true;
			Gallery = false;
			
			currentCard = ArtInt;
			Debug.Log("GOTO CARD " + currentCard);
			
		}
		
		ArtInt = -1;
		
		if (GUI.Button(new Rect(250,1150,300,100),currentLanguage.back,"ListingMenuButton") )
		{
			OpenIntroMenu(true);
			OpenGallery(false);
		}
	}
	void individualListing(card whichCard)
	{
		
		GUI.DrawTexture(new Rect(0,0,800,175),topGradient);
		GUI.DrawTexture(new Rect(0,691,800,589),bottomGradient);
		
		if (!showFullImage)
		{
			GUI.DrawTexture(new Rect(16,116,336,506),borderColor);
			// The small image is a button; tapping it switches to the full-size image. Tapping the
			// full image switches back.
			if (GUI.Button(new Rect(19,119,330,500),whichCard.CardImage) && !showFullImage)				showFullImage = true;
			
			
		// Layed Out For Banner
			GUI.Box(new Rect(375,130,405,125),whichCard.ImageName,"ListingImageName");
			
			if (whichCard.ArtistName != string.Empty)
			{
				if ( GUI.Button(new Rect(375,325,405,50),whichCard.ArtistName,"ListingArtistName") )
					Application.OpenURL("http://" + whichCard.ArtistUrl);
			}
			
			GUI.Box(new Rect(375,400,405,50),currentLanguage.webSite + ":","ListingLabel");
			if (whichCard.ImageUrl != string.Empty)
			{
				if ( GUI.Button(new Rect(375,435,405,50),FitToSize(whichCard.ImageUrl,25),"ListingWebsite") )
					Application.OpenURL("http://" + whichCard.ImageUrl);
			}
			
			
			if (whichCard.PhotoCredit != string.Empty)
				GUI.Box(new Rect(375,505,405,50),currentLanguage.commissions + ":","ListingLabel");
			
			if (whichCard.PhotoCredit != string.Empty)
				GUI.Box(new Rect(375,540,405,50),whichCard.PhotoCredit,"ListingCommissions");
			
			
			
			GUIStyle description = new GUIStyle("ListingDescription");	
			GUIContent descriptionText = new GUIContent(whichCard.ImageDescription);
			
			// The description is measured at the same 745-pixel width it is drawn with, so the
			// scroll area matches the wrapped text height.
			var calcHeight = (int)description.CalcHeight(descriptionText,745);
			

			IndividualListingDescriptionPosition = GUI.BeginScrollView(new Rect(16,650,768,475),IndividualListingDescriptionPosition, new Rect(0,0,745,calcHeight));
			
				if (whichCard.ImageDescription != string.Empty)
					GUI.Box(new Rect(0,0,745,calcHeight),whichCard.ImageDescription,"ListingDescription");
			GUI.EndScrollView();
		}
		else if (showFullImage == true)
		{
			
			if (GUI.Button(new Rect(0,0,800,1150),whichCard.FullImage,"FullImage"))
				showFullImage = false;	
			
		}
		
		if (GUI.Button(new Rect(250,1150,300,100),currentLanguage.back,"ListingMenuButton"))
		{
			OpenGallery(true);
			OpenCard(false);
		}
		if (GUI.Button(new Rect(125,1150,120,100),string.Empty,"LeftArrow"))
		{
			
			PreviousCard();
		}
		if (GUI.Button(new Rect(555,1150,120,100),string.Empty,"RightArrow"))
		{
			
			NextCard();
		}
		
		
	}
	
	
	
	/// <summary>
	/// The index wraps: after the last unlocked card it goes back to 0.
	/// </summary>
	void NextCard()
	{	if (currentCard < UnlockedCards.Length-1)
			currentCard++;
		
		else 
			currentCard = 0;
		
		Debug.Log(currentCard);
	}
	/// <summary>
	/// The index wraps: before card 0 it goes to the last unlocked card.
	/// </summary>
	void PreviousCard()
	{	if (currentCard == 0)
			currentCard = UnlockedCards.Length-1;
		else
			currentCard--;
		
		Debug.Log(currentCard);
	}
	
	
	/// <summary>
	/// Results never exceed charLength characters, counting the "...". charLength must be at least
	/// 3. For example, a 30-character URL with a limit of 25 becomes 22 characters plus "...".
	/// </summary>
	string FitToSize(string StringToShorten, int charLength)
	{
		if (StringToShorten.Length <= charLength)
		{
			return StringToShorten;
		}
		else
		{
			return StringToShorten.Substring(0, charLength-3) + "...";
		}
	}
	
	#endregion
	
	#region In-Game GUI
	void inGameGUI()
	{
		GUI.Box(new Rect(0,0,800,100),string.Empty,"GameTop");
		GUI.Box(new Rect(15,15,250,50),currentLanguage.timePassed + formattedTime,"Timer");
		GUI.Box(new Rect(650,15,135,50),matchAttempts + currentLanguage.moves,"attemptHUD");
	}
	#endregion
	#region ScoreSheet
	void ScoreSheetGUI()
	{
		
		GUI.DrawTexture(new Rect(0,0,800,175),topGradient);
		GUI.DrawTexture(new Rect(0,691,800,589),bottomGradient);
		
		// The score rises with matches and falls with attempts and elapsed seconds. actualTime is
		// a float, so the division is floating point. For example, 6 matches in 10 attempts over
		// 60 s gives 6/600*10000 = 100. With no matches the score stays 0.
		int score = 0;
		if (matchesMade > 0)
			score = (int)((matchesMade / (matchAttempts * actualTime)) * 10000);
		
		GUI.Box(new Rect(0,0,800,1280),string.Empty,"menuBG");
		GUI.Label(new Rect(30,40,740,40),currentLanguage.scoreLabel,"ScoreTitle");
		
		GUI.Label(new Rect(75,180,400,100),currentLanguage.numOfMatches,"ScoreLabel");
		GUI.Label(new Rect(550,180,150,100),matchesMade.ToString() ,"ScoreValue");
		
		GUI.Label(new Rect(75,280,400,100),currentLanguage.numOfAttempts,"ScoreLabel");
		GUI.Label(new Rect(550,280,150,100),matchAttempts.ToString() ,"ScoreValue");
		
		GUI.Label(new Rect(75,380,400,100),currentLanguage.timeTaken,"ScoreLabel");
		GUI.Label(new Rect(550,380,150,100),formattedTime,"ScoreValue");
		
		GUI.Label(new Rect(75,480,400,100),currentLanguage.totalScore,"ScoreLabel");
		GUI.Label(new Rect(550,480,150,100),score.ToString(),"ScoreValue");
		
		if ( GUI.Button(new Rect(150,700,500,120),currentLanguage.playAgain,"ScoreButton"))
		{
			
			OpenScoreCard(false);
			OpenIntroMenu(true);
		}
	}
	#endregion
	#region Create Card Field
	void CardInitialize()
	{	
		TextureArray = TexturesFromFolder("Cards");
	}
	private IEnumerator SetTiles(int xSize, int ySize)
	{
		SwapBG(backgroundImage);
		InGame = true;
		OnClock = true;
		
		CardArray = new card[xSize,ySize];
		
		// Each pair fills two slots, so xSize*ySize must be even for every slot to be filled.
		matchesRequired = (xSize*ySize)/2;

		actualTime = 0;
		matchAttempts = 0;
		matchesMade = 0;
		
		var itemHold = new card[xSize*ySize];
		
		
		// The camera is pulled back in proportion to the row count so the whole grid fits. For
		// example, with 4 rows it sits at y = -1.2 and z = -(5*0.6/2)*sqrt(3), about -2.6.
		Camera.main.transform.position = new Vector3(0, -(ySize * .6f)/2, - ((ySize + 1)*.6f/2) *Mathf.Sqrt(3));
		
		// Columns are 0.45 apart and centred on x = 0. For example, 3 columns start at x = -0.45.
		var startPos = new Vector3(-((xSize -1)  * .45f/2),-.6f,0);

		foreach (var t in UnlockedCards)
		{
			// Clears face-up state left over from a previous game, so unlocked cards can be picked
			// and flipped again.
			t.inPlay = false;
		}

		//Randomly picks which cards to populate the arrays
		for (var i=0; i < itemHold.Length; i+=2)
		{
			int randInt;
			card tempCard;
			
			int rInt;
			
			// Fills the first pairs from the unlocked cards
			if (i < itemHold.Length - 4 && i < (UnlockedCards.Length /2))
			{
				// The loop retries random picks until it finds a card not already on the board.
				// The pool must hold at least as many cards as the board has pairs, or the loop
				// never ends.
				while (true)
				{
					
					randInt = Random.Range(0,UnlockedCards.Length);
					
					tempCard = UnlockedCards[randInt];
					
					
					
					if (!itemHold.Contains(tempCard))
					{
						rInt = Random.Range(0,CardTypes.Length);
						
						itemHold[i] = tempCard;
						itemHold[i].GameOb = Instantiate(CardTypes[rInt],new Vector3(0,0,0),Quaternion.identity) as GameObject;
						itemHold[i].GameOb.transform.Find("ImagePlane").renderer.material.SetTexture("_MainTex",itemHold[i].CardImage);

						var rotMat = itemHold[i].GameOb.transform.rotation;
						Vector3 rotMatVec = rotMat.eulerAngles;
    					// A y rotation of 180 degrees starts every tile face down. RotateCard
    					// later adds another 180 degrees to reveal it.
    					rotMatVec.y = 180;
						rotMat.eulerAngles = rotMatVec;
						
						itemHold[i].GameOb.transform.rotation = rotMat;

						
						// The partner is a separate card object that shares the same UID and
						// images. Each half gets its own GameOb, and matching compares UIDs.
						itemHold[i+1] = copyCard(tempCard);
						
						
						// Both halves use the same prefab index rInt, so a pair also shares its
						// tile shape.
						itemHold[i+1].GameOb = Instantiate(CardTypes[rInt],new Vector3(0,0,0),Quaternion.identity ) as GameObject;
						
						var rotMat2 = itemHold[i+1].GameOb.transform.rotation;
						Vector3 rotMatVec2 = rotMat2.eulerAngles;
    					rotMatVec2.y = 180;
						rotMat2.eulerAngles = rotMatVec2;
						
						itemHold[i+1].GameOb.transform.rotation = rotMat2;
						
						itemHold[i+1].GameOb.transform.Find("ImagePlane").renderer.material.SetTexture("_MainTex",itemHold[i+1].CardImage);

						break;
					}
				}
			}
			else
			{
				while (true)
				{
					randInt = Random.Range(0,AllCards.Length);
					
					tempCard = AllCards[randInt];
					
					if (!itemHold.Contains(tempCard))
					{
						rInt = Random.Range(0,CardTypes.Length);
						
						itemHold[i] = tempCard;
						itemHold[i].GameOb = Instantiate(CardTypes[rInt],new Vector3(0,0,0),Quaternion.identity ) as GameObject;
						itemHold[i].GameOb.transform.Find("ImagePlane").renderer.material.SetTexture("_MainTex",itemHold[i].CardImage);
						
						
						var rotMat = itemHold[i].GameOb.transform.rotation;
						Vector3 rotMatVec = rotMat.eulerAngles;
    					rotMatVec.y = 180;
						rotMat.eulerAngles = rotMatVec;
						
						itemHold[i].GameOb.transform.rotation = rotMat;


						itemHold[i+1] = copyCard(tempCard);
						
						itemHold[i+1].GameOb = Instantiate(CardTypes[rInt],new Vector3(0,0,0),Quaternion.identity ) as GameObject;
						
						var rotMat2 = itemHold[i+1].GameOb.transform.rotation;
						Vector3 rotMatVec2 = rotMat2.eulerAngles;
    					rotMatVec2.y = 180;
						rotMat2.eulerAngles = rotMatVec2;
						
						itemHold[i+1].GameOb.transform.rotation = rotMat2;
						
						itemHold[i+1].GameOb.transform.Find("ImagePlane").renderer.material.SetTexture("_MainTex",itemHold[i+1].CardImage);

						break;
					}
				}
			}
		}
		
		// The Fisher-Yates pass runs once per column. Random.Range with int arguments excludes the
		// upper bound, so t+1 lets a card stay where it is.
		for ( int i = 0; i < xSize; i++)
		{
			var t = itemHold.Length-1 ;
			
			while (t > 0)	
			{
				int r = Random.Range(0,t+1);
				
				//swap it
				var tmp = itemHold[t];
				itemHold[t] = itemHold[r];
				itemHold[r] = tmp;
				t--;
			}
		}
		
		//Pulls one card from our created card-set, attaches it to an object
		var cardIndex = 0;
		var board = CardArray;
		
		// Loops twice to create the grid
		for (var y = 0; y < ySize; y++)
		{
			for (var x = 0; x < xSize; x++)
			{
				// Once the game is left, or a new game has replaced this board, the tiles not yet
				// dealt are destroyed instead.
				if (!InGame || CardArray != board)
				{
					Destroy(itemHold[cardIndex].GameOb);
					cardIndex++;
					continue;
				}
				// Sets card array to cards from card set
				CardArray[x,y] = itemHold[cardIndex];
				cardIndex++;
				
				// Sets the position to be slightly different than the last
				StartCoroutine(SendToPosition(CardArray[x,y].GameOb,startPos + new Vector3(x*.45f,y*-.6f,0),2));
				
				// Dealing is spread over about 4 seconds whatever the board size. For example, 12
				// tiles means one tile every 0.33 s.
				yield return new WaitForSeconds(4f/(xSize*ySize));
				
			}
		}
	}
	#endregion
	
	#region Misc Functions
	void SwapBG(Texture newTexture)
	{
		GameObject.Find("BGImage").guiTexture.texture = newTexture;
	}
	void OpenHelp(bool option)
	{
		
		SwapBG(backgroundColor);
		
		HelpOn = option;
	}
	void OpenIntroMenu(bool option)
	{
		SwapBG(backgroundColor);
		
		IntroOn = option;
	}
	void OpenScoreCard(bool option)
	{
		SwapBG(backgroundColor);
		
		ScoreCard = option;
	}
	void OpenGame(bool option)
	{
		SwapBG(backgroundColor);
		
		InGame = option;
	
	}
	void OpenGallery(bool option)
	{
		SwapBG(backgroundColor);
		
		Gallery = option;
	
	}
	void OpenCard(bool option)
	{
		SwapBG(backgroundColor);
		
		ArtCard = option;
	
	}
	card copyCard(card obj)
	{
		var newCardCopy = new card();
		newCardCopy.GameOb = obj.GameOb;
		newCardCopy.num = obj.num;
		newCardCopy.inPlay = obj.inPlay;
		
		newCardCopy.UID = obj.UID;
		newCardCopy.UIDint = obj.UIDint;
		
		newCardCopy.CardImage = obj.CardImage;
		newCardCopy.FullImage= obj.FullImage;
		newCardCopy.ImageName= obj.ImageName;
		newCardCopy.ImageDescription= obj.ImageDescription;
		newCardCopy.ImageUrl= obj.ImageUrl;
		
		newCardCopy.ArtistName = obj.ArtistName;
		newCardCopy.ArtistUrl = obj.ArtistUrl;
		newCardCopy.ArtistContact = obj.ArtistContact;
		
		newCardCopy.PhotoCredit= obj.PhotoCredit;
		
		return newCardCopy;
	}
	card CardRaycast()
	{
		RaycastHit hit = new RaycastHit();
		Ray ray;
		
		
		if (Application.platform == RuntimePlatform.Android)
		{
			foreach (Touch t in Input.touches)
			{
				ray = Camera.main.ScreenPointToRay(t.position);
				
				
				if( Physics.Raycast(ray, out hit, Mathf.Infinity , tileMask.value) )
				{
					foreach (card c in CardArray)
					{
						// The collider sits on a child of the tile root, so its parent is compared
						// with each card's GameOb.
						if (hit.collider.transform.parent.gameObject == c.GameOb)
						{
							return c;
						}
					}
				}
			}
		}
		else
		{
			if (Input.GetButtonDown("Fire1"))
			{
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				
				if( Physics.Raycast(ray, out hit, Mathf.Infinity , tileMask.value) )
				{
					foreach (card c in CardArray)
					{
						if (hit.collider.transform.parent.gameObject == c.GameOb)
						{
							return c;
						}
					}
				}
			}
		}
		return null;
	}
	
	Texture[] TexturesFromFolder(string FolderName)
	{
		Object[] allCardTextures = Resources.LoadAll(FolderName,typeof(Texture) ); // Load all items in designated folder
		
		Texture[] tempTextures = new Texture[0];	//temp array to send to parent function, will have random cards added to it
		
		
		
		foreach (Texture t in allCardTextures)				// iterate through all textures
		{
			
			tempTextures = tempTextures.Concat( new Texture[] { t } ).ToArray(); // add texture to next available position in array, expand by one
		}
		
		//Randomize the entire list, not just for specified rows
		
		for (var i=tempTextures.Length -1; i > 0;  i-- )			// Shuffle tempTextures
		{
			// The int overload of Random.Range excludes i, so position i is always swapped with an
			// earlier slot.
			int randInt = Random.Range(0,i);				//Grab a random number between 0 and the end of the array
			Texture tempValue = tempTextures[i];			//Hold the value at the specified number in the array
			
			tempTextures[i] = tempTextures[randInt];		//Exchange. Move value at randInt to position i
			tempTextures[randInt] = tempValue;				//Move the held value to position randInt
		}
		
		return tempTextures;
	}
	
	// This method is used to rotate our card when it's selected
	IEnumerator RotateCard(GameObject cardObject, float rate)
	{
		float i = 0;
		
		Vector3 currentRotation = cardObject.transform.eulerAngles;

		while (i < 1 )
		{
			// Rotation speed
			i += Time.deltaTime/rate;


			// Sine easing makes the flip fast at first and slow at the end. A 0.5 rate means about
			// half a second per 180 degrees.
			cardObject.transform.eulerAngles = Vector3.Lerp(currentRotation,currentRotation + new Vector3(0,180,0),Mathf.Sin(i * Mathf.PI * 0.5f));

			yield return null;

			cardObject.transform.eulerAngles = currentRotation + new Vector3(0,180,0);
		}
		
		
	}
	
	
	#endregion
	#region Game Logic
	IEnumerator CheckAndAdd(card cardToCheck)
	{	// Prevents multitouch or double clicking
		// While a flip or comparison is pending, cardCooldown ignores every new tap, including
		// extra touches from multitouch.
		if (cardToCheck != null && !cardCooldown)
		{		// Block cards being viewed while we're comparing our cards
			cardCooldown = true;
			
			// Uncover the card if it isn't already
			if (!cardToCheck.inPlay)
			{
				
				StartCoroutine( RotateCard(cardToCheck.GameOb,.5f));
				cardToCheck.inPlay = true;
				
				// If this is our first card, add it to the check array
				if (CheckCardArray.Length == 0)
				{
					CheckCardArray = CheckCardArray.Concat(new card[] {cardToCheck}).ToArray();
					
					Debug.Log ("First Card In, it's " + CheckCardArray[0].UID);
				}
				// If it's the second card we're viewing, add it to the check array
				else if (CheckCardArray.Length == 1)
				{
					CheckCardArray = CheckCardArray.Concat(new card[] {cardToCheck}).ToArray();
					Debug.Log ("Second Card In, it's " + CheckCardArray[1].UID);
				}
			}

			
			// Stop anything else from executing while the cards rotate
			if (CheckCardArray.Length == 2)
			{
				// If these are the same card:
				
				matchAttempts++;
				// The two halves of a pair are different objects, so the match is decided by UID.
				if (CheckCardArray[0].UID == CheckCardArray[1].UID)
				{
					
					
					Debug.Log("A+ from Twilight Sparkle!");
					
					
					// This short pause lets the second tile finish its flip before the matched
					// tiles move away.
					yield return new WaitForSeconds(0.5f);
					
					// Run the method to score
					CardsMatch(CheckCardArray[0], CheckCardArray[1] );
					
					// Check Score
					if (matchesMade == matchesRequired)
					{
						// Stop Time
						OnClock = false;
						
						yield return new WaitForSeconds(2);
						// Open Score Card
						OpenGame(false);
						OpenScoreCard(true);
						// The finished board's tiles are no longer needed.
						foreach (card x in CardArray)
						{
							if (x == null)
								continue;
							Destroy(x.GameOb);
						}
					}
					
					// The pair buffer is cleared only after the delays, so no third tile can join
					// the pair in between.
					CheckCardArray = new card[0];
					
				}
				else {
					Debug.Log("Sorry Trixie");
					
					// Rotates the cards back over
					StartCoroutine(TurnCards(CheckCardArray[0], CheckCardArray[1]));
					// cardCooldown stays set through this wait, which blocks taps while the tiles
					// turn back.
					yield return new WaitForSeconds(0.75f);
					//resets checkArray
					CheckCardArray = new card[0];
				}
				
				
				
				
			}
			
			cardCooldown = false;
			
			if (matchesMade == matchesRequired)
			{
				// Open Score Card
				OpenGame(false);
				OpenScoreCard(true);
			}
			
		}
	}
	IEnumerator TurnCards(card card1, card card2)
	{
		// Shows a mismatched pair for one second before flipping both back.
		yield return new WaitForSeconds(1f);
		
		StartCoroutine(RotateCard(card1.GameOb,.5f));
		
		yield return StartCoroutine(RotateCard(card2.GameOb,.5f));
		
		// inPlay is cleared only after the second flip has finished, so the tiles can't be picked
		// again mid-rotation.
		card1.inPlay = false;
		card2.inPlay = false;
	}
	void CardsMatch(card firstCard, card secondCard)
	{
		
		StartCoroutine(SendToPosition(firstCard.GameOb,new Vector3(0,1f,0),.5f));
		StartCoroutine(SendToPosition(secondCard.GameOb,new Vector3(0,1f,0),.5f));
		
		matchesMade ++;
		
		// Only add cards that aren't already unlocked. The card from the pool is the one unlocked,
		// not the copy that stood for its partner.
		firstCard = potentialCards[firstCard.UID];
		if (!UnlockedCards.Contains(firstCard) && !UnlockedCards.Contains(secondCard))
		{
			AddCardToActive(firstCard,activeCards);
			var unlockedCardsList = new List<card>(UnlockedCards);
			unlockedCardsList.Add(firstCard);
			UnlockedCards = unlockedCardsList.ToArray();
		}
	}
	IEnumerator SendToPosition( GameObject objectToSend, Vector3 targetPos, float rate)
	{
		
		float i = 0;
		
		Vector3 currentPos = objectToSend.transform.position;
		
		while (i < 1 )
		{
			
			i += Time.deltaTime/rate;
			
			// Movement uses the same sine ease-out as RotateCard. rate is the duration in seconds.
			objectToSend.transform.position = Vector3.Lerp(currentPos, targetPos,Mathf.Sin(i * Mathf.PI * 0.5f) );
			
			yield return null;
		}
	}
	
	#endregion

	
	void FillEnglishLanguage(){

		// BEGIN EnglishLanguageGroup 
		languageEnglish.gameName = "Latter Day Tiles - Temple Edition";
		
		// Version Menu
		languageEnglish.menuText = "Choose your tiles";
		
		languageEnglish.menuOpt1 = "3x4    -    Small";
		languageEnglish.menuOpt2 = "5x6    -    Medium";
		languageEnglish.menuOpt3 = "7x8    -    Large";
		
		languageEnglish.menuArtList = "Temple List";
		
		languageEnglish.menuHelp = "Help";
		languageEnglish.helpText = languageEnglish.gameName + " is a game of memory and skill. You're dealt a hand of scrolls, plates and tablets. The top side is blank. On the other side is a picture of a temple. Choose two at a time, matching them to get points. The faster you match, and the fewer tiles you flip, the more points you'll receive!\n\nAll images are property of their respective owners. Temple information was provided by www.infosource.example. This app is not an official resource from the Church of Jesus Christ of Latter-Day Saints, all text and commentary are property of their respective owners.";
		
		// Close button
		languageEnglish.close = "Close";
		
		// Interface
		languageEnglish.moves = " Moves";
		languageEnglish.timePassed = "Time: ";
		
		// Score Menu
		languageEnglish.scoreLabel = "Score Card: ";
		languageEnglish.numOfMatches = "Total Matches: ";
		languageEnglish.numOfAttempts = "Attempts Required: ";
		languageEnglish.timeTaken = "Total Time: ";
		languageEnglish.totalScore = "Final Score: ";
		languageEnglish.playAgain = "Play Again?";
		
		// Artcards
		languageEnglish.back = "BACK";
		languageEnglish.webSite = "More Information";
		languageEnglish.contact = "Contact";
		languageEnglish.commissions = "Photo Credit";
		
	}
}
