/*
 * Runs a step-by-step on-screen tutorial from a chain of public step flags. On each frame, Update
 * picks the first flag that is set and runs that step's setup once: it shows localized instruction
 * text with a typewriter effect, stops the previous button's highlight animator, resets that
 * button's color and size, and starts the next button's highlight animator. The static OnlyOnce
 * flag gates every step. A step clears OnlyOnce after its setup runs, and OnlyOnceTrue sets it
 * again after a delay that depends on the current step. Some steps move the player to a fixed
 * spot, take the dog along at a fixed offset, and turn on an enemy or a cover object. GoToCover
 * switches to GameComplete after 6 s, and that step passes control to GameOverAndCompleteHandler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.AI;

/// <summary>
/// Tutorial driver. Only one instance is expected, because Instance and OnlyOnce are static and
/// each Start overwrites them.
/// </summary>
public class TutorialHandling : MonoBehaviour
{
    /// <summary>
    /// TextObj needs TypeWriterEffect and Text components, because every step calls GetComponent on
    /// it without a null check. ParentTutorialObj must have a parent transform, because Start turns
    /// that parent on.
    /// </summary>
    public GameObject ParentTutorialObj, TextObj;
    /// <summary>
    /// Highlight targets addressed by fixed index. Update reads up to index 16, so the array needs
    /// at least 17 entries, and each index must hold the same button in every scene that uses this
    /// class.
    /// </summary>
    public GameObject[] TutorialObjs;
    /// <summary>
    /// Overwritten at run time with localized strings, so inspector values only set the array
    /// length. Indices 0 to 13 are written, so it needs at least 14 entries. GetUpButton and ZoomIn
    /// both write index 10.
    /// </summary>
    public string[] Text;
    /// <summary>
    /// Each enemy and the cover object is turned on only by its own step. EnemyForMeeleAttack is
    /// also handed to MeleeAttack.Instance as its Target.
    /// </summary>
    public GameObject EnemyForDogAttack, EnemyForStealthAttack, EnemyForMeeleAttack , CoverObj;
  
   /// <summary>
   /// Update checks these flags in this order in one else-if chain. If several are true, only the
   /// earliest one's branch runs. ShootTheTarget and ShootTheTarget2 share one branch.
   /// </summary>
   public bool MoveTheJoystick, DragTheFinger, MoveTheJoystickAndDragTheFinger, ShootTheTarget, ShootTheTarget2, TwoGunAndFire, JumpButton, 
        GetUpButton, ChangeWeapon, DogAttackButton, SlowMotion, Run, ZoomIn, StealthAttack,MeeleAttack, GoToCover, GameComplete;

    /// <summary>
    /// True means the current step's setup has not run yet. Every branch sets it to false after its
    /// setup, so each step's setup runs once per re-arm, not on every frame.
    /// </summary>
    public static bool OnlyOnce;

    /// <summary>
    /// Assigned in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static TutorialHandling Instance;

    /// <summary>
    /// Dog selects the SlowMotion variant that resets TutorialObjs[6] instead of TutorialObjs[5].
    /// It also makes OnlyOnceTrue wait 9 s instead of 1 s during SlowMotion.
    /// </summary>
    public bool Automatic_GetUp , Dog;
    /// <summary>
    /// Optional. When it is assigned, it is hidden as soon as the tutorial starts.
    /// </summary>
    public GameObject DeactiveObj;

    /// <summary>
    /// Makes the tutorial UI visible and arms OnlyOnce, so the first step whose flag is set runs
    /// its setup on the first Update.
    /// </summary>
    void Start()
    {
        if (DeactiveObj)
        {
            DeactiveObj.gameObject.SetActive(false);
        }

        // The AudioSource on the text object is optional. When present it is switched on,
        // presumably for the typewriter effect.
        if (TextObj.GetComponent<AudioSource>())
        {
            TextObj.GetComponent<AudioSource>().enabled = true;
        }
        // The parent is turned on before the child, because a child whose parent is inactive stays
        // hidden even when active itself.
        ParentTutorialObj.transform.parent.gameObject.SetActive(true);
        ParentTutorialObj.gameObject.SetActive(true);
        Instance = this;
        OnlyOnce = true;
        // Kept hidden until the JumpButton step turns it on.
        TutorialObjs[4].gameObject.SetActive(false);
    }

    /// <summary>
    /// Same setup as Update's MoveTheJoystick branch, and gated by OnlyOnce in the same way. Unlike
    /// that branch, it does not hide TutorialObjs[15] and [16].
    /// </summary>
    public void MoveTheJoystickFunc()
    {
        if (OnlyOnce)
        {
            Text[0] = GetComponent<Localize>().LocalizeText("movethejoystick");
            TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[0], TextObj.GetComponent<Text>());

            TutorialObjs[0].gameObject.SetActive(true);
            TutorialObjs[0].GetComponent<Animator>().Play("MoveTheJoystick");
            OnlyOnce = false;

        }
    }

    /// <summary>
    /// Runs its setup on every call, because it does not check OnlyOnce. It resets TutorialObjs[8]
    /// through the Button color block, while Update's ZoomIn branch sets the Image color and size
    /// instead.
    /// </summary>
    public void ZoomInFunc()
    {
        Text[10] = GetComponent<Localize>().LocalizeText("presszoombutton");
        TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[10], TextObj.GetComponent<Text>());

        TutorialObjs[8].GetComponent<Animator>().enabled = false;
        ColorBlock bl = TutorialObjs[8].gameObject.GetComponent<Button>().colors;
        bl.normalColor = Color.white;
        TutorialObjs[8].gameObject.GetComponent<Button>().colors = bl;

        TutorialObjs[10].GetComponent<Animator>().enabled = true;
       
        OnlyOnce = false;
    }


    /// <summary>
    /// Re-arms OnlyOnce after a delay so the next step's setup can run. The delay comes from the
    /// first matching flag: GetUpButton gives 3 s; SlowMotion gives 9 s with Dog and 1 s without;
    /// GameComplete gives 4 s; anything else gives 1 s. For example, with SlowMotion and Dog both
    /// true, OnlyOnce turns true again 9 s after the call. Calling it several times queues several
    /// invokes, and each one sets the flag.
    /// </summary>
    public void OnlyOnceTrue()
    {
        if (GetUpButton)
        {
            // Invoke finds the method by name, so the string must match the private OnlyOncetrue
            // exactly. That name differs from this public method only in letter case.
            Invoke("OnlyOncetrue", 3f);
        }
        else if (SlowMotion)
        {
            if(Dog == true)
            Invoke("OnlyOncetrue", 9f);
            else
            Invoke("OnlyOncetrue", 1f);

        }
        else if(GameComplete)
        {
            Invoke("OnlyOncetrue", 4f);
        }
        else
            Invoke("OnlyOncetrue", 1f);
    }

    /// <summary>
    /// Delayed target of OnlyOnceTrue.
    /// </summary>
    void OnlyOncetrue()
    {
        OnlyOnce = true;
    }

    /// <summary>
    /// Each frame, runs the setup of the first step whose flag is true, and only while OnlyOnce is
    /// true. The GoToCover branch also does work outside its OnlyOnce check.
    /// </summary>
    void Update()
    {
        if (MoveTheJoystick)
        {

            if (OnlyOnce)
            {
                // These two objects stay hidden until the ChangeWeapon step shows them again.
                TutorialObjs[15].transform.gameObject.SetActive(false);
                TutorialObjs[16].transform.gameObject.SetActive(false);
                Text[0] = GetComponent<Localize>().LocalizeText("movethejoystick");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[0], TextObj.GetComponent<Text>());

                TutorialObjs[0].gameObject.SetActive(true);
                TutorialObjs[0].GetComponent<Animator>().Play("MoveTheJoystick");
                OnlyOnce = false;

            }
        }
        else if (DragTheFinger)
        {
            if (OnlyOnce)
            {
                Text[1] = GetComponent<Localize>().LocalizeText("dragthefinger");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[1], TextObj.GetComponent<Text>());

                // The joystick hint from the previous step is hidden so that only the pointing
                // hand shows.
                TutorialObjs[0].gameObject.SetActive(false);
                TutorialObjs[1].gameObject.SetActive(true);
                TutorialObjs[1].GetComponent<Animator>().Play("PointingHand");
                OnlyOnce = false;
            }
        }

        else if (MoveTheJoystickAndDragTheFinger)
        {
            if (OnlyOnce)
            {
                Text[2] = GetComponent<Localize>().LocalizeText("movethejoystickanddragthefinger");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[2], TextObj.GetComponent<Text>());

                // Both hints show at once; each object plays its own animation.
                TutorialObjs[0].gameObject.SetActive(true);
                TutorialObjs[1].gameObject.SetActive(true);
                TutorialObjs[0].GetComponent<Animator>().Play("MoveTheJoystick");
                TutorialObjs[1].GetComponent<Animator>().Play("PointingHand");
                OnlyOnce = false;
            }
        }

        else if (ShootTheTarget || ShootTheTarget2)
        {
            if (OnlyOnce)
            {
                Text[3] = GetComponent<Localize>().LocalizeText("pressfirebutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[3], TextObj.GetComponent<Text>());

                // Clears the joystick and finger hints. It also resets TutorialObjs[3] to 65x65
                // and white, so the second-gun highlight is idle before the fire button's
                // highlight starts.
                TutorialObjs[0].gameObject.SetActive(false);
                TutorialObjs[1].gameObject.SetActive(false);
                TutorialObjs[3].GetComponent<Animator>().enabled = false;
                TutorialObjs[3].gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(65f, 65f);

                ColorBlock bl = TutorialObjs[3].gameObject.GetComponent<Button>().colors;
                bl.normalColor = Color.white;
                TutorialObjs[3].GetComponent<Image>().color = Color.white;

                // The color block is a struct copy, so the change only takes effect when it is
                // assigned back to the Button.
                TutorialObjs[3].gameObject.GetComponent<Button>().colors = bl;
                TutorialObjs[2].GetComponent<Animator>().enabled = true;
                TutorialObjs[2].GetComponent<Animator>().Play("FireButtonScalling");
                OnlyOnce = false;
            }
        }
        else if (TwoGunAndFire)
        {
            if (OnlyOnce)
            {
                Text[4] = GetComponent<Localize>().LocalizeText("presstwogunbutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[4], TextObj.GetComponent<Text>());

                TutorialObjs[0].gameObject.SetActive(false);
                TutorialObjs[1].gameObject.SetActive(false);
                // Hands the highlight from the fire button to the second gun. The fire button is
                // left at 85x85, not the 65x65 used for the other buttons.
                TutorialObjs[2].gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(85f, 85f);
                TutorialObjs[2].GetComponent<Animator>().enabled = false;
                ColorBlock bl = TutorialObjs[2].gameObject.GetComponent<Button>().colors;
                bl.normalColor = Color.white;
                TutorialObjs[2].gameObject.GetComponent<Button>().colors = bl;
                TutorialObjs[3].GetComponent<Animator>().enabled = true;
                TutorialObjs[3].GetComponent<Animator>().Play("SecondGunScalling");
                OnlyOnce = false;
            }
        }
        else if (JumpButton)
        {
            if (OnlyOnce)
            {
                // Shows the jump button that Start hid. It then puts both the fire button and the
                // second gun back to 65x65 before the jump highlight starts.
                TutorialObjs[4].gameObject.SetActive(true);
                Text[5] = GetComponent<Localize>().LocalizeText("pressjumpbutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[5], TextObj.GetComponent<Text>());

                TutorialObjs[2].gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(65f, 65f);
                TutorialObjs[2].GetComponent<Animator>().enabled = false;
                ColorBlock bl = TutorialObjs[2].gameObject.GetComponent<Button>().colors;
                bl.normalColor = Color.white;
                TutorialObjs[2].gameObject.GetComponent<Button>().colors = bl;
                TutorialObjs[3].GetComponent<Animator>().enabled = false;
                TutorialObjs[3].gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(65f, 65f);
                TutorialObjs[3].GetComponent<Image>().color = Color.white;
                TutorialObjs[4].GetComponent<Animator>().enabled = true;
                TutorialObjs[4].GetComponent<Animator>().Play("FireButtonScalling");
                OnlyOnce = false;
            }
        }
        else if (GetUpButton)
        {
            if (OnlyOnce)
            {
                // Debug log written to the console when the step's setup runs.
                print("GetUp");

                // Writes Text[10], which the ZoomIn step also uses. The key is passed to Localize
                // exactly as written.
                Text[10] = GetComponent<Localize>().LocalizeText("pressgetubbutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[10], TextObj.GetComponent<Text>());

                OnlyOnce = false;
                TutorialObjs[4].GetComponent<Animator>().enabled = false;
                ColorBlock bl = TutorialObjs[4].gameObject.GetComponent<Button>().colors;
                bl.normalColor = Color.white;
                TutorialObjs[4].gameObject.GetComponent<Button>().colors = bl;
                TutorialObjs[4].gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(65f, 65f);
                // Starts the highlight on TutorialObjs[9] after the jump button has been reset.
                TutorialObjs[9].GetComponent<Animator>().enabled = true;
            }
        }
        else if (ChangeWeapon)
        {
            if (OnlyOnce)
            {
                // Shows the two objects that the MoveTheJoystick branch hid.
                TutorialObjs[15].transform.gameObject.SetActive(true);
                TutorialObjs[16].transform.gameObject.SetActive(true);
                TutorialObjs[4].GetComponent<Animator>().enabled = false;
                ColorBlock bl;
                TutorialObjs[4].gameObject.GetComponent<Image>().color = Color.white;
                TutorialObjs[4].gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(65f, 65f);

                Text[6] = GetComponent<Localize>().LocalizeText("pressswitchbutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[6], TextObj.GetComponent<Text>());

                TutorialObjs[9].GetComponent<Animator>().enabled = false;
                TutorialObjs[9].GetComponent<Animator>().enabled = false;
                bl = TutorialObjs[9].gameObject.GetComponent<Button>().colors;
                bl.normalColor = Color.white;
                TutorialObjs[9].gameObject.GetComponent<Button>().colors = bl;
                TutorialObjs[9].gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(65f, 65f);
                // Resets the jump button, TutorialObjs[9] and the fire button (again to 85x85),
                // then starts the highlight on TutorialObjs[5].
                TutorialObjs[2].gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(85f, 85f);
                TutorialObjs[2].GetComponent<Animator>().enabled = false;
                bl = TutorialObjs[2].gameObject.GetComponent<Button>().colors;
                bl.normalColor = Color.white;
                TutorialObjs[2].gameObject.GetComponent<Button>().colors = bl;
                OnlyOnce = false;
                TutorialObjs[5].GetComponent<Animator>().enabled = true;
            }
        }
        else if (DogAttackButton)
        {
            if (OnlyOnce)
            {
                // Hides these three objects during the dog step; the SlowMotion step shows them
                // again.
                TutorialObjs[12].transform.gameObject.SetActive(false);
                TutorialObjs[2].transform.gameObject.SetActive(false);
                TutorialObjs[11].transform.gameObject.SetActive(false);
                EnemyForDogAttack.gameObject.SetActive(true);
                // The NavMeshAgent is disabled so it cannot override the transform. The dog is
                // then parented to the player at local offset (-0.549, 0, -1.564). When the player
                // is moved on the next line, the dog moves with it and keeps that offset.
                if (DogScript.Instance)
                {
                    DogScript.Instance.GetComponent<NavMeshAgent>().enabled = false;
                    DogScript.Instance.transform.parent = PlayerControl.Instance.transform;
                    DogScript.Instance.transform.position = Vector3.zero;
                    DogScript.Instance.transform.localPosition = new Vector3(-0.549f, 0f, -1.564f);
                }

                // Moves the player to a fixed world position for this step. The MeeleAttack,
                // StealthAttack and GoToCover steps use the same position.
                PlayerControl.Instance.transform.position = new Vector3(-180.74f, -5.889f, 25.2f);

                // Detaches the dog at its new spot and turns its agent back on, so it navigates
                // from there.
                if (DogScript.Instance)
                {
                    DogScript.Instance.transform.parent = null;
                    DogScript.Instance.GetComponent<NavMeshAgent>().enabled = true;
                }


                Text[7] = GetComponent<Localize>().LocalizeText("pressdogbutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[7], TextObj.GetComponent<Text>());

                TutorialObjs[5].GetComponent<Animator>().enabled = false;
                TutorialObjs[5].gameObject.GetComponent<Image>().color = Color.white;
                // Instead of the usual 65x65 reset, TutorialObjs[5] is shrunk to 22.23x22.23 and
                // moved to anchored position (19.42, -25.8).
                TutorialObjs[5].gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(22.23f, 22.23f);
                TutorialObjs[5].gameObject.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(19.42f, -25.8f);
                TutorialObjs[6].GetComponent<Animator>().enabled = true;
                OnlyOnce = false;
            }
        }
        else if (SlowMotion)
        {
            if (OnlyOnce)
            {
                // Shows again the objects the DogAttackButton step hid. TutorialObjs[2] is set
                // active twice, with the same effect as once.
                TutorialObjs[12].transform.gameObject.SetActive(true);
                TutorialObjs[2].transform.gameObject.SetActive(true);
                TutorialObjs[11].transform.gameObject.SetActive(true);
                TutorialObjs[2].transform.gameObject.SetActive(true);

                Text[8] = GetComponent<Localize>().LocalizeText("pressslowbutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[8], TextObj.GetComponent<Text>());

                // With Dog set, the last highlight was TutorialObjs[6], started by the
                // DogAttackButton step. Without it, the last highlight was TutorialObjs[5],
                // started by the ChangeWeapon step. Only that one is reset.
                if (Dog)
                {
                    TutorialObjs[6].GetComponent<Animator>().enabled = false;
                    ColorBlock bl = TutorialObjs[6].gameObject.GetComponent<Button>().colors;
                    bl.normalColor = Color.white;
                    TutorialObjs[6].gameObject.GetComponent<Button>().colors = bl;
                }
                else
                {
                    TutorialObjs[5].GetComponent<Animator>().enabled = false;
                    TutorialObjs[5].gameObject.GetComponent<Image>().color = Color.white;
                }

                // Starts the highlight on TutorialObjs[7].
                TutorialObjs[7].GetComponent<Animator>().enabled = true;
                OnlyOnce = false;
            }

        }
        else if (Run)
        {
            if (OnlyOnce)
            {
                Text[9] = GetComponent<Localize>().LocalizeText("pressrunbutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[9], TextObj.GetComponent<Text>());

                // Resets TutorialObjs[7] and starts the highlight on TutorialObjs[8].
                TutorialObjs[7].GetComponent<Animator>().enabled = false;
                TutorialObjs[7].gameObject.GetComponent<Image>().color = Color.white;
                TutorialObjs[7].gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(65f, 65f);
                TutorialObjs[8].GetComponent<Animator>().enabled = true;

                OnlyOnce = false;
            }
        }
        else if (ZoomIn)
        {
            if (OnlyOnce)
            {
                Text[10] = GetComponent<Localize>().LocalizeText("presszoombutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[10], TextObj.GetComponent<Text>());

                // Resets TutorialObjs[8] by Image color and size, then starts the highlight on
                // TutorialObjs[10].
                TutorialObjs[8].gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(65f, 65f);
                TutorialObjs[8].GetComponent<Animator>().enabled = false;
               TutorialObjs[8].gameObject.GetComponent<Image>().color = Color.white;
                TutorialObjs[10].GetComponent<Animator>().enabled = true;
                OnlyOnce = false;
              
            }
        }
        else if (StealthAttack)
        {
            if (OnlyOnce)
            {

                // Uses the same dog-follows-player move as the DogAttackButton branch, to the same
                // player position.
                if (DogScript.Instance)
                {
                    DogScript.Instance.GetComponent<NavMeshAgent>().enabled = false;
                    DogScript.Instance.transform.parent = PlayerControl.Instance.transform;
                    DogScript.Instance.transform.position = Vector3.zero;
                    DogScript.Instance.transform.localPosition = new Vector3(-0.549f, 0f, -1.564f);
                }

                PlayerControl.Instance.transform.position = new Vector3(-180.74f, -5.889f, 25.2f);

                if (DogScript.Instance)
                {
                    DogScript.Instance.transform.parent = null;
                    DogScript.Instance.GetComponent<NavMeshAgent>().enabled = true;
                }


                EnemyForStealthAttack.gameObject.SetActive(true);
                TutorialObjs[11].gameObject.SetActive(false);
                TutorialObjs[2].gameObject.SetActive(false);
                // The Image and Button components of TutorialObjs[6] are switched off, while its
                // GameObject stays active. The button is hidden and unclickable, but the object
                // stays in the hierarchy.
                TutorialObjs[6].GetComponent<Image>().enabled = false;
                TutorialObjs[6].GetComponent<Button>().enabled = false;
                TutorialObjs[6].gameObject.GetComponent<Image>().color = Color.white;
                TutorialObjs[6].gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(65f, 65f);

                Text[11] = GetComponent<Localize>().LocalizeText("pressstealthbutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[11], TextObj.GetComponent<Text>());

                TutorialObjs[10].gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(65f, 65f);
                TutorialObjs[10].GetComponent<Animator>().enabled = false;
                TutorialObjs[10].gameObject.GetComponent<Image>().color = Color.white;
                // Resets TutorialObjs[10] and starts the highlight on TutorialObjs[13].
                TutorialObjs[13].GetComponent<Animator>().enabled = true;
                OnlyOnce = false;
            }
        }
        else if (MeeleAttack)
        {
            if (OnlyOnce)
            {
                // The dog stays parented to the player while the enemy and the melee button are
                // turned on below, and it is moved together with the player.
                if (DogScript.Instance)
                {
                    DogScript.Instance.GetComponent<NavMeshAgent>().enabled = false;
                    DogScript.Instance.transform.parent = PlayerControl.Instance.transform;
                    DogScript.Instance.transform.position = Vector3.zero;
                    DogScript.Instance.transform.localPosition = new Vector3(-0.549f, 0f, -1.564f);
                }

                EnemyForMeeleAttack.gameObject.SetActive(true);
                // MeleeAttack is pointed at this step's enemy and its attack button is shown. This
                // needs MeleeAttack.Instance to exist when the step runs.
                MeleeAttack.Instance.Target = EnemyForMeeleAttack;
                MeleeAttack.Instance.MeleeAttackButton.gameObject.SetActive(true);

                PlayerControl.Instance.transform.position = new Vector3(-180.74f, -5.889f, 25.2f);

                if (DogScript.Instance)
                {
                    DogScript.Instance.transform.parent = null;
                    DogScript.Instance.GetComponent<NavMeshAgent>().enabled = true;
                }
                

                // Stops the animator on TutorialObjs[11]. Nothing in this branch hides that
                // object, so it stays visible.
                TutorialObjs[11].GetComponent<Animator>().enabled = false;

                Text[12] = GetComponent<Localize>().LocalizeText("pressmeelebutton");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[12], TextObj.GetComponent<Text>());

                TutorialObjs[13].gameObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(65f, 65f);
                TutorialObjs[13].GetComponent<Animator>().enabled = false;
                // Resets TutorialObjs[13] and starts the highlight on TutorialObjs[14].
                TutorialObjs[14].GetComponent<Animator>().enabled = true;
                OnlyOnce = false;
            }
        }
        else if (GoToCover)
        {
            if (OnlyOnce)
            {
                // Uses the same dog-follows-player move to the same position before the cover
                // object is turned on.
                if (DogScript.Instance)
                {
                    DogScript.Instance.GetComponent<NavMeshAgent>().enabled = false;
                    DogScript.Instance.transform.parent = PlayerControl.Instance.transform;
                    DogScript.Instance.transform.position = Vector3.zero;
                    DogScript.Instance.transform.localPosition = new Vector3(-0.549f, 0f, -1.564f);
                }

                PlayerControl.Instance.transform.position = new Vector3(-180.74f, -5.889f, 25.2f);

                if (DogScript.Instance)
                {
                    DogScript.Instance.transform.parent = null;
                    DogScript.Instance.GetComponent<NavMeshAgent>().enabled = true;
                }

                // Turns on the cover the player is asked to move to.
                CoverObj.gameObject.SetActive(true);

                Text[13] = GetComponent<Localize>().LocalizeText("pressgotocover");
                TextObj.GetComponent<TypeWriterEffect>().ShowText(Text[13], TextObj.GetComponent<Text>());


                OnlyOnce = false;
            }

            // Runs on every frame while GoToCover is true, but schedules GameCompleteFunc only
            // once, 6 s after the step began.
            if (!IsInvoking("GameCompleteFunc"))
            {
                Invoke("GameCompleteFunc", 6);
            }
        }
        else if (GameComplete)
        {
            // Asks GameOverAndCompleteHandler to run completion once.
            if (OnlyOnce)
            {
                GameOverAndCompleteHandler.Instance.GameCompleteFunc();
                OnlyOnce = false;
            }
        }
    }

    /// <summary>
    /// GoToCover must be cleared here, because Update checks it before GameComplete in the else-if
    /// chain. If it stayed true, the GameComplete branch would never run. OnlyOnce is set to true
    /// directly, so completion runs on the next frame without the delay OnlyOnceTrue would add.
    /// </summary>
    void GameCompleteFunc()
    {
        GoToCover = false;
        GameComplete = true;
        OnlyOnce = true;
    }
}
