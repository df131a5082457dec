/*
 * Drives a character's components from one MonoBehaviour instead of each running its own Unity
 * callbacks. Awake caches sibling components and runs the early setup, Start calls each one's
 * Init, Update calls Tick and FixedUpdate calls FixedTick, each in a fixed order. Player-side
 * components are optional: any that are absent stay null and are skipped. The two dog components
 * come from separately assigned objects and are called without checks, so both objects must be
 * assigned and must carry those components.
 */
using UnityEngine;

public class OptimizeCode : MonoBehaviour
{
    PlayerControl playerControl;
    AnimationControl animationControl;
    IK_Handler_Player ikHandlePlayer;
    WeaponManager weaponManager;
    HandleShooting handleShooting;
    CharacterAudioManager characterAudioManager;
    StateManager stateManager;
    WeaponEffects weaponEffects;
    InputHandler inputHandler;
    SlopeDetector slopeDetector;

    DogScript dogScript;
    DogSigth dogSigth;
    public GameObject DogSigthObj;
    public GameObject DogScriptObj;


    /// <summary>
    /// Runs before any Start, so the AwakeInit calls below finish before every Init call in Start.
    /// </summary>
    void Awake()
    {
        if(GetComponent<PlayerControl>())
        {
            playerControl = GetComponent<PlayerControl>();
        }
        if(GetComponent<AnimationControl>())
        {
            animationControl = GetComponent<AnimationControl>();
        }
        if(GetComponent<IK_Handler_Player>())
        {
            ikHandlePlayer = GetComponent<IK_Handler_Player>();
        }
        if(GetComponent<WeaponManager>())
        {
            weaponManager = GetComponent<WeaponManager>();
        }
        if(GetComponent<HandleShooting>())
        {
            handleShooting = GetComponent<HandleShooting>();
        }
        if(GetComponent<CharacterAudioManager>())
        {
            characterAudioManager = GetComponent<CharacterAudioManager>();
        }
        if(GetComponent<StateManager>())
        {
            stateManager = GetComponent<StateManager>();
        }
        if(GetComponent<WeaponEffects>())
        {
            weaponEffects = GetComponent<WeaponEffects>();
        }
        if(GetComponent<InputHandler>())
        {
            inputHandler = GetComponent<InputHandler>();
        }
        if(GetComponent<SlopeDetector>())
        {
            slopeDetector = GetComponent<SlopeDetector>();
        }

        // There is no null check here. An unassigned DogScriptObj or DogSigthObj throws at this
        // point, and a missing component leaves its field null, which makes the unguarded calls in
        // Start and Update throw.
        dogScript = DogScriptObj.GetComponent<DogScript>();
        dogSigth = DogSigthObj.GetComponent<DogSigth>();

        if(inputHandler)
            inputHandler.AwakeInit();

        dogScript.AwakeInit();
     }

    void Start()
    {


        if(playerControl)
            playerControl.Init();
        if(animationControl)
            animationControl.Init();
        if(ikHandlePlayer)
            ikHandlePlayer.Init();
        if(weaponManager)
            weaponManager.Init();
        if(handleShooting)
            handleShooting.Init();
        if(characterAudioManager)
            characterAudioManager.Init();
        if(stateManager)
            stateManager.Init();

        dogSigth.Init();


    }


    /// <summary>
    /// Input is ticked first in each frame, ahead of player control and shooting.
    /// </summary>
    void Update()
    {
        if(inputHandler)
            inputHandler.Tick();
        if(playerControl)
            playerControl.Tick();
        if(handleShooting)
            handleShooting.Tick();
        if(characterAudioManager)
            characterAudioManager.Tick();
        if(stateManager)
            stateManager.Tick();


        dogSigth.Tick();
        dogScript.Tick();


    }

    /// <summary>
    /// This is the physics-rate work: shooting, audio and state tick only per frame, and the slope
    /// detector ticks only here.
    /// </summary>
    void FixedUpdate()
    {
        if(playerControl)
            playerControl.FixedTick();
        if(animationControl)
            animationControl.FixedTick();
        if(ikHandlePlayer)
            ikHandlePlayer.FixedTick();
        if(slopeDetector)
            slopeDetector.FixedTick();


    }
}
