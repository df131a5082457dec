/*
 * Runs a two-card stage carousel. Two button objects take turns at the center. Each Previous or
 * Next press moves a shared static Counter and loads the new stage into the card that is off
 * center: its sprite, child 3 state, localized caption and chapter number. Slide animations then
 * swap the two cards. Start picks the opening stage from the highest LevelNCompleted PlayerPrefs
 * flag and sets the arrows for the ends of the range. State lives in Counter plus two booleans
 * that record which card is centered, and LevelButtonHandling must run before those booleans flip,
 * because it writes into the card that is not yet centered. The chapter number is written 0.4 s
 * after each change through Invoke, and the arrow images fade out for one second after every
 * press.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;
/// <summary>
/// Both cards must share one child layout: child 0 holds an Image for the stage sprite, child 1 a
/// Text with a Localize component for the caption, child 2 a child whose Text shows the chapter
/// number, and child 3 an object that LockUnlockHandling shows or hides. A TypeWriterEffect must
/// sit on the same GameObject as this script, since Start fetches it from there and every caption
/// change goes through it.
/// </summary>
public class StagesSelectionWithAnimation : MonoBehaviour {
	/// <summary>
	/// The two cards that trade places. Each needs an Animation component with clips named
	/// CenterToLeft, RightToCenter, CenterToRight and LeftToCenter, because the press handlers
	/// start those clips by name.
	/// </summary>
	public GameObject FirstButton;
	public GameObject SecondButton;
	/// <summary>
	/// Stage sprites indexed by Counter. Its Length sets the upper navigation bound: NextButtonFunc
	/// clamps Counter to Length - 1, and Start hides Next when Counter equals that value.
	/// StartFocusOnLevelNewlyActivated indexes it directly up to 31, so when Level31Completed is
	/// set the array needs at least 32 entries.
	/// </summary>
	public Sprite[] StagesTextures;
	/// <summary>
	/// Read only by StartFocusOnLevelNewlyActivated, by direct index, with entry 30 as the highest
	/// one read. Presses never touch it; their captions come from the Localize keys in
	/// SecondButtonLocalize and FirstButtonLocalize.
	/// </summary>
	public string[] StagesObjectiveText;
	/// <summary>
	/// The arrow objects. Each needs an Image component, because DeactiveButton and ActiveButton
	/// rewrite its color. They are shown or hidden as Counter reaches either end of the range.
	/// </summary>
	public GameObject PreviousButton;
	public GameObject NextButton;
	/// <summary>
	/// Static, so every instance and the Invoke-delayed NumberOfChaper share one value, and it
	/// survives scene changes. Start resets it through StartFocusOnLevelNewlyActivated. The press
	/// handlers keep it between 0 and StagesTextures.Length - 1.
	/// </summary>
	public static int Counter;
	/// <summary>
	/// Fetched once in Start. Each caption change calls its ShowText with the string and the target
	/// Text component.
	/// </summary>
	private TypeWriterEffect typeWriterEffect;

	bool Formation = true; //True means first button at center
	/// <summary>
	/// Formation decides which pair of animations a press plays, and FirstButtonAtCenter is what
	/// the loading code reads. Every branch of both press handlers sets the two to the same value,
	/// so they are always equal after a press. Both start true, so the first card opens centered.
	/// </summary>
	bool FirstButtonAtCenter = true;
	/// <summary>
	/// Order matters here. typeWriterEffect must be assigned before StartFocusOnLevelNewlyActivated
	/// calls ShowText, and Counter must be chosen by that method before the arrow checks below read
	/// it.
	/// </summary>
	void Start () {
		// GetComponent returns null when the GameObject has no TypeWriterEffect, and every later
		// ShowText call depends on this lookup.
		typeWriterEffect = GetComponent<TypeWriterEffect> ();
		StartFocusOnLevelNewlyActivated ();
		// These are two separate ifs. When Counter lies strictly between the ends, neither runs
		// and the arrows keep whatever active state the scene gave them. With a one-entry
		// StagesTextures, Counter 0 passes both, and the second if decides: Next hidden, Previous
		// shown.
		if (Counter == 0) {
			PreviousButton.gameObject.SetActive (false);
			NextButton.gameObject.SetActive (true);
		} if (Counter == (StagesTextures.Length - 1)) {
			NextButton.gameObject.SetActive (false);
			PreviousButton.gameObject.SetActive (true);
		}
	}
	/// <summary>
	/// Handler for the Previous arrow. It plays the click sound, sets the tutorial flag, fades the
	/// arrows, and decrements and clamps Counter. It then loads the incoming card and finally plays
	/// the animations. The load runs while FirstButtonAtCenter still describes the old layout, so
	/// the new stage lands on the card that is about to slide in from the right.
	/// </summary>
	public void PreviousButtonFunc()
	{
		// SoundEffectsHelper.Instance is used as a singleton and must be non-null whenever an
		// arrow is pressed.
		SoundEffectsHelper.Instance.ButtonClickSoundEffect ();
		// PlayerPrefs.GetInt returns 0 for a missing key, so the first press on a fresh install
		// stores 1. Later presses skip the write. LockUnlockHandling reads this flag when deciding
		// child 3 for stage index 1.
		if (UnityEngine.PlayerPrefs.GetInt ("SkipTutorial") != 1) {
			UnityEngine.PlayerPrefs.SetInt ("SkipTutorial", 1);
		} // This Function Will Skip Tutorial in Case User Go to Previous Levels
		// Hides both arrow images first. They come back 1 s later through the ActiveButton call
		// that DeactiveButton schedules.
		DeactiveButton ();
		Counter--;
		// Example: from Counter 1 the decrement gives 0, so Previous is hidden; from Counter 0 it
		// gives -1, which is clamped back to 0. In that second case the card swap and reload still
		// happen, and stage 0 is shown again on the other card.
		if (Counter < 1) {
			Counter = 0;
			PreviousButton.gameObject.SetActive (false);
			NextButton.gameObject.SetActive (true);
		} else {
			// Any value above 0 shows both arrows. The top end cannot be reached on this path,
			// because Counter has just dropped by one from a value at most Length - 1.
			PreviousButton.gameObject.SetActive (true);
			NextButton.gameObject.SetActive (true);
		}

		// Must run before the animation block. At this point FirstButtonAtCenter still names the
		// centered card, so LevelButtonHandling writes into the other one. Placed after the block,
		// it would load the new stage into the card that is sliding away.
		LevelButtonHandling (Counter);

		// With the first card centered, it leaves to the left and the freshly loaded second card
		// enters from the right; the else branch is the mirror. Afterwards both flags name the
		// card that is now centered.
		if (Formation) {
			FirstButtonAtCenter = false;
			// Animation.Play starts the named clip on the card's Animation component. The two Play
			// calls start together, so one card leaves while the other arrives.
			FirstButton.GetComponent<Animation> ().Play("CenterToLeft");
			SecondButton.GetComponent<Animation> ().Play("RightToCenter");
			Formation = false;
		} else {
			FirstButtonAtCenter = true;
			SecondButton.GetComponent<Animation> ().Play("CenterToLeft");
			FirstButton.GetComponent<Animation> ().Play("RightToCenter");
			Formation = true;
		}
	}
	/// <summary>
	/// Handler for the Next arrow, mirroring PreviousButtonFunc. It increments Counter with a clamp
	/// to the last sprite and loads the off-center card. It then plays the opposite animation pair:
	/// the centered card leaves to the right and the other enters from the left.
	/// </summary>
	public void NextButtonFunc()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect ();
		// Same tutorial flag write as in PreviousButtonFunc; a missing key reads as 0 and is set
		// to 1.
		if (UnityEngine.PlayerPrefs.GetInt ("SkipTutorial") != 1) {
			UnityEngine.PlayerPrefs.SetInt ("SkipTutorial", 1);
		} // This Function Will Skip Tutorial in Case User Go to Next Levels
		// Fades both arrows and schedules their return 1 s later, before Counter changes.
		DeactiveButton ();
		Counter++;
		// Example with 32 sprites: from 30 the increment gives 31, which equals Length - 1, so
		// Next hides; from 31 it gives 32, which is clamped back to 31. The >= test covers both
		// cases.
		if (Counter >= (StagesTextures.Length - 1)) {
			Counter = StagesTextures.Length - 1;
			NextButton.gameObject.SetActive (false);
			PreviousButton.gameObject.SetActive (true);
		} else {
			// Below the last index both arrows show. Counter is at least 1 here because it was
			// just incremented from a non-negative value.
			NextButton.gameObject.SetActive (true);
			PreviousButton.gameObject.SetActive (true);
		}

		// Same ordering rule as in PreviousButtonFunc: the load must see the pre-swap
		// FirstButtonAtCenter so it targets the card about to enter.
		LevelButtonHandling (Counter);

		// Formation false means the second card is centered. That card leaves to the right, the
		// first enters from the left, and both flags become true. The else branch moves the first
		// card out and sets both flags false.
		if (!Formation) {
			FirstButtonAtCenter = true;
			SecondButton.GetComponent<Animation> ().Play("CenterToRight");
			FirstButton.GetComponent<Animation> ().Play("LeftToCenter");
			Formation = true;
		} else {
			FirstButtonAtCenter = false;
			FirstButton.GetComponent<Animation> ().Play("CenterToRight");
			SecondButton.GetComponent<Animation> ().Play("LeftToCenter");
			Formation = false;
		}
	}
	/// <summary>
	/// Loads stage counter into whichever card is off center, as judged by FirstButtonAtCenter
	/// before the press handler flips it. It sets that card's child 3 state, schedules the chapter
	/// number and sets the sprite. It enables the incoming caption Text, disables the outgoing one,
	/// and starts the typewriter on the incoming caption. counter must be a valid StagesTextures
	/// index.
	/// </summary>
	void LevelButtonHandling(int counter)
	{
		// Runs first, while FirstButtonAtCenter still names the centered card, so the child 3
		// being toggled belongs to the incoming card.
		LockUnlockHandling (counter);
		// Invoke runs NumberOfChaper 0.4 s later by method name. That method reads the static
		// Counter at run time, not this parameter, so two quick presses schedule two calls that
		// both show the latest value.
		Invoke ("NumberOfChaper", 0.4f);
		// True means the first card is centered now, so the second card is the one off screen and
		// receives the new stage.
		if (FirstButtonAtCenter) {
			// The sprite index is the parameter itself. The press handlers clamp Counter before
			// passing it, so it stays inside StagesTextures.
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [counter];
			// Only the incoming card keeps an enabled caption Text. The outgoing card slides away
			// with its caption hidden.
			SecondButton.transform.GetChild (1).GetComponent<Text>().enabled =true;
			FirstButton.transform.GetChild (1).GetComponent<Text>().enabled =false; 
			// SecondButtonLocalize reads Counter, which equals counter here because both press
			// handlers pass Counter itself.
			typeWriterEffect.ShowText (SecondButtonLocalize (), SecondButton.transform.GetChild (1).GetComponent <Text> ());
		} else {
			// First card off center: the same steps aimed at FirstButton, with SecondButton's
			// caption disabled instead.
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [counter];
			FirstButton.transform.GetChild (1).GetComponent <Text>().enabled =true; 
			SecondButton.transform.GetChild (1).GetComponent <Text>().enabled =false;
			// FirstButtonLocalize also resolves its key through SecondButton's caption Localize
			// component, so for a given Counter both branches look up the same key through the
			// same component.
			typeWriterEffect.ShowText (FirstButtonLocalize (), FirstButton.transform.GetChild (1).GetComponent <Text> ());
		}
	}

	/// <summary>
	/// Maps Counter 0 to 31 onto the keys chapterone to chapterthirtytwo and asks the Localize
	/// component on the second card's child 1 to translate the key. Any other Counter falls through
	/// to the null return, and that null is what LevelButtonHandling hands to ShowText.
	/// </summary>
	string SecondButtonLocalize()
	{
		// The branches differ only in the key, and key n spells out stage index n - 1; for
		// example, Counter 4 gives chapterfive.
		if (Counter == 0) {			
			// Child 1 of SecondButton carries both the Localize component used here and the Text
			// that LevelButtonHandling fills with the result.
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterone");
		} else if (Counter == 1) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwo");
		} else if (Counter == 2) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterthree");
		} else if (Counter == 3) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterfour");
		} else if (Counter == 4) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterfive");
		} else if (Counter == 5) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptersix");
		} else if (Counter == 6) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterseven");
		} else if (Counter == 7) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptereight");
		} else if (Counter == 8) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapternine");
		} else if (Counter == 9) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterten");
		} else if (Counter == 10) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptereleven");
		} else if (Counter == 11) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwelve");
		} else if (Counter == 12) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterthirteen");
		} else if (Counter == 13) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterfourteen");
		} else if (Counter == 14) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterfifteen");
		} else if (Counter == 15) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptersixteen");
		} else if (Counter == 16) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterseventeen");
		} else if (Counter == 17) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptereighteen");
		} else if (Counter == 18) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapternineteen");
		} else if (Counter == 19) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwenty");
		} else if (Counter == 20) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwentyone");
		} else if (Counter == 21) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwentytwo");
		} else if (Counter == 22) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwentythree");
		} else if (Counter == 23) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwentyfour");
		} else if (Counter == 24) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwentyfive");
		} else if (Counter == 25) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwentysix");
		} else if (Counter == 26) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwentyseven");
		} else if (Counter == 27) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwentyeight");
		} else if (Counter == 28) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwentynine");
		} else if (Counter == 29) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterthirty");
		} else if (Counter == 30) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterthirtyone");
		} else if (Counter == 31) {
			// Counter 31 is the last handled value and gives chapterthirtytwo. With more than 32
			// sprites, higher Counter values reach the null return below.
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterthirtytwo");
		}
		// Reached when Counter is below 0 or above 31.
		return null;
	}
	/// <summary>
	/// Uses the same key table and the same Localize component (SecondButton's child 1) as
	/// SecondButtonLocalize. Only the caller decides which card's Text receives the result;
	/// LevelButtonHandling and StartFocusOnLevelNewlyActivated both pass FirstButton's caption.
	/// </summary>
	string FirstButtonLocalize()
	{
		if (Counter == 0) {			
			// As in SecondButtonLocalize, Counter 0 gives the key chapterone, looked up through
			// the second card's Localize.
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterone");
		} else if (Counter == 1) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwo");
		} else if (Counter == 2) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterthree");
		} else if (Counter == 3) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterfour");
		} else if (Counter == 4) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterfive");
		} else if (Counter == 5) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptersix");
		} else if (Counter == 6) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterseven");
		} else if (Counter == 7) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptereight");
		} else if (Counter == 8) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapternine");
		} else if (Counter == 9) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterten");
		} else if (Counter == 10) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptereleven");
		} else if (Counter == 11) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwelve");
		} else if (Counter == 12) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterthirteen");
		} else if (Counter == 13) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterfourteen");
		} else if (Counter == 14) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterfifteen");
		} else if (Counter == 15) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptersixteen");
		} else if (Counter == 16) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterseventeen");
		} else if (Counter == 17) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptereighteen");
		} else if (Counter == 18) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapternineteen");
		} else if (Counter == 19) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwenty");
		} else if (Counter == 20) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwentyone");
		} else if (Counter == 21) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwentytwo");
		} else if (Counter == 22) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwentythree");
		} else if (Counter == 23) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwentyfour");
		} else if (Counter == 24) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwentyfive");
		} else if (Counter == 25) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwentysix");
		} else if (Counter == 26) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwentyseven");
		} else if (Counter == 27) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwentyeight");
		} else if (Counter == 28) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chaptertwentynine");
		} else if (Counter == 29) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterthirty");
		} else if (Counter == 30) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterthirtyone");
		} else if (Counter == 31) {
			return SecondButton.transform.GetChild (1).GetComponent<Localize> ().LocalizeText ("chapterthirtytwo");
		}
		// Null for any Counter outside 0 to 31.
		return null;
	}
	/// <summary>
	/// Sets child 3 of the off-center card, chosen by FirstButtonAtCenter, from progress flags in
	/// PlayerPrefs. Child 3 is inactive for stage 0, inactive for stage 1 when Level1Completed or
	/// SkipTutorial is 1, and inactive for stage k from 2 to 32 when LevelkCompleted is 1. In every
	/// other case it is active. For counter outside 0 to 32 nothing is touched, and child 3 keeps
	/// its last state.
	/// </summary>
	void LockUnlockHandling(int counter)
	{
		// Stage 0 has no flag to check, so its child 3 is always hidden on whichever card receives
		// it.
		if (counter == 0) { 
			if (FirstButtonAtCenter) {
				// The first card is centered, so the second card is the one loading stage 0.
				SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
			} else {
				FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
			}
		} else if (counter == 1) {
			if (FirstButtonAtCenter) {
				// Stage 1 is the only stage that also opens on SkipTutorial. Since each arrow
				// press stores SkipTutorial as 1 before this runs, stage 1's child 3 is hidden
				// whenever it is reached by navigation.
				if (UnityEngine.PlayerPrefs.GetInt ("Level1Completed") == 1 || UnityEngine.PlayerPrefs.GetInt ("SkipTutorial") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					// Neither flag is set, so child 3 is turned on. Both states must be written
					// explicitly because the cards are reused: a card coming from an open stage
					// would otherwise keep child 3 hidden.
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level1Completed") == 1 || UnityEngine.PlayerPrefs.GetInt ("SkipTutorial") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}
		} else if (counter == 2) {
			if (FirstButtonAtCenter) {
				// From stage 2 on, the flag key carries the same number as counter, so counter 2
				// reads Level2Completed. Missing keys read as 0, which leaves child 3 active for
				// stages never completed.
				if (UnityEngine.PlayerPrefs.GetInt ("Level2Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level2Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}
		} else if (counter == 3) {
			if (FirstButtonAtCenter) {
				// Each later branch repeats this pattern with its own LevelkCompleted key, writing
				// both the hidden and the shown state for the same reuse reason as stage 1.
				if (UnityEngine.PlayerPrefs.GetInt ("Level3Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level3Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}
		} else if (counter == 4) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level4Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level4Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}
		} else if (counter == 5) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level5Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level5Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 6) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level6Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level6Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 7) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level7Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level7Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 8) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level8Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level8Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 9) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level9Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level9Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 10) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level10Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level10Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 11) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level11Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level11Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 12) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level12Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level12Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 13) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level13Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level13Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 14) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level14Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level14Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 15) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level15Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level15Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 16) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level16Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level16Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}
		} else if (counter == 17) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level17Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level17Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 18) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level18Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level18Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 19) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level19Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level19Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 20) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level20Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level20Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 21) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level21Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level21Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 22) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level22Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level22Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 23) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level23Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level23Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 24) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level24Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level24Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 25) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level25Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level25Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 26) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level26Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level26Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 27) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level27Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level27Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 28) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level28Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level28Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 29) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level29Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level29Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 30) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level30Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level30Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 31) {
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level31Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level31Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		} else if (counter == 32) {
			// Branch for counter 32, the highest handled. Counter only reaches it when
			// StagesTextures has at least 33 entries, because the press handlers clamp below
			// Length.
			if (FirstButtonAtCenter) {
				if (UnityEngine.PlayerPrefs.GetInt ("Level32Completed") == 1) {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					SecondButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			} else {
				if (UnityEngine.PlayerPrefs.GetInt ("Level32Completed") == 1) {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
				} else {
					FirstButton.transform.GetChild (3).transform.gameObject.SetActive (true);
				}
			}

		}


	}
	/// <summary>
	/// Chooses the opening stage. It starts with stage 0 on the first card, then checks the
	/// LevelNCompleted flags from 31 down to 1. At the first flag equal to 1 it shows that stage's
	/// sprite on both cards, starts that branch's objective text and sets Counter to N. The final
	/// step types the localized chapter caption for the chosen Counter into the first card.
	/// </summary>
	void StartFocusOnLevelNewlyActivated()
	{
		// Scheduled before Counter is set, but NumberOfChaper runs 0.4 s later and reads Counter
		// then, so it shows the number of the stage chosen below.
		Invoke ("NumberOfChaper", 0.4f);
		// Default for a player with no completion flags: stage 0's sprite on the first card, which
		// is centered at start.
		FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [0];
		// The first card's child 3 is hidden here and not touched again in this method. That
		// agrees with LockUnlockHandling: the chosen stage is either 0 or a stage k with
		// LevelkCompleted equal to 1.
		FirstButton.transform.GetChild (3).transform.gameObject.SetActive (false);
		// Counter is reset after the Invoke above and before the flag checks, so a value left in
		// the static field from an earlier visit does not carry into this screen.
		Counter = 0;
		typeWriterEffect.ShowText (StagesObjectiveText [Counter], FirstButton.transform.GetChild (1).GetComponent <Text> ());
		// The highest flag is checked first, so the furthest completed stage wins. With
		// Level3Completed and Level5Completed both 1, the chain stops at Level5Completed and
		// Counter becomes 5. At most one branch runs.
		if (UnityEngine.PlayerPrefs.GetInt ("Level31Completed") == 1) {
			// StagesTextures[31] is the highest sprite index this method reads.
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [31];
			// Both cards get the sprite here. The next press overwrites the off-center card's
			// sprite through LevelButtonHandling.
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [31];
			// This branch reads StagesObjectiveText[30], so that array needs 31 entries whenever
			// Level31Completed is set.
			typeWriterEffect.ShowText (StagesObjectiveText [30], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 31;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level30Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [30];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [30];
			typeWriterEffect.ShowText (StagesObjectiveText [29], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 30;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level29Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [29];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [29];
			typeWriterEffect.ShowText (StagesObjectiveText [28], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 29;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level28Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [28];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [28];
			typeWriterEffect.ShowText (StagesObjectiveText [27], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 28;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level27Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [27];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [27];
			typeWriterEffect.ShowText (StagesObjectiveText [26], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 27;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level26Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [26];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [26];
			typeWriterEffect.ShowText (StagesObjectiveText [25], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 26;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level25Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [25];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [25];
			typeWriterEffect.ShowText (StagesObjectiveText [24], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 25;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level24Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [24];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [24];
			typeWriterEffect.ShowText (StagesObjectiveText [23], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 24;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level23Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [23];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [23];
			typeWriterEffect.ShowText (StagesObjectiveText [22], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 23;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level22Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [22];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [22];
			typeWriterEffect.ShowText (StagesObjectiveText [21], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 22;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level21Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [21];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [21];
			typeWriterEffect.ShowText (StagesObjectiveText [20], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 21;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level20Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [20];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [20];
			typeWriterEffect.ShowText (StagesObjectiveText [19], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 20;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level19Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [19];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [19];
			typeWriterEffect.ShowText (StagesObjectiveText [18], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 19;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level18Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [18];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [18];
			typeWriterEffect.ShowText (StagesObjectiveText [17], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 18;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level17Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [17];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [17];
			typeWriterEffect.ShowText (StagesObjectiveText [16], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 17;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level16Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [16];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [16];
			typeWriterEffect.ShowText (StagesObjectiveText [15], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 16;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level15Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [15];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [15];
			typeWriterEffect.ShowText (StagesObjectiveText [14], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 15;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level14Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [14];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [14];
			typeWriterEffect.ShowText (StagesObjectiveText [13], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 14;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level13Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [13];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [13];
			typeWriterEffect.ShowText (StagesObjectiveText [12], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 13;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level12Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [12];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [12];
			typeWriterEffect.ShowText (StagesObjectiveText [11], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 12;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level11Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [11];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [11];
			typeWriterEffect.ShowText (StagesObjectiveText [10], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 11;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level10Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [10];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [10];
			typeWriterEffect.ShowText (StagesObjectiveText [9], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 10;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level9Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [9];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [9];
			typeWriterEffect.ShowText (StagesObjectiveText [9], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 9;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level8Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [8];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [8];
			typeWriterEffect.ShowText (StagesObjectiveText [8], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 8;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level7Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [7];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [7];
			typeWriterEffect.ShowText (StagesObjectiveText [7], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 7;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level6Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [6];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [6];
			typeWriterEffect.ShowText (StagesObjectiveText [6], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 6;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level5Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [5];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [5];
			typeWriterEffect.ShowText (StagesObjectiveText [5], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 5;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level4Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [4];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [4];
			typeWriterEffect.ShowText (StagesObjectiveText [4], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 4;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level3Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [3];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [3];
			typeWriterEffect.ShowText (StagesObjectiveText [3], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 3;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level2Completed") == 1) {
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [2];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [2];
			typeWriterEffect.ShowText (StagesObjectiveText [2], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 2;

		} else if (UnityEngine.PlayerPrefs.GetInt ("Level1Completed") == 1) {
			// Last flag checked. If no flag is 1, none of the branches run, and Counter stays 0
			// with stage 0's sprite and objective text from above.
			FirstButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [1];
			SecondButton.transform.GetChild (0).GetComponent<Image> ().sprite = StagesTextures [1];
			typeWriterEffect.ShowText (StagesObjectiveText [1], FirstButton.transform.GetChild (1).GetComponent <Text> ());
			Counter = 1;

		}
		// Runs after the flag checks in every outcome. It passes FirstButtonLocalize's string for
		// the final Counter to the first card's caption, the card LevelButtonHandling treats as
		// centered while FirstButtonAtCenter is still true.
		typeWriterEffect.ShowText (FirstButtonLocalize (), FirstButton.transform.GetChild (1).GetComponent <Text> ());
	}
	/// <summary>
	/// Restores both arrows to full opacity. It runs 1 s after each DeactiveButton call, through
	/// Invoke.
	/// </summary>
	void ActiveButton()
	{
		// Color is a struct, so the local copy is edited and then assigned back. Because the copy
		// comes from PreviousButton, NextButton also takes PreviousButton's RGB.
		Color alpha = PreviousButton.GetComponent<Image> ().color;
		alpha.a = 1f;
		PreviousButton.GetComponent<Image> ().color = alpha;
		NextButton.GetComponent<Image> ().color = alpha;
	}
	/// <summary>
	/// Makes both arrow images fully transparent and schedules ActiveButton for 1 s later. Each
	/// press schedules its own call. With presses at 0 s and 0.5 s, the arrows come back at 1 s and
	/// are set opaque again at 1.5 s.
	/// </summary>
	void DeactiveButton()
	{
		Color alpha = PreviousButton.GetComponent<Image> ().color;
		// Alpha 0 hides the image; only the alpha channel changes, and PreviousButton's RGB is
		// applied to NextButton too.
		alpha.a = 0f;
		PreviousButton.GetComponent<Image> ().color = alpha;
		NextButton.GetComponent<Image> ().color = alpha;
		// Invoke counts scaled game time, so while Time.timeScale is 0 the scheduled ActiveButton
		// does not run.
		Invoke ("ActiveButton", 1f);
	}
	/// <summary>
	/// Writes the 1-based chapter number, Counter + 1, into the Text under child 2's first child on
	/// both cards; for example, Counter 9 gives "10". Only Arabic and English get a number, and for
	/// Arabic the string is then passed through ArabicFixer.Fix. Any other language gets a single
	/// space on both cards.
	/// </summary>
	void NumberOfChaper()
	{
		// Localize.curLanguage is compared by exact string, so any other spelling or casing takes
		// the else branch.
		if (Localize.curLanguage == "Arabic" || Localize.curLanguage == "English") {
			if (Counter == 0) {
				// Both cards get the number even though only one is centered, so the label already
				// matches on whichever card the next swap brings in.
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "1";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "1";
				// Fix is applied to the text just written: each card's label is read back,
				// reshaped with both flags true, and stored again.
				if (Localize.curLanguage == "Arabic") {
					// Logs to the Unity console. These print calls appear only in the branches for
					// Counter 0 to 9.
					print ("ARABIC");
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 1) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "2";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "2";
				if (Localize.curLanguage == "Arabic") {
					print ("ARABIC");
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 2) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "3";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "3";
				if (Localize.curLanguage == "Arabic") {
					print ("ARABIC");
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 3) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "4";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "4";
				if (Localize.curLanguage == "Arabic") {
					print ("ARABIC");
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 4) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "5";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "5";
				if (Localize.curLanguage == "Arabic") {
					print ("ARABIC");
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 5) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "6";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "6";
				if (Localize.curLanguage == "Arabic") {
					print ("ARABIC");
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 6) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "7";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "7";
				if (Localize.curLanguage == "Arabic") {
					print ("ARABIC");
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 7) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "8";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "8";
				if (Localize.curLanguage == "Arabic") {
					print ("ARABIC");
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 8) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "9";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "9";
				if (Localize.curLanguage == "Arabic") {
					print ("ARABIC");
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 9) {
				// Counter 9 gives the first two-digit label, "10". Each label is a literal in its
				// own branch, not computed from Counter.
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "10";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "10";
				if (Localize.curLanguage == "Arabic") {
					print ("ARABIC");
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 10) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "11";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "11";
				if (Localize.curLanguage == "Arabic") {
					// From Counter 10 on, the Arabic branch makes the same two Fix calls without
					// logging.
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 11) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "12";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "12";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 12) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "13";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "13";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 13) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "14";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "14";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 14) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "15";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "15";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 15) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "16";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "16";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 16) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "17";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "17";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 17) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "18";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "18";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 18) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "19";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "19";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}

			} else if (Counter == 19) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "20";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "20";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 20) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "21";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "21";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 21) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "22";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "22";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 22) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "23";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "23";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 23) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "24";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "24";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 24) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "25";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "25";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 25) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "26";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "26";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 26) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "27";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "27";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 27) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "28";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "28";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 28) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "29";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "29";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 29) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "30";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "30";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 30) {
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "31";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "31";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			} else if (Counter == 31) {
				// Counter 31 is the last handled value. For Counter above 31 or below 0, the
				// labels keep their previous text even in Arabic or English.
				FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "32";
				SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = "32";
				if (Localize.curLanguage == "Arabic") {
					SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
					FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = ArabicFixer.Fix (FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text, true, true);
				}
			}
		} else {
			// For any other language the chapter number is blanked on both cards with a single
			// space, whatever Counter is.
			FirstButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = " ";
			SecondButton.transform.GetChild (2).transform.GetChild(0).GetComponent<Text> ().text = " ";
		}
	}


}
