/*
 * Runs a level's intro dialogue. It hides gameplay UI behind a loading screen, then types
 * localized dialogue lines one per Next press, and at the end restores the hidden UI and hands
 * control back. Awake shows Loading and mutes the ControlFreak canvas. Start schedules
 * AfterLoading, which hides ObjectWhichYouWantToDisable and types the first line through the
 * TypeWriterEffect on the same object. NextButton advances Counter, and past the last entry of
 * Text it does much the same restore work as DeativeTextCutscene; a timer fires that method
 * instead when DeactiveCustsceneAutomaticaly is set. The level comes from the LevelSelected
 * PlayerPrefs key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class DialogueHandling : MonoBehaviour
{

	/// <summary>
	/// ImageObj, HeadingObj and NextButtonObj each need an Animation component holding the clips
	/// named in OnAnimation and OffAnimation; TextObj needs both a Text and a Localize component.
	/// </summary>
	public GameObject ImageObj, TextObj, NextButtonObj, HeadingObj;
	public GameObject CameraObjPos;
	public GameObject ControlFreakCanvas,MainCameraObj;
	private bool Write = true;
	/// <summary>
	/// Only the length of this array and the slot at Counter are used: each shown slot is
	/// overwritten with a localized string before it is typed, so the inspector contents only
	/// decide how many lines the dialogue has.
	/// </summary>
	public string[] Text;
	/// <summary>
	/// Index of the line on screen; it starts at 0 and is only ever increased, by NextButton.
	/// </summary>
	[HideInInspector]
	public int Counter;                     // editor stuff
	/// <summary>
	/// Fetched in AfterLoading, so NextButton must not run before AfterLoading has.
	/// </summary>
	TypeWriterEffect typeWriter;

	/// <summary>
	/// Hidden while the dialogue runs and restored afterwards. Two names are handled specially
	/// instead of being deactivated: MiniMapCanvas2D is faded through its CanvasGroup, and
	/// RCCCanvas only has its Gas, Brake, Right, Left and Steering Wheel images made transparent.
	/// </summary>
	public GameObject[] ObjectWhichYouWantToDisable;
	public GameObject[] ObjectWhichYouWantToEnable;

	public Sprite OkTexture;
	public LayerMask Everything;
	public LayerMask Nothing;
	public GameObject Loading;
	public GameObject JeepTarget;
	public GameObject Minimap;
	/// <summary>
	/// When assigned, Start stops the cutscene, destroys its parent and starts the dialogue without
	/// the 3-second loading wait.
	/// </summary>
	public PlayableDirector Cutscene;
	public bool DeactiveCustsceneAutomaticaly;
	/// <summary>
	/// Seconds after Start before the automatic finish. Inside this class the name Time refers to
	/// this field and hides UnityEngine.Time.
	/// </summary>
	public float Time;
	public GameObject BasicCam;
	/// <summary>
	/// The singleton is assigned in Awake so other scripts can reach it from their own Start. The
	/// ControlFreak canvas is made invisible and unclickable (raycaster off, alpha 0) until the
	/// dialogue ends.
	/// </summary>
	void Awake()
	{

		// When you use singtones we can use its objs easily in other scripts.
		Instance = this;
		Loading.gameObject.SetActive(true);
		if(ControlFreakCanvas){
			ControlFreakCanvas.GetComponentInChildren<GraphicRaycaster>().enabled = false;
			ControlFreakCanvas.GetComponentInChildren<CanvasGroup>().alpha = 0;
		}
	}
	/// <summary>
	/// Holds whichever instance ran Awake last.
	/// </summary>
	public static DialogueHandling Instance;

	void Start()
	{

		if(Cutscene){

			Cutscene.Stop();
			
			// A zero-delay Invoke defers AfterLoading until Start has returned, instead of calling
			// it inline.
			Invoke("AfterLoading",0);

			// Everything under the cutscene's parent is destroyed along with it.
			Destroy(Cutscene.transform.parent.gameObject);
			// Level 2 also hides Env2, so TempGameManager.Instance must exist for that level.
			if(PlayerPrefs.GetInt("LevelSelected")==2){
				TempGameManager.Instance.Env2.gameObject.SetActive(false);
			}
		}else{
				// Without a cutscene the Loading screen stays up for 3 seconds.
				Invoke("AfterLoading",3);
			}
		
		// Child 0 stays hidden until AfterLoading re-enables it.
		transform.GetChild(0).gameObject.SetActive(false);

		if(DeactiveCustsceneAutomaticaly){
			// DeativeTextCutscene is cancelled again if NextButton finishes the dialogue first, so
			// the restore steps don't run twice.
			Invoke("DeativeTextCutscene",Time);
		  }
		Invoke("BasicCamOpen",0.5f);
		// Deactivating and reactivating the camera object makes its components run OnDisable and
		// then OnEnable.
		MainCameraObj.gameObject.SetActive(false);
		MainCameraObj.gameObject.SetActive(true);

	}
	public GameObject CutscenePathEnable;

	/// <summary>
	/// Does the same off-then-on toggle for BasicCam, half a second after Start; it does nothing
	/// when none is assigned.
	/// </summary>
	void BasicCamOpen(){
		if(BasicCam){
			BasicCam.gameObject.SetActive(false);
            BasicCam.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Ends the dialogue without a Next press. It shows the tutorial and lets it take joystick
	/// input, calls DisableEnemiesFunc, hides the dialogue's root, and reverses what AfterLoading
	/// did to each entry. Both singletons are checked for null, so scenes without a tutorial or an
	/// enemy disabler still work.
	/// </summary>
	void DeativeTextCutscene(){

		if(TutorialHandling.Instance!=null){
					TutorialHandling.Instance.ParentTutorialObj.gameObject.SetActive(true);
					TutorialHandling.Instance.MoveTheJoystick=true;
				}


		if(DisableEnemies.Instance!=null){
					DisableEnemies.Instance.DisableEnemiesFunc();
				}

		// Hides this object's grandparent, so this component must sit two levels below the
		// dialogue root.
		transform.parent.parent.gameObject.SetActive(false);
		// Enabling the Objects
		for (int i = 0; i < ObjectWhichYouWantToDisable.Length; i++)
		{
				if(ObjectWhichYouWantToDisable[i]!=null){
					// Reverses AfterLoading entry by entry: MiniMapCanvas2D goes back to alpha 1,
					// the five RCCCanvas control images go back to full alpha, ChooseYourControl
					// is activated, and any other entry is reactivated.
					if(ObjectWhichYouWantToDisable[i].gameObject.name=="MiniMapCanvas2D"){
						ObjectWhichYouWantToDisable[i].GetComponent<CanvasGroup>().alpha=1;
					}else if(ObjectWhichYouWantToDisable[i].gameObject.name=="RCCCanvas"){

							for (int a = 0; a < ObjectWhichYouWantToDisable[i].transform.childCount; a++)
							{
								if(ObjectWhichYouWantToDisable[i].transform.GetChild(a).gameObject.name=="Gas" || ObjectWhichYouWantToDisable[i].transform.GetChild(a).gameObject.name=="Brake" ||  ObjectWhichYouWantToDisable[i].transform.GetChild(a).gameObject.name=="Right" ||  ObjectWhichYouWantToDisable[i].transform.GetChild(a).gameObject.name=="Left" ||  ObjectWhichYouWantToDisable[i].transform.GetChild(a).gameObject.name=="Steering Wheel"){
										Color c = ObjectWhichYouWantToDisable[i].transform.GetChild(a).GetComponent<Image>().color;
										c.a=1;
										ObjectWhichYouWantToDisable[i].transform.GetChild(a).GetComponent<Image>().color=c;
								}else if(ObjectWhichYouWantToDisable[i].transform.GetChild(a).gameObject.name=="ChooseYourControl"){
										ObjectWhichYouWantToDisable[i].transform.GetChild(a).gameObject.SetActive(true);
								}
							}
						}else{
							ObjectWhichYouWantToDisable[i].gameObject.SetActive(true);
						}
						// These steps sit inside the per-entry loop, so an empty or all-null list
						// leaves the ControlFreak canvas hidden, CutsceneOver unset and the far
						// clip plane unchanged.
						if(ControlFreakCanvas){
							ControlFreakCanvas.GetComponentInChildren<GraphicRaycaster>().enabled = true;
						}

						TempGameManager.CutsceneOver=true;

						if(ControlFreakCanvas){
							ControlFreakCanvas.GetComponentInChildren<CanvasGroup>().alpha = 1;
						}
						// This automatic path sets the far clip plane to 150; the Next path sets
						// it to 110.
						MainCameraObj.GetComponent<Camera>().farClipPlane=150;
						
						
				}
		}
	}


	/// <summary>
	/// Ends the loading phase. It shows child 0, hides Loading, turns on CutscenePathEnable if one
	/// is set, hides the gameplay UI, then plays the intro animations and types the first line. A
	/// TypeWriterEffect must be on this same object.
	/// </summary>
	void AfterLoading()
	{
		
		transform.GetChild(0).gameObject.SetActive(true);
		Loading.gameObject.SetActive(false);
		if(CutscenePathEnable){
			CutscenePathEnable.gameObject.SetActive(true);
		}
		
		// Disabling the Objects
		for (int i = 0; i < ObjectWhichYouWantToDisable.Length; i++)
		{
				if(ObjectWhichYouWantToDisable[i]!=null){
					if(ObjectWhichYouWantToDisable[i].gameObject.name=="MiniMapCanvas2D"){
						// Faded to alpha 0 rather than deactivated, so the restore steps can fade
						// it back.
						ObjectWhichYouWantToDisable[i].GetComponent<CanvasGroup>().alpha=0;
					}else if(ObjectWhichYouWantToDisable[i].gameObject.name=="RCCCanvas"){

							for (int a = 0; a < ObjectWhichYouWantToDisable[i].transform.childCount; a++)
							{
								// The five named control images become fully transparent but stay
								// active. Unlike the restore path, ChooseYourControl is not
								// touched here.
								if(ObjectWhichYouWantToDisable[i].transform.GetChild(a).gameObject.name=="Gas" || ObjectWhichYouWantToDisable[i].transform.GetChild(a).gameObject.name=="Brake" ||  ObjectWhichYouWantToDisable[i].transform.GetChild(a).gameObject.name=="Right" ||  ObjectWhichYouWantToDisable[i].transform.GetChild(a).gameObject.name=="Left" ||  ObjectWhichYouWantToDisable[i].transform.GetChild(a).gameObject.name=="Steering Wheel"){
										Color c = ObjectWhichYouWantToDisable[i].transform.GetChild(a).GetComponent<Image>().color;
										c.a=0;
										ObjectWhichYouWantToDisable[i].transform.GetChild(a).GetComponent<Image>().color=c;
								}
							}
						}else{
							ObjectWhichYouWantToDisable[i].gameObject.SetActive(false);
						}
				}
		}


		OnAnimation();
		typeWriter = GetComponent<TypeWriterEffect>();
		// Counter is still 0 here, so slot 0 receives the level's opening line.
		Text[Counter]= BeforeNextLocalization();

		typeWriter.ShowText(Text[Counter],TextObj.GetComponent<Text>());
		// localization
		StringForSpeaking();


	}

	public void StringForSpeaking(){
		if(Localize.currentLanguage =="English")   // Speaking Language  (audio)
		{
		}
		
	}
	
	
	public void NextButton()
	{
		Counter++;


		
		// There are 3 mission in some levels ,so if we dec the next button then read the dialogue for 3 times
		
		if (Counter < Text.Length)
		{
			// Camera collision is off while the camera moves to the next dialogue position, and is
			// switched back on when the dialogue finishes.
			MainCameraObj.GetComponent<CameraCollision>().enabled=false; 
			CameraObjPos.GetComponent<CameraPositioningAccordingToDialogue>().NextPosition();
			OffAnimation();
			// The image and heading slide out and return one second later; the Next button only
			// reappears when the typewriter finishes the new line.
			Invoke("OnAnimation",1.0f);
			// The key depends on the level and, for levels 3 and 4, also on Counter.
			Text[Counter]= AfterNextLocalization();
			typeWriter.ShowText(Text[Counter],TextObj.GetComponent<Text>());
			StringForSpeaking();
		}else{
			//finish the tutorial
			MainCameraObj.GetComponent<CameraCollision>().enabled=true; 
			// Stops the pending automatic finish from repeating the restore steps.
			CancelInvoke("DeativeTextCutscene");

				if(TutorialHandling.Instance!=null){
					TutorialHandling.Instance.ParentTutorialObj.gameObject.SetActive(true);
					TutorialHandling.Instance.MoveTheJoystick=true;
				}


				if(DisableEnemies.Instance!=null){
					DisableEnemies.Instance.DisableEnemiesFunc();
				}

				// Same restore sequence as DeativeTextCutscene, apart from the camera handling at
				// the end.
				transform.parent.parent.gameObject.SetActive(false);

				// Enabling the Objects
				for (int i = 0; i < ObjectWhichYouWantToDisable.Length; i++)
				{
					
						if(ObjectWhichYouWantToDisable[i]!=null){

							if(ObjectWhichYouWantToDisable[i].gameObject.name=="MiniMapCanvas2D"){
								ObjectWhichYouWantToDisable[i].GetComponent<CanvasGroup>().alpha=1;
							}else if(ObjectWhichYouWantToDisable[i].gameObject.name=="RCCCanvas"){

									for (int a = 0; a < ObjectWhichYouWantToDisable[i].transform.childCount; a++)
									{
										if(ObjectWhichYouWantToDisable[i].transform.GetChild(a).gameObject.name=="Gas" || ObjectWhichYouWantToDisable[i].transform.GetChild(a).gameObject.name=="Brake" ||  ObjectWhichYouWantToDisable[i].transform.GetChild(a).gameObject.name=="Right" ||  ObjectWhichYouWantToDisable[i].transform.GetChild(a).gameObject.name=="Left" ||  ObjectWhichYouWantToDisable[i].transform.GetChild(a).gameObject.name=="Steering Wheel"){
												Color c = ObjectWhichYouWantToDisable[i].transform.GetChild(a).GetComponent<Image>().color;
												c.a=1;
												ObjectWhichYouWantToDisable[i].transform.GetChild(a).GetComponent<Image>().color=c;
										}else if(ObjectWhichYouWantToDisable[i].transform.GetChild(a).gameObject.name=="ChooseYourControl"){
												ObjectWhichYouWantToDisable[i].transform.GetChild(a).gameObject.SetActive(true);
										}
									}
								}else{
									ObjectWhichYouWantToDisable[i].gameObject.SetActive(true);
								}
						if(ControlFreakCanvas){
							ControlFreakCanvas.GetComponentInChildren<GraphicRaycaster>().enabled = true;
						}

						
						TempGameManager.CutsceneOver=true;

						if(ControlFreakCanvas){
							ControlFreakCanvas.GetComponentInChildren<CanvasGroup>().alpha = 1;
						}
						// The final localPosition write wins, leaving the camera at its parent's
						// origin with world-aligned rotation.
						if(MainCameraObj){
							MainCameraObj.GetComponent<Camera>().farClipPlane=110;
							MainCameraObj.transform.position=Vector3.zero;
							MainCameraObj.transform.rotation=Quaternion.identity;
							MainCameraObj.transform.localPosition=Vector3.zero;
						}
						
				}
				}
		}
		// Fires on the press that reaches the last line. With a single entry in Text, Counter
		// jumps from 0 to 1 and the label never changes.
		if (Counter == Text.Length-1)
		{
			Invoke("ChangeTexture",1);
		}
		// Runs on every press, whether or not the dialogue has finished.
		if(ControlFreakCanvas){
			ControlFreakCanvas.gameObject.SetActive(false);
			ControlFreakCanvas.gameObject.SetActive(true);
		}
			if(FreeCameraLook.Instance!=null){
		FreeCameraLook.Instance.TutorialLevelTarget();
	}
		
	}
	/// <summary>
	/// Needs a Localize component on NextButtonObj or one of its children.
	/// </summary>
	void ChangeTexture(){
		NextButtonObj.GetComponentInChildren<Localize>().LocalizeText("ok");
	}

	public void OnAnimation()
	{
		ImageObj.GetComponent<Animation>().Play("ImageOn");
		HeadingObj.GetComponent<Animation>().Play("HeadingOn");
	}
	public void OffAnimation()
	{
		ImageObj.GetComponent<Animation>().Play("ImageOff");
		NextButtonObj.GetComponent<Animation>().Play("NextOff");
		HeadingObj.GetComponent<Animation>().Play("HeadingOff");
	}

	/// <summary>
	/// Maps LevelSelected 1 to 31 to that level's opening key and returns the text Localize gives
	/// for it. Any other value, including 0 when the key was never saved, yields a single space. A
	/// new level needs a branch here and in AfterNextLocalization.
	/// </summary>
	public string BeforeNextLocalization()
	{

		if(PlayerPrefs.GetInt("LevelSelected")==1){
			return TextObj.GetComponent<Localize>().LocalizeText("leveloo");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==2){
			return TextObj.GetComponent<Localize>().LocalizeText("levelto");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==3){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltro");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==4){
			return TextObj.GetComponent<Localize>().LocalizeText("levelfo");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==5){
			return TextObj.GetComponent<Localize>().LocalizeText("levelfio");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==6){
			return TextObj.GetComponent<Localize>().LocalizeText("levelso");

		}
		else if(PlayerPrefs.GetInt("LevelSelected")==7){
			return TextObj.GetComponent<Localize>().LocalizeText("levelseo");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==8){
			return TextObj.GetComponent<Localize>().LocalizeText("leveleo");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==9){
			return TextObj.GetComponent<Localize>().LocalizeText("levelno");

		}
		else if(PlayerPrefs.GetInt("LevelSelected")==10){
			return TextObj.GetComponent<Localize>().LocalizeText("levelteo");

		}
		else if(PlayerPrefs.GetInt("LevelSelected")==11){
			return TextObj.GetComponent<Localize>().LocalizeText("levelelo");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==12){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwo");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==13){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltho");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==14){
			return TextObj.GetComponent<Localize>().LocalizeText("levelforo");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==15){
			return TextObj.GetComponent<Localize>().LocalizeText("levelfifo");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==16){
			return TextObj.GetComponent<Localize>().LocalizeText("levelsixo");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==17){
			return TextObj.GetComponent<Localize>().LocalizeText("levelsevo");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==18){
			return TextObj.GetComponent<Localize>().LocalizeText("leveleigo");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==19){
			return TextObj.GetComponent<Localize>().LocalizeText("levelnino");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==20){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwto");
		}else if(PlayerPrefs.GetInt("LevelSelected")==21){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwtoo");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==22){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwtto");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==23){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwttro");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==24){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwtfro");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==25){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwtfio");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==26){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwtsio");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==27){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwtseo");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==28){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwteio");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==29){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwtnio");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==30){
			return TextObj.GetComponent<Localize>().LocalizeText("levelfortyo");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==31){
			return TextObj.GetComponent<Localize>().LocalizeText("levelfortyto");
		}else{
			return " ";
		}

	}
	/// <summary>
	/// Picks the key for every line after the first. Most levels use one key whatever Counter is,
	/// so each later line repeats the same text. Levels 3 and 4 use one key at Counter 1 and
	/// another for later lines. Example: level 3 with four entries types the opening key, then
	/// leveltrt, then levelttt twice.
	/// </summary>
	public string AfterNextLocalization()
	{

		if(PlayerPrefs.GetInt("LevelSelected")==1){
			return TextObj.GetComponent<Localize>().LocalizeText("levelot");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==2){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltt");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==3){
			if(Counter==1){
				return TextObj.GetComponent<Localize>().LocalizeText("leveltrt");
			}else{
				return TextObj.GetComponent<Localize>().LocalizeText("levelttt");
			}
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==4){
			if(Counter==1){
				return TextObj.GetComponent<Localize>().LocalizeText("levelfot");
			}else{
				return TextObj.GetComponent<Localize>().LocalizeText("levelfott");
			}
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==5){
			return TextObj.GetComponent<Localize>().LocalizeText("levelfit");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==6){
			return TextObj.GetComponent<Localize>().LocalizeText("levelst");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==7){
			return TextObj.GetComponent<Localize>().LocalizeText("levelset");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==8){
			return TextObj.GetComponent<Localize>().LocalizeText("levelet");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==9){
			return TextObj.GetComponent<Localize>().LocalizeText("levelnt");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==10){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltet");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==11){
			return TextObj.GetComponent<Localize>().LocalizeText("levelelt");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==12){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwt");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==13){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltht");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==14){
			return TextObj.GetComponent<Localize>().LocalizeText("levelfort");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==15){
			return TextObj.GetComponent<Localize>().LocalizeText("levelfift");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==16){
			return TextObj.GetComponent<Localize>().LocalizeText("levelsixt");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==17){
			return TextObj.GetComponent<Localize>().LocalizeText("levelsevt");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==18){
			return TextObj.GetComponent<Localize>().LocalizeText("leveleigt");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==19){
			return TextObj.GetComponent<Localize>().LocalizeText("levelnint");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==20){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwtt");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==21){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwtot");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==22){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwttt");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==23){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwttrt");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==24){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwtfrt");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==25){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwtfit");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==26){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwtsit");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==27){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwtset");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==28){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwteit");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==29){
			return TextObj.GetComponent<Localize>().LocalizeText("leveltwtnit");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==30){
			return TextObj.GetComponent<Localize>().LocalizeText("levelfortyt");
		}
		else if(PlayerPrefs.GetInt("LevelSelected")==31){
			return TextObj.GetComponent<Localize>().LocalizeText("levelfortytt");
		}else{
			return " ";
		}
	}
}
