using System;
using System.Xml.Serialization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/// <summary>
/// This is the main class of the game.
/// </summary>
[DisallowMultipleComponent]
public class GameManager : MonoBehaviour {
	public Dot[] dotsComponents;//all dot components presented in the scene
	public Line[] linesComponents;//all line components presented in the scene
	public Timer timer;//used to calc the time used to complete the level
	public Transform shapeParent;//parent of the shape
	public DraggingLine draggingLine;//the animated line that reacts with the input
	public WinDialog winDialog;//win dialog that presented when the level is complete
	/// <summary>
	/// This is the element that is showdown when we drag to a dot
	/// </summary>
	public Transform draggingElement;
	/// <summary>
	/// This is the element that is showdown when we drag to a dot (the light)
	/// </summary>
	public Transform brightElement;
	Dot currentDot;//cureent selected dot
	Dot previousDot;//previous selected dot
	public Text worldTitle;//title of the world
	public Text levelNumber;//level number of the current level
	bool isRunning = false;//to know if the game is running or not
	bool enableDragging = false;//to track the input is a drag or not (we get the last position of the mouse when calc a drag)
	Vector2 lastClickPosition = Vector2.zero;// the last mouse position
	Shape currentShape;
    public AudioClip finishSFX;// audio clip to play when the player complete the level
	public AudioClip connectedSFX;// audio clip to play when the player connect a line with joint of dots
	public AudioClip levelLockedSFX;// audio clip to play when the level is locked
	public bool enableVibration;//check if vibrations is enabled for dots connections
	
	/// <summary>
	/// LoadCurrentShape runs first so the shape's own dots and lines exist when the scene is
	/// searched for them. isRunning must be true before ResetGame, which does nothing otherwise.
	/// </summary>
	void Start () {

        // Load the current shape and set the params
		LoadCurrentShape();
		//find all dots in the scene, and assign them to dotsComponnet array
		dotsComponents = FindObjectsOfType(typeof(Dot)) as Dot[];
		//find all lines in the scene, and assign them to linesComponnet array
		linesComponents = FindObjectsOfType(typeof(Line)) as Line[];
		//start the game
		isRunning = true;
		//make some assignment to the game components(reset)
		ResetGame();
        
	}
	

	/// <summary>
	/// While a drag is held, OnScreenClick runs every frame, so sweeping over a dot connects it
	/// without another press.
	/// </summary>
	void Update () {

        // if we have win or lose, don't do things after this line
		if(!isRunning)
			return;

		// if we are currently drgging, check the new position 
		if(enableDragging)
			OnScreenClick(Input.mousePosition);
		//check if the player click(touch) on the screen
		if(Input.GetMouseButtonDown(0)){
			OnScreenClick(Input.mousePosition);
			//if he clicks on a dot
			if(currentDot != null)
			{
				//stop the animated line
				draggingLine.isLerping = false;
				//enable drgging
				enableDragging = true;
			}
		}
		//if the player release the click 
		else if(Input.GetMouseButtonUp(0)) enableDragging = false;



		//if we already have one dot
		if(previousDot != null){
			//set the first point of the line to the position of that dot
			draggingLine.SetFirstPoint(previousDot.transform.position);
			//if he still dragging, set the second point to the last mute
			if(enableDragging)
			{
				// The cast to Vector2 drops the camera's z, so the dragging element and the line
				// end sit at z = 0.
				lastClickPosition = (Vector2) Camera.main.ScreenToWorldPoint(Input.mousePosition);
                draggingElement.GetComponent<SpriteRenderer>().enabled = true;
				draggingElement.transform.position = lastClickPosition;
				draggingLine.SetSecondPoint(lastClickPosition);
			
			}
			else{
				//let the line to play it's animation
				draggingLine.isLerping = true;
				// play it
				draggingLine.LerpToFirstPoint();
			}
		}


	}


	/// <summary>
	/// Level IDs start at 1 and tableLevels starts at 0, so tableLevels[ID] is the next level. For
	/// example, ID 4 gives tableLevels[4], which is level 5.
	/// </summary>
	public void NextLevel(){
        
		// while current level is between 1 and tablelevel count ( this check is preventing the back button from going levels before the first one and after the last one)
		if(TableLevel.selectedLevel.ID >= 1  && TableLevel.selectedLevel.ID <= LevelsTable.tableLevels.Count) {

			// find the world ID from the filtered data
			DataManager.WorldData selected_world_data =  DataManager.FindWorldDataById(World.selectedWorld.ID, DataManager.instance.filterdWorldsData);
			
            // The lock is only checked when the next level exists in this world's data. A locked
            // next level plays the locked sound and stays on the current level.
            if (TableLevel.selectedLevel.ID+1 <= selected_world_data.levelsData.Count)
            {

                // find the next level data by the id given
                DataManager.LevelData selected_level_data = selected_world_data.FindLevelDataById(TableLevel.selectedLevel.ID + 1);

                if (selected_level_data.isLocked)// if the level is locked, same function as when we reach the end of the world count that has ben unlocked
                {
                    if (levelLockedSFX != null && GeneralCanvas.instance.audioSources[1] != null)
                        CommonUtil.PlayOneShotClipAt(levelLockedSFX, Vector3.zero, GeneralCanvas.instance.audioSources[1].volume);
                    return;
                }
            }



			// if the we reached the end of available levels, go back to levels
			if(TableLevel.selectedLevel.ID == LevelsTable.tableLevels.Count) // current level is the last level cell in the csv file
				Application.LoadLevel(Scenes.levelsScene);
			else{
                // get the initializaton info from the table and start the level
				TableLevel.selectedLevel = LevelsTable.tableLevels[TableLevel.selectedLevel.ID];
                // Reloading the game scene makes Start load the shape for the newly selected
                // level.
                Application.LoadLevel(Scenes.gameScene);
			}

		}
		else {
			//play a sound to notify that the level is locked
			if(levelLockedSFX != null)
				CommonUtil.PlayOneShotClipAt(levelLockedSFX, Vector3.zero, GeneralCanvas.instance.audioSources[1].volume);

		}


	}

	/// <summary>
	/// tableLevels[ID - 2] is the level before the current one. For example, ID 5 gives index 3,
	/// which is level 4.
	/// </summary>
	public void PreviousLevel(){

		//while the level is between 1 and last one
		if(TableLevel.selectedLevel.ID > 1 && TableLevel.selectedLevel.ID <= LevelsTable.tableLevels.Count ){
            // get the initializaton info of the previous level from the csv file table
			TableLevel.selectedLevel = LevelsTable.tableLevels[TableLevel.selectedLevel.ID-2];
            // reload the game scene, so Start loads the shape of that level
			Application.LoadLevel(Scenes.gameScene);

		}else {
            //play a sound to notify that the level is locked
			if(levelLockedSFX != null)
				CommonUtil.PlayOneShotClipAt(levelLockedSFX, Vector3.zero, GeneralCanvas.instance.audioSources[1].volume);
		}


	}

	/// <summary>
	/// Shapes are indexed by level - 1. Any exception here is only logged, so currentShape can stay
	/// unset, and ResetGame then reads it.
	/// </summary>
	void LoadCurrentShape(){
		try{

			//load the world title
			worldTitle.text = World.selectedWorld.title;
			int level = TableLevel.selectedLevel.ID;

			//instantiate the shape
			GameObject shape = Instantiate(World.selectedWorld.shapes[level - 1], Vector3.zero, Quaternion.identity) as GameObject;
			//assign it to a global variable for faster access in the future
			currentShape = shape.GetComponent<Shape>();
			//update the parent of the shape
			shape.transform.parent = shapeParent;
			//show the level number
			levelNumber.text = level.ToString();
			//reset the stars timer with the time periods of the shape
			GameObject.Find("StarsTimerManager").GetComponent<StarTimer>().reset(currentShape.threeStarsTimePeriod, currentShape.twoStarsTimePeriod);

        }
        catch (Exception){
			Debug.Log("Make sure you selected a level");
		}
    }

	//get the position to it
	void OnScreenClick(Vector3 clickPosition){
		// A ray with a zero direction only hits colliders that overlap the pointer position.
		clickPosition = Camera.main.ScreenToWorldPoint(clickPosition);
        //shoot a ray
		RaycastHit2D hit = Physics2D.Raycast(clickPosition, Vector3.zero);
		
        //if we hit a collider
		if(hit.collider != null){
            // if its a dot (only dots can block the ray)
            if (hit.collider.tag == "Dot")
            {
                // update the variable link
                currentDot = hit.collider.GetComponent<Dot>();
                //proceed the connection
                OnDotClickOrMove();
            }
        }

	}

    /// <summary>
    /// Called when a dot is clicked or moved over.
    /// </summary>
    void OnDotClickOrMove(){

		//show the dragging element
        draggingElement.gameObject.GetComponent<SpriteRenderer>().enabled = true;

        if ( previousDot != null ){ // if current dot is not the first dot we clicked
            
            // check if the current dot is adjcent to the last one
            if( previousDot.AdjacentOf(currentDot) ){


                // get the middle line that is between the dots
                Line line = Line.FindLine(currentDot.ID, previousDot.ID, linesComponents);
                // if no line found
                if(line == null){
                    // Returning here leaves previousDot unchanged, so the drag continues from the
                    // same dot.
                    Debug.Log("Line (" + currentDot.ID + "," + previousDot.ID + ") is not found");
                    return;
                }

                //check if the line still active
                if(!line.reachedLimit){

                    // update the counter of the lines
                    Debug.Log("New Line conected between [Dot " + previousDot.ID + ",Dot " + currentDot.ID +"]" );

                       // A line counts crossings only while it is under its limit. It takes
                       // exactly numberOfConnections crossings, and moves over a full line are
                       // ignored.
                       line.currentConnection++;
                    //check the limit availability
                    if(line.currentConnection == line.numberOfConnections){
                        // Setting reachedLimit once the count equals numberOfConnections stops
                        // further increments and feeds CheckLevelComplete.
                        line.reachedLimit = true;
                    }
                    //change the color of the line using the one in the shape info
                    line.SetConnectColor(line.currentConnection - 1);
                
                    //update the previous dot to the current dot for future connections
                    previousDot = currentDot;
    
                    //for some device we want more attention, so the vibration will play an important role. some users may not enable vibrations
                    Vibrate();

                    // if all dots are connected
                    if(CheckLevelComplete()){
                        //notify that we have won...
                        OnLevelComplete ();
                        // The winning move skips the counter, the scale animation, the bright
                        // element and the connect sound.
                        return;
                    }

                    // update the weight of the dot, only we need to
                    if(currentDot.shape.useNumbers){
                        // do the operation (add as the our case)
                        currentDot.shape.counter++;
                        // show the result
                        currentDot.transform.Find("title").GetComponent<TextMesh>().text = currentDot.shape.counter + "";
                    }


                    //prepare for a nice animation
                    currentDot.GetComponent<Animator>().SetTrigger("Scale");
                    //show the bright element with nice position for a nice animation
                    brightElement.transform.position = currentDot.transform.position;
                    // The first connection uses colour index 0, because SetConnectColor is passed
                    // currentConnection - 1.
                    brightElement.gameObject.SetActive(true);
                    //play the connect sound
                    
                    CommonUtil.PlayOneShotClipAt(connectedSFX, Vector3.zero, GeneralCanvas.instance.audioSources[1].volume);
                }
            } else return; // not adjcent in x and y ( not valid click) -> do nothing
        }
        else {// first click, no previous dot checks to do

            // update the weight
            //if we are using the weight...
            if(currentDot.shape.useNumbers){
                //this should be the first weight, so just update to 1
                currentDot.shape.counter = 1;
                //show the result 
                currentDot.transform.Find("title").GetComponent<TextMesh>().text = currentDot.shape.counter + "";
            }
            else {
                //just remove for the target shape
                currentDot.transform.Find("title").GetComponent<TextMesh>().text = "S";
            }

            //scale the shape (animation)
            currentDot.GetComponent<Animator>().SetTrigger("Scale");
            //update the previous dot to this one
            previousDot = currentDot;
            // adjust the bright element for fancy effects for an interactive UI
            brightElement.transform.position = currentDot.transform.position;
            // On the first dot, the counter starts at 1, or the title shows "S" when numbers are
            // not used. No line is counted yet.
            brightElement.gameObject.SetActive(true);

        }


    }


	//should be called when we need to refresh the whole level data
	//called in every scene reload
	public void ResetGame(){
		// After a win, isRunning is false, so this call has no effect.
		if(!isRunning)return;

		//reset the timer
		timer.Reset();

		//hide the felt of the dot
        brightElement.gameObject.SetActive(false);
		//reset the game
		currentDot = previousDot = null;
		enableDragging = false;
		draggingLine.Reset();


        // reset all lines in the scene
		foreach (Line line in linesComponents) {
			line.reachedLimit = false;
			line.currentConnection = 0;
			line.SetInitialColor();
        }
        // clear all texts in all dots
		foreach(Dot dot in dotsComponents){
			// This clears the first TextMesh under each dot, which is where counters and "S" are
			// shown.
			dot.GetComponentInChildren<TextMesh>().text = string.Empty;
        }
        // This needs currentShape, which LoadCurrentShape sets.
        GameObject.Find("StarsTimerManager").GetComponent<StarTimer>().reset(currentShape.threeStarsTimePeriod, currentShape.twoStarsTimePeriod);
        
    }


    /// <summary>
    /// With no lines in linesComponents, this returns true.
    /// </summary>
    bool CheckLevelComplete(){
        // ITERATES THROUGH EVERY LINE CHECKING IF THEIR LINK IS FULLY UTILIZED
		foreach (Line line in linesComponents) {
			if(!line.reachedLimit)
				return false;
		}
        // only returns true if every line reached its limit
		return true;

	}

	//we win...
	void OnLevelComplete(){
        // stop the timer
		timer.Stop();
        // stop the gameplay istself
        isRunning = false;
        // stop the lerping line, because it cuases a bug in winning time
		draggingLine.isLerping = true;
        enableDragging = false;
        // hide the felt elemnt
		brightElement.gameObject.SetActive(false);

        // If the data lookup or the save fails, the error is only logged, and the dialog never
        // shows. The star timer stop and the ad counter below still run.
        try
        {
            // get the world data from the manager
            DataManager.WorldData selectedWorldData = DataManager.FindWorldDataById(World.selectedWorld.ID, DataManager.instance.filterdWorldsData);
            // get the level data from the world data
            DataManager.LevelData selectedLevelData = selectedWorldData.FindLevelDataById(TableLevel.selectedLevel.ID);

            //calculate the stars count
            if (timer.timeInSeconds >= 0 && timer.timeInSeconds <= currentShape.threeStarsTimePeriod)
            {
                // Thresholds are inclusive. With three = 10 and two = 20, a time of 10 s gives
                // three stars, 15 s gives two and 25 s gives one. This assumes
                // threeStarsTimePeriod is below twoStarsTimePeriod. A negative time falls through
                // to one star.
                selectedLevelData.starsNumber = TableLevel.StarsNumber.THREE;
            }
            else if (timer.timeInSeconds > currentShape.threeStarsTimePeriod && timer.timeInSeconds <= currentShape.twoStarsTimePeriod)
            {
                selectedLevelData.starsNumber = TableLevel.StarsNumber.TWO;
            }
            else
            {
                selectedLevelData.starsNumber = TableLevel.StarsNumber.ONE;
            }
            //try to update the unlocked value of a next level
            if (selectedLevelData.ID + 1 <= selectedWorldData.levelsData.Count)
            {
                // Only the next level of the same world is unlocked. Finishing a world's last
                // level unlocks nothing.
                DataManager.LevelData nextLevelData = selectedWorldData.FindLevelDataById(TableLevel.selectedLevel.ID + 1);
                nextLevelData.isLocked = false;
            }
            //update the  level data of the world
            DataManager.instance.SaveWorlds(DataManager.instance.filterdWorldsData);
            //show a fade effect (input blocker)
            BlackArea.Show();
            //assing the win dialog value
            winDialog.starsNumber = selectedLevelData.starsNumber;
            //show it
            winDialog.Show();
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
            
        }

        GameObject.Find("StarsTimerManager").GetComponent<StarTimer>().shouldStart = false;


        print("You win...");

        //Shows interstitial ad every 3 levels.
        int levelsPlayedNumber = PlayerPrefs.GetInt("levelsPlayedNumber", 0);
        // The count is kept in PlayerPrefs, so it carries across sessions.
        levelsPlayedNumber += 1;
        PlayerPrefs.SetInt("levelsPlayedNumber", levelsPlayedNumber);

        print("Played Number: " + levelsPlayedNumber);
        // The count goes 1, 2, 3. On the third win the ad shows and the count returns to 0.
        if (levelsPlayedNumber == 3)
        {
            Singleton<WelmeZoAdmob>.instance.showInterstitial();
            PlayerPrefs.SetInt("levelsPlayedNumber", 0);
        }


    }

	//for most of the ppl, vibration is a very good way of notifying the player that he just click on a dot ( opposite this baby weight)
	void Vibrate(){
		if(!enableVibration)	return;
        Handheld.Vibrate();
    }

}
