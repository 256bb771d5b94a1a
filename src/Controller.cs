/*
 * Drives a swimming player character in a Unity scene. Start finds the HUD textures, effect
 * prefabs and task objects by name and scales each texture to the current screen. Update turns
 * keyboard, axis, mouse and touch input into moving, turning and jumping, keeps the body level and
 * fades the score pop-up. The PlayerPrefs key "tutorialIndex" gates movement and decides whether
 * the help pop-up or the task panel opens first, half a second after GameHandler reports the
 * loading page closed. Collision callbacks advance task counters on TaskHandler, add points to the
 * "LevelScore" PlayerPrefs entry and lower the static Health.
 */
using UnityEngine;

public class Controller : MonoBehaviour {

	/// <summary>
	/// Set to 1 when the help OK button or a task close button dismisses a panel, and to 0 when the
	/// task panel is closed before the tutorial is done.
	/// </summary>
	public int defaultTaskon;
	/// <summary>
	/// Becomes 1 when the timer should run: from Update once tutorialIndex is 1, after the help OK
	/// button, or after closing the task panel.
	/// </summary>
	public int StartCountDown;
	/// <summary>
	/// One-shot guard. Start sets 0, and Update calls SetToInitialState on the first frame after
	/// loading, then sets 1 so it never repeats.
	/// </summary>
	public int StartTEMP;

	public float MoveSpeed;
	public float RotateSpeed;
	private CharacterController Player ;
	/// <summary>
	/// World-space move vector: forward axis times vertical input times MoveSpeed. It is also the
	/// push direction given to bodies the character hits, and stays zero until the tutorial is
	/// complete.
	/// </summary>
	private Vector3 MoveDir = new Vector3(0.0f,0.0f,0.0f);
	/// <summary>
	/// Forward times twice MoveSpeed, rebuilt each frame; Jump adds 30 to y for its single
	/// translate, and ResetJump zeroes it.
	/// </summary>
	private Vector3 JumpDir = new Vector3(0.0f,0.0f,0.0f);
	public GUIText DebugText;
	public GUIText ScorePop;
	
	/// <summary>
	/// Static, so other scripts read it without a reference. Start resets it to 100, each bullet
	/// subtracts 5, and Update fails the level at 0 or below.
	/// </summary>
	public static int Health;

	public bool onGround = false;
	public bool inWater = false;
	
	
	public bool Jumping = false;
	
	public bool isrunning = false;
	
	public bool MovingForward = false;
	public bool MovingBackward= false;
	
	static Controller _instance = null ;

	public GUITexture HealthBar;
	public GUITexture HealthBarFrame;
	public GUITexture TimerIcon;
	public GUITexture HelpPop;
	public GUITexture HelpPopBG;
	public GUITexture HelpOk;
	public GUITexture ClosePopUp;
	public GUITexture HelpClose;
	public GUITexture TaskPatch;
	public GUITexture TaskClose;
	public GUITexture TaskTitle;
	public GUITexture blackBG;
	public GUITexture AttackButtn;

	/// <summary>
	/// True from a jump until ResetJump runs two seconds later.
	/// </summary>
	public static bool Attacking;

	/// <summary>
	/// True while this object's trigger overlaps the "WaterTop" collider; MoveForward and
	/// MoveBackward use it to choose swim speed.
	/// </summary>
	public static bool StillInWater= false;
	public static bool nearToShore = false;

	public GameObject SharkBody;
	public GameObject HelpObj;

	/// <summary>
	/// Static colour whose alpha Update lowers by 0.6 per second while the pop-up shows text; at 0
	/// the pop-up is cleared and alpha goes back to 1.
	/// </summary>
	public static Color ScorePopColor;

	public GameObject SplashEffect;
	public GameObject MoveEffect;

	public bool isPopUpEnable;

	private GameObject TaskObjs;

	public ParticleSystem EnemyBlood1;

	/// <summary>
	/// Reference resolution (1280x800) that every size passed to GuiTextureSizer is written
	/// against.
	/// </summary>
	float buildTexPageWidth	=	1280f;
	float buildTexPageHeight =	800f;

	/// <summary>
	/// Lazily finds the first Controller in the scene and caches it; returns null if none exists.
	/// </summary>
	public static Controller Instance {
			get
			{
				if (_instance == null){
					_instance = FindObjectOfType(typeof(Controller)) as Controller;
				}
			return _instance;
			}
	}

	// Use this for initialization
	void Start () {
		
		StartTEMP = 0;
		// Retags the water surface so the trigger callbacks below, which test for "WaterTop",
		// recognise it.
		GameObject.Find ("Daylight Water").tag= "WaterTop";
		EnemyBlood1 = GameObject.Find("BloodParticle").GetComponent<ParticleSystem>();
		

		// Prefabs loaded here are spawned later: MoveEffect by SetToInitialState, SplashEffect on
		// each jump.
		SplashEffect = Resources.Load ("CFX4 Splash Huge") as GameObject;
		MoveEffect = Resources.Load ("MoveSplash") as GameObject;

		RotateSpeed = 40f;
		

		isPopUpEnable = false;
		ScorePop = GameObject.Find("ScorePop").GetComponent<GUIText>();
		ScorePopColor = Color.yellow;
		
		TaskPatch = GameObject.Find("TaskPatch").GetComponent<GUITexture>();
		TaskTitle = GameObject.Find("TaskTitle").GetComponent<GUITexture>();

		// The black background is optional. Its 1380x900 size exceeds the 1280x800 reference, so
		// it covers slightly more than the screen.
		if(GameObject.Find("blackBG")!=null){
			blackBG = GameObject.Find("blackBG").GetComponent<GUITexture>();
			GuiTextureSizer(blackBG, 1380f, 900f);
		}
		

		TaskClose = GameObject.Find("TaskClose").GetComponent<GUITexture>();
		ClosePopUp = GameObject.Find("ClosePopUp").GetComponent<GUITexture>();
		
		SharkBody = GameObject.Find("Armature");
		
		HealthBar = GameObject.Find("HealthBarFill").GetComponent<GUITexture>();
		HealthBarFrame = GameObject.Find("HealthBarFrame").GetComponent<GUITexture>();
		TimerIcon = GameObject.Find("TimerIcon").GetComponent<GUITexture>();
		// Sizes are reference pixels. For example, the 225-wide health bar on a 1920-wide screen
		// becomes 1920*225/1280 = 337.5 pixels.
		GuiTextureSizer(HealthBar, 225f, 26f);
		GuiTextureSizer(HealthBarFrame, 232f, 32f);
		GuiTextureSizer(TimerIcon, 232f, 72f);
		GuiTextureSizer(TaskClose,195f, 93f);
		GuiTextureSizer(TaskPatch,806f, 626f);
		GuiTextureSizer(TaskTitle,685f, 271f);
		GuiTextureSizer(ClosePopUp, 100f,100f);

		// GameObject.Find only sees active objects, so the panel must be found while still active;
		// it stays hidden until PauseforTask shows it.
		TaskObjs = GameObject.Find("TaskObjs").gameObject;
	    TaskObjs.SetActive(false);

	    // Font size is 3.5% of screen width, e.g. 1280 * 0.035 = 44.8, rounded to 45.
	    ScorePop.fontSize = Mathf.RoundToInt(Screen.width*0.035f);

		// The help pop-up parts are looked up and sized only on Level1 while tutorialIndex is
		// still 0. On Level1 the help group is hidden either way until WaitForHelp shows it.
		if(!IsTutorialComplete() && Application.loadedLevelName == "Level1")
		{
			HelpPop = GameObject.Find("HelpPop").GetComponent<GUITexture>();
			HelpOk = GameObject.Find("HelpOk").GetComponent<GUITexture>();
			
			// A GUITexture's z position sets its draw order, so z 25 places the OK button in front
			// of the other help textures.
			HelpOk.transform.localPosition = new Vector3(HelpOk.transform.localPosition.x,HelpOk.transform.localPosition.y,25);
			HelpOk.GetComponent<Animation>().enabled = true;
			
			HelpPopBG = GameObject.Find("HelpPopBG").GetComponent<GUITexture>();
			HelpClose = GameObject.Find("HelpClose").GetComponent<GUITexture>();
			
			GuiTextureSizer(HelpClose,100f, 100f);
			GuiTextureSizer(HelpPopBG,805f, 626f);
			GuiTextureSizer(HelpPop,515f, 433f);
			GuiTextureSizer(HelpOk,195f, 93f);
			
	    	HelpObj = GameObject.Find("HelpObjects");
	    	HelpObj.gameObject.SetActive(false);
		}
		else if(Application.loadedLevelName == "Level1")
		{
	    	HelpObj = GameObject.Find("HelpObjects");
	    	HelpObj.gameObject.SetActive(false);
		}
	   
		Health = 100;
		
		// Score for this level starts at zero; each scoring collision adds to this key.
		PlayerPrefs.SetInt( "LevelScore",0);


		Jumping = false;
		
		isrunning = false;
		
		MovingForward =false;
		MovingBackward = false;

		Attacking = false;

		AttackButtn = GameObject.Find("AttackButn").GetComponent<GUITexture>();
		GuiTextureSizer(AttackButtn, 190f, 178f);

		TaskHandler.Instance.resetTask();

		Screen.orientation = ScreenOrientation.LandscapeLeft;

		MoveSpeed = 8f;

	}
	/// <summary>
	/// Schedules, after 0.5 seconds, either the help pop-up (tutorial incomplete) or the task
	/// panel. It then spawns the move splash and parents it by finding its "(Clone)" name, which
	/// picks whichever such clone Find returns first.
	/// </summary>
	public void SetToInitialState(){
		if(!IsTutorialComplete()){
			print("Wait For help");
 			Invoke("WaitForHelp", 0.5f);
 		}else{
 			Invoke("PauseforTask", 0.5f);
 		}
		Instantiate (MoveEffect,transform.position,Quaternion.Euler(0f,180f,0f));
		GameObject.Find("MoveSplash(Clone)").transform.parent = transform;
	}
	/// <summary>
	/// A missing key reads as 0, so a first run counts as incomplete; any non-zero value counts as
	/// complete.
	/// </summary>
	public bool IsTutorialComplete(){
		if(PlayerPrefs.GetInt("tutorialIndex")==0){
			return false;
		}
		return true;
	}
	void ShowTutorial(bool isEnable)
	{
		print("in showtutorial");
		if(isEnable){
			GameManager.Instance.mtsFade.gameObject.SetActive(true);
		}else{
			GameManager.Instance.mtsFade.gameObject.SetActive(false);
		}
		

	}
	public void SetToAnimation(int aIndex){

	}
	// Update is called once per frame
	void Update () {

		// First-time setup waits until GameHandler exists and its loading page is closed.
		if(GameHandler.Instance){
			if(!GameHandler.Instance.isLoadingPageEnable){
				if(StartTEMP ==0){
					print("Set to initial State");
					SetToInitialState(); 
				
				StartTEMP = 1;
				}

				if(PlayerPrefs.GetInt("tutorialIndex")==1 ){
					// The inequality check makes the start log appear once instead of every frame.
					if(StartCountDown != 1){
						print("Started Timer");
						StartCountDown =1;
					}
					
				}


			}
			
		}
		// Levels the roll and pitch back to pure yaw. The Slerp factor grows with Time.time: at 2
		// seconds it is 0.4, and from 5 seconds on it is 1 or more, so the correction snaps in one
		// frame.
		if(transform.eulerAngles.z>3)
		{
		transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler(0f, transform.eulerAngles.y, 0f),Time.time * 0.2f);

		}
		
		if(transform.eulerAngles.x>1 || transform.eulerAngles.x<-1)
		{
		transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler(0f, transform.eulerAngles.y, 0f),Time.time * 0.2f);

		}
		if(transform.rotation.z>=2)
		{
			transform.localRotation = Quaternion.Euler(0f,0f,0f);
		}
		// SharkBody pitch is straightened only while the Jump clip isn't playing, so the jump's
		// tilt is left alone mid-air.
		if(!GetComponent<Animation>().IsPlaying("Jump"))
		{
		if(SharkBody.transform.eulerAngles.x>=4)
		{
			SharkBody.transform.rotation = Quaternion.Slerp (SharkBody.transform.rotation, Quaternion.Euler(0f, transform.eulerAngles.y, 0f),Time.time * 0.02f);
		}
		}
		
		// Until the tutorial is complete MoveDir keeps its last value, initially zero, so movement
		// and collision pushes have no direction.
		if((Instance.IsTutorialComplete())){
			MoveDir = CrossPlatformInput.GetAxis("Vertical")* transform.TransformDirection(Vector3.forward) * MoveSpeed;
			JumpDir = transform.TransformDirection(Vector3.forward) * 2 * MoveSpeed;
		}

		
		if((Instance.IsTutorialComplete())){
			
			// Axis thresholds act as dead zones: 0.1 for forward and back, 0.2 for turning.
			if(Input.GetKey(KeyCode.UpArrow) || CrossPlatformInput.GetAxis("Vertical")>0.1){
				MoveForward();
			}
			else{
				MovingForward = false;
			}
			if(Input.GetKey(KeyCode.DownArrow) ||CrossPlatformInput.GetAxis("Vertical")<-0.1){
				MoveBackward();
			}
			else{
				MovingBackward = false;
			}
			if(Input.GetKey(KeyCode.LeftArrow) || CrossPlatformInput.GetAxis("Horizontal")<-0.2){
				MoveLeft();
			}
			if(Input.GetKey(KeyCode.RightArrow) || CrossPlatformInput.GetAxis("Horizontal")>0.2){
				MoveRight();
			}
		
			// Jumping blocks a second jump until ResetJump clears it two seconds later.
			if(Input.GetKeyDown(KeyCode.Space) && ! Jumping){
				Jumping = true;
				Jump();
				Attacking =true;
			
			}
		}//Completion test
		
		
		
		// Input.anyKey also counts held mouse buttons; with nothing held and no jump running, the
		// idle swim clip blends back in.
		if(!Input.anyKey){
			if(!GetComponent<Animation>().IsPlaying("Jump") &&  ! Jumping){
				
					GetComponent<Animation>().CrossFade("Slow Swim",0.2f);//normal state back
			}
		}

		if(Input.GetMouseButtonDown(0)){
			InputControll(Input.mousePosition);
		}
 
		for(int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Began) {
				// Touching the attack button jumps; during the tutorial this is allowed only at
				// step 4 of GameHandler's tCount.
				if(AttackButtn.GetScreenRect().Contains(touch.position) && !Jumping)
				    {
				    	if(Instance.IsTutorialComplete()||GameHandler.Instance.tCount == 4){
				    		Jumping = true;
				    		Jump();
				    		Attacking =true;
				    	}
				    }
			}
		}
		
		
		// Checked every frame, so any path that drops Health to 0 or below loads the fail scene
		// unless the level is already complete.
		if (Health <=0 && !GameManager.LevelCompleted){
			TimeManager.LevelFailed =true;
			Application.LoadLevel("LevelFail");
		}
		if(GetComponent<Animation>().IsPlaying("deathcrok"))
        {
			    // Loads the fail scene once the death clip is 90% through.
			    if(GetComponent<Animation>()["deathcrok"].normalizedTime > 0.9)
			    {
			    	Application.LoadLevel("LevelFail");
			    }
        }
		// While text is showing, iTween springs the pop-up toward viewport (0.4, 0.9). Alpha falls
		// 0.6 per second, so from 1 it reaches 0 in about 1.67 seconds.
		if(ScorePop.text != string.Empty)
		{
		iTween.MoveTo(ScorePop.gameObject, iTween.Hash("x", 0.4, "y", 0.9, "time", 1.5f,"delay", 0.1,"easetype", "spring"));
		ScorePopColor.a -= Time.deltaTime * 0.6f;
		ScorePop.color = ScorePopColor;
		}
		// When faded out, the pop-up is cleared, made opaque again and sent back to its start
		// point so the next score starts fresh.
		if(ScorePopColor.a <=0)
		{
			ScorePop.text = string.Empty;
			ScorePopColor.a = 1f;
			ScorePop.transform.position = new Vector2(0.5f,0.4f);	
			iTween.Stop(ScorePop.gameObject);
		}
		
	}
	/// <summary>
	/// The step is MoveDir scaled by MoveSpeed/5 per second. With MoveSpeed 8 and full input,
	/// MoveDir has length 8, so speed is 8/5*8 = 12.8 units per second. The speed set below applies
	/// from the next frame, when Update rebuilds MoveDir.
	/// </summary>
	void MoveForward ()
	{
		transform.Translate(MoveSpeed/5*MoveDir*Time.deltaTime,Space.World);
		if(! Jumping){
			
			// Swim speed depends on water state: Water-collision contact gives 8 and 40 degrees
			// per second of turning. Overlapping the WaterTop trigger gives 7 and 35; otherwise 6
			// and 30, with the clip played at 1.5x.
			if(inWater && !GetComponent<Animation>().IsPlaying("Jump")){
				GetComponent<Animation>().CrossFade("Quick Swim",0.5f);
				MoveSpeed = 8f;
				RotateSpeed = 40f;
			}
			else if(!GetComponent<Animation>().IsPlaying("Jump") && StillInWater)
			{
				GetComponent<Animation>().CrossFade("Quick Swim",0.2f);
				GetComponent<Animation>()["Quick Swim"].speed = 1f;
				MoveSpeed = 7f;
				RotateSpeed = 35f;
			}
			else if(!GetComponent<Animation>().IsPlaying("Jump") && !StillInWater)
			{
				GetComponent<Animation>().CrossFade("Quick Swim",0.2f);
				GetComponent<Animation>()["Quick Swim"].speed = 1.5f;
				MoveSpeed = 6f;
				RotateSpeed = 30f;
			}
			
		}
		MovingForward = true;
	}
	/// <summary>
	/// Uses the same translate as MoveForward because MoveDir already carries the negative vertical
	/// axis. Turning speed here is fixed at 30.
	/// </summary>
	void MoveBackward ()
	{
		RotateSpeed = 30f;
		transform.Translate(MoveSpeed/5*MoveDir*Time.deltaTime,Space.World);
		if(! Jumping){

			if(inWater && !GetComponent<Animation>().IsPlaying("Jump")){
				GetComponent<Animation>().CrossFade("Quick Swim",0.5f);
				MoveSpeed = 8f;
			}
			else if(!GetComponent<Animation>().IsPlaying("Jump") && StillInWater)
			{
				GetComponent<Animation>().CrossFade("Quick Swim",0.2f);
				GetComponent<Animation>()["Quick Swim"].speed = 1f;
				MoveSpeed = 7f;
			}
			else if(!GetComponent<Animation>().IsPlaying("Jump") && !StillInWater)
			{
				GetComponent<Animation>().CrossFade("Quick Swim",0.2f);
				GetComponent<Animation>()["Quick Swim"].speed = 1.5f;
				MoveSpeed = 6f;
			}
			
		}
		MovingBackward = true;
	}

	 
	/// <summary>
	/// Moves once along JumpDir in the jump frame. With MoveSpeed 8 and deltaTime 0.02 the step is
	/// 4*(16 forward, 30 up)*0.02 = 1.28 forward and 2.4 up. A splash spawns one unit below, and
	/// ResetJump is queued for two seconds later.
	/// </summary>
	void Jump ()
	{
		AudioSource.PlayClipAtPoint (Resources.Load("SHARK JUMP") as AudioClip, GameObject.FindWithTag ("MainCamera").transform.position);//play sound
		JumpDir.y += 30;
		
		GetComponent<Animation>().CrossFade("Jump",0.5f);
		
		GetComponent<Animation>()["Jump"].speed = 0.8f;
		transform.Translate(MoveSpeed/2*JumpDir*Time.deltaTime,Space.World);// go to jump dir vector3
		Instantiate (SplashEffect,new Vector3(transform.position.x,transform.position.y-1,transform.position.z),Quaternion.Euler(0f,180f,0f));//when hit water splash effect
		Invoke("ResetJump",2f);//reset default values
	}

	/// <summary>
	/// Yaws by RotateSpeed degrees per second; MoveRight uses the opposite sign.
	/// </summary>
	void MoveLeft ()
	{
		transform.Rotate(new Vector3(0,-RotateSpeed*Time.deltaTime,0));
	}
	void MoveRight ()
	{
		transform.Rotate(new Vector3(0,RotateSpeed*Time.deltaTime,0));
	}
	/// <summary>
	/// Handles a clicked screen position with three separate checks: help OK/close during the
	/// tutorial, the attack button at tutorial step 4, and the task-panel close buttons.
	/// </summary>
	void  InputControll ( Vector2 Pos  ){
						if(!IsTutorialComplete()){
							if(HelpClose.GetScreenRect().Contains(Pos) || HelpOk.GetScreenRect().Contains(Pos)){
							if(HelpPop.gameObject.activeInHierarchy){
							// Reached only while the tutorial is incomplete, so the else path
							// runs. It stores tutorialIndex 1, which unlocks movement in Update,
							// resets the timer, sets tCount to 1 and starts the countdown.
							if(IsTutorialComplete()|| GameHandler.Instance.tCount == 0){
								
								HelpObj.gameObject.SetActive(false);
								if(IsTutorialComplete()){
									UnityEngine.Time.timeScale = 1f;
									print("in if okbtn");
								}else{
									ShowTutorial(false);
									PlayerPrefs.SetInt("tutorialIndex",1);
									TimeManager.ResetTimer();
									GameHandler.Instance.tCount =1;
									SetToAnimation(GameHandler.Instance.tCount);
									StartCountDown =1;
									print("else okbtn");
								}
								
								isPopUpEnable = false;
								defaultTaskon =1;
								
							}
							}
						}
			}
		// Pressing attack at tutorial step 4 advances GameHandler's tCount to 5.
		if(AttackButtn.GetScreenRect().Contains(Pos) && GameHandler.Instance && GameHandler.Instance.tCount ==4 &&!IsTutorialComplete()){
				GameHandler.Instance.tCount = 5;
				SetToAnimation(GameHandler.Instance.tCount);
		}
		// Close buttons act only while the task panel is shown. Before the tutorial is done they
		// hide the help group but leave the panel up. Afterwards they hide the panel, restore
		// time, start the countdown and, on Level2, start the MotorBoat's animator and sound.
		if(ClosePopUp.GetScreenRect().Contains(Pos) || TaskClose.GetScreenRect().Contains(Pos))
					{ 
						if(TaskObjs.activeInHierarchy)
						{		
							print("close clicked");
							if(!IsTutorialComplete()){
								HelpObj.gameObject.SetActive(false); 
								if(IsTutorialComplete()){
									UnityEngine.Time.timeScale = 1f;
								}
								isPopUpEnable = false;
								defaultTaskon =0;
								 
								print("close if");
							}else{
								TaskObjs.SetActive(false);
								if(IsTutorialComplete()){
									UnityEngine.Time.timeScale = 1f;
								}						
								isPopUpEnable = false;
								defaultTaskon =1;
								
								StartCountDown = 1;

								print("close else");

								if(Application.loadedLevelName == "Level2"){
									GameObject.Find("MotorBoat").GetComponent<Animator>().enabled = true;
		                           	GameObject.Find("MotorBoat").GetComponent<AudioSource>().Play();
		                            }
							}
						}
					}
				
	}
	void ResetJump ()//resets the jump state and vector3 to zero after jump
	{
		Jumping = false;
		Attacking = false;
		JumpDir = new Vector3(0,0,0);
	}

	/// <summary>
	/// Marks task tindex done ("1") once its count reaches its target and fades in the matching
	/// ring, e.g. tindex 0 lights GreenRing1. Callers invoke it only while the flag is "0", so the
	/// level completes in the call that sets the last of the four flags.
	/// </summary>
	void SetToTaskHandler(int tindex,int missionTask, int totalTask){

		if(missionTask >= totalTask){
						TaskHandler.Instance.TASK[tindex] = "1";
						iTween.FadeTo(GameObject.Find("GreenRing"+ (tindex+1)).gameObject, 
									  iTween.Hash("alpha", 1f, "time", 0.1f, "delay", 0f,"easetype", iTween.EaseType.easeOutBack));
		}

		if(TaskHandler.Instance.TASK[0].Equals("1") && TaskHandler.Instance.TASK[1].Equals("1")
		 && TaskHandler.Instance.TASK[2].Equals("1") && TaskHandler.Instance.TASK[3].Equals("1")){

			GameManager.Instance.SetToLevelCompleteState();
			Debug.Log("LevelComplete");
			}

		}

	/// <summary>
	/// While the first task is open, each call adds one kill toward it.
	/// </summary>
	public void  EnemyKill (){

		if(TaskHandler.Instance.TASK[0].Equals("0")){
					TaskHandler.Instance.mtFrist++;
			SetToTaskHandler(0,TaskHandler.Instance.mtFrist,TaskHandler.Instance.mFrist);
		}
	}

	/// <summary>
	/// Scoring tags are swapped for "ObjNoScore" tags after the first hit, so later hits on the
	/// same body only push it and play a sound.
	/// </summary>
	void OnCollisionEnter (Collision ObjBody   ){
		switch(ObjBody.gameObject.tag){
			
			case "Objects":
				if(TaskHandler.Instance.TASK[2].Equals("0")){
					TaskHandler.Instance.mtThird++;
					SetToTaskHandler(2,TaskHandler.Instance.mtThird,TaskHandler.Instance.mThird);
				}
				iTween.Stop(ScorePop.gameObject);
				ScorePopColor.a = 1f;
				ScorePop.text = string.Empty;
				ScorePop.transform.position = new Vector2(0.5f,0.4f);
				// Random.Range with ints excludes the upper bound, so points are 10, 20 or 30.
				int points = 10*Random.Range(1,4);
				ScorePop.text ="+" + points;
				if(ObjBody.rigidbody){
					ObjBody.rigidbody.AddForce(new Vector3(MoveDir.x,MoveDir.y+10,MoveDir.z)*40);
				}
				PlayerPrefs.SetInt( "LevelScore",PlayerPrefs.GetInt("LevelScore")+points);
				Invoke("ResetSCorePop",2.1f);
				ObjBody.gameObject.tag = "ObjNoScore";
				AudioSource.PlayClipAtPoint (Resources.Load("HitMuliple") as AudioClip, GameObject.FindWithTag ("MainCamera").transform.position);
			break;
			case "Boat":
				if(TaskHandler.Instance.TASK[1].Equals("0")){
					TaskHandler.Instance.mtSecond +=1;
					 SetToTaskHandler(1,TaskHandler.Instance.mtSecond,TaskHandler.Instance.mSecond);
				}
				iTween.Stop(ScorePop.gameObject);
				ScorePopColor.a = 1f;
				ScorePop.text = string.Empty;
				ScorePop.transform.position = new Vector2(0.5f,0.4f);
				points = 10*Random.Range(1,4);
				ScorePop.text ="+" + points;
				if(ObjBody.rigidbody){
				// Random.Range(6,6) returns 6, so the push is six times the vector.
				ObjBody.rigidbody.AddForce(new Vector3(MoveDir.x,MoveDir.y+10,MoveDir.z) * Random.Range(6,6));
				}
				PlayerPrefs.SetInt( "LevelScore",PlayerPrefs.GetInt("LevelScore")+points);
				 Invoke("ResetSCorePop",2.1f);
				ObjBody.gameObject.tag = "ObjNoScore";
			break;
			case "Ball":
				if(TaskHandler.Instance.TASK[3].Equals("0")){
					TaskHandler.Instance.mtFourth++;
					SetToTaskHandler(3,TaskHandler.Instance.mtFourth,TaskHandler.Instance.mFourth);
				}
				AudioSource.PlayClipAtPoint (Resources.Load("HitMuliple") as AudioClip, GameObject.FindWithTag ("MainCamera").transform.position);
					iTween.Stop(ScorePop.gameObject);
				ScorePopColor.a = 1f;
				ScorePop.text = string.Empty;
				ScorePop.transform.position = new Vector2(0.5f,0.4f);
				 points = 10*Random.Range(1,4);
				ScorePop.text ="+" + points;
				if(ObjBody.rigidbody){
				ObjBody.rigidbody.AddForce(new Vector3(MoveDir.x,MoveDir.y+6,MoveDir.z) * Random.Range(50,70));
				}
				PlayerPrefs.SetInt( "LevelScore",PlayerPrefs.GetInt("LevelScore")+points);
				 Invoke("ResetSCorePop",2.1f);
				ObjBody.gameObject.tag = "ObjNoScore";
			break;
			case "EmptyBoat":
				print("Empty Boat Collided");
				if(TaskHandler.Instance.TASK[1].Equals("0")){
					TaskHandler.Instance.mtSecond +=1;
					 SetToTaskHandler(1,TaskHandler.Instance.mtSecond,TaskHandler.Instance.mSecond);
				}
				AudioSource.PlayClipAtPoint (Resources.Load("HitMuliple") as AudioClip, GameObject.FindWithTag ("MainCamera").transform.position);
					iTween.Stop(ScorePop.gameObject);
				ScorePopColor.a = 1f;
				ScorePop.text = string.Empty;
				ScorePop.transform.position = new Vector2(0.5f,0.4f);
				points = 10*Random.Range(1,4);
				ScorePop.text ="+" + points;
				if(ObjBody.rigidbody){
				ObjBody.rigidbody.AddForce(new Vector3(MoveDir.x,MoveDir.y+10,MoveDir.z) * Random.Range(6,6));
				}
				PlayerPrefs.SetInt( "LevelScore",PlayerPrefs.GetInt("LevelScore")+points);
				 Invoke("ResetSCorePop",2.1f);
				// Gets its own retag so later hits use the weaker sixfold push below.
				ObjBody.gameObject.tag = "ObjNoScore_EmptyBoat";
				
			break;
			
			// Plays blood at the bullet and removes it. Health drops by 5, and the bar width is
			// 2.12 per point, e.g. 95 health gives 201.4 reference pixels.
			case "Bullet":
			EnemyBlood1.startLifetime = 0.5f;
				EnemyBlood1.transform.position = ObjBody.transform.position;
				EnemyBlood1.Play();
				Destroy(ObjBody.gameObject);
				Health-= 5;

				GuiTextureSizer(HealthBar, 2.12f*Health, 26f);
			break;

			case "ObjNoScore":
				if(ObjBody.rigidbody){
				ObjBody.rigidbody.AddForce(new Vector3(MoveDir.x,MoveDir.y+6,MoveDir.z) * Random.Range(50,70));
				}
				AudioSource.PlayClipAtPoint (Resources.Load("HitMuliple") as AudioClip, GameObject.FindWithTag ("MainCamera").transform.position);
			break;

			case "ObjNoScore_EmptyBoat":
				if(ObjBody.rigidbody){
				ObjBody.rigidbody.AddForce(new Vector3(MoveDir.x,MoveDir.y+6,MoveDir.z) * Random.Range(6,6));
				}
				AudioSource.PlayClipAtPoint (Resources.Load("HitMuliple") as AudioClip, GameObject.FindWithTag ("MainCamera").transform.position);
			break;
		
			// Removes the boat's rigidbody and stops its animator. After 0.8 seconds UpdateHealth
			// sets Health to 0, which Update turns into the fail scene.
			case "MotorBoat":
				EnemyBlood1.transform.position = new Vector3(transform.position.x,transform.position.y+2f,transform.position.z);
				EnemyBlood1.Play();
				Destroy(ObjBody.rigidbody);
				ObjBody.gameObject.GetComponent<Animator>().enabled = false;
				Invoke("UpdateHealth",0.8f);
			break;
			
		}
	}
	void UpdateHealth(){
		Health = 0;
		GuiTextureSizer(HealthBar, 2.12f*Health, 26f);
	}
	/// <summary>
	/// Water and ground flags are kept mutually exclusive. Touching Objects or Boat adds an upward
	/// push of 10 to 14 each physics step while contact lasts.
	/// </summary>
	void OnCollisionStay (Collision hit   ){

		if(!inWater && hit.gameObject.tag == "Water")
		{
			inWater = true;
			onGround = false;
		}
		if(!onGround && hit.gameObject.tag == "Ground")
		{
			inWater = false;
			onGround = true;
		}

		if (hit.gameObject.tag == "Objects" || hit.gameObject.tag == "Boat")
		{
			hit.rigidbody.AddForce(new Vector3(MoveDir.x, MoveDir.y+Random.Range(10,15), MoveDir.z));
			Debug.Log("Force added");
		}
	}
	void OnTriggerStay (Collider other)
	{
		
		if(other.gameObject.tag == "WaterTop" && !StillInWater){
			StillInWater = true;
		}
		
	}
	void OnTriggerExit (Collider other)
	{
		
		if(other.gameObject.tag == "WaterTop" && StillInWater){
			StillInWater = false;
			Debug.Log("Oncomplete Ground");
		}
	}
	/// <summary>
	/// The re-entry sound plays only when falling faster than 0.9 units per second, as when landing
	/// from a jump.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.tag == "WaterTop"){
			if(GetComponent<Rigidbody>().velocity.y < -0.9f){
				AudioSource.PlayClipAtPoint (Resources.Load("SHARK BACK INTO WATER") as AudioClip, GameObject.FindWithTag ("MainCamera").transform.position);
			}
		}
	}
	/// <summary>
	/// Shows the help group and fade, and moves the tutorial text; time is frozen only when the
	/// tutorial already counts as complete.
	/// </summary>
	void WaitForHelp(){
			
		isPopUpEnable = true;
		HelpObj.gameObject.SetActive(true);
		if(IsTutorialComplete()){
			UnityEngine.Time.timeScale = 0f;
			print("timescale 0");
		}
		
		ShowTutorial(true);
		GameManager.Instance.tutorialText.transform.localPosition = new Vector3(0.4f,0f,25f);
	}
	/// <summary>
	/// Shows the task panel and, once the tutorial is complete, freezes time; a task close button
	/// restores timeScale to 1.
	/// </summary>
	void PauseforTask(){
		
		isPopUpEnable = true;
		TaskObjs.SetActive(true);
		if(IsTutorialComplete()){
			UnityEngine.Time.timeScale = 0f;
		}
		Debug.Log("Pause for Task");
	}

	/// <summary>
	/// Queued 2.1 seconds after each scoring hit; clears the text and position but leaves the alpha
	/// to Update.
	/// </summary>
	void ResetSCorePop ()
	{
			ScorePop.text = string.Empty;
			ScorePop.transform.position = new Vector2(0.5f,0.4f);
	}
	/// <summary>
	/// Scales each axis separately by screen size over the reference size. For example, 100x100 on
	/// 1920x1080 becomes 150x135, so shapes stretch when the screen ratio differs from 1280x800.
	/// </summary>
	void GuiTextureSizer(GUITexture guiTexture, float textureWidth, float textureHeight )
	{
		guiTexture.pixelInset = new Rect(
				0,											//X
				0,											//Y
				Screen.width * (textureWidth/buildTexPageWidth) ,	//Width
				Screen.height * (textureHeight/buildTexPageHeight) //Height
			);
		
	}
}
