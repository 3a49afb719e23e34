/*
 * Runs the tutorial as a staged state machine: look around, move, pick up the gun, kill every
 * enemy, then finish. Start hides the gameplay UI and the OriginalDeactivate objects and discards
 * the player's weapons. Update waits for any loader to hide and for three seconds to pass, then
 * runs the handler for the current stage. NextStage advances the enum and resets the timer. The
 * look, move and pickup stages also jump straight to Finished once all enemies are dead, and
 * ForceEndTutorial restores the hidden UI.
 */
using UnityEngine;
using UnityEngine.UI;
using DeadMosquito.AndroidGoodies;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class TutorialManager : MonoBehaviour
{
    public enum TutorialStage
    {
        Look,
        Movement,
        Pickup,
        Shoot,
        Finished
    }

    /// <summary>
    /// Hidden in Start; OnDisable reactivates every one of them.
    /// </summary>
    public GameObject[] OriginalDeactivate;
    public FPSPlayer player;
    /// <summary>
    /// An enemy counts as dead when it is null or its Health is at or below zero.
    /// </summary>
    public Stats[] enemies;
    public GameObject TutorialCanvas;

    public GameObject TutorialGun;
    //Tutorial textures n stuff
    public TextOrImageFader LookTutorial;
    public TextOrImageFader MovementTutorial;
    public GameObject[] GrabWeaponTutorial;
    public GameObject[] ShootTutorial;
    public Image EndTutorialObj;

    private TutorialStage stage = TutorialStage.Look;
    private Vector3 originalrot;
    private Vector3 originalpos;

    /// <summary>
    /// Seconds since start or since the last stage change, capped at 3.5. The state machine only
    /// runs once this reaches 3.
    /// </summary>
    private float fTimer = 0;

    /// <summary>
    /// Set once, two seconds in, when the baseline look rotation is captured for State_Look.
    /// </summary>
    private bool bSavedRotation = false;

    [HideInInspector]
    public bool firstTimeTutorial = false;
    /// <summary>
    /// Becomes true during the movement stage once the player has moved far enough from
    /// originalpos.
    /// </summary>
    bool bMoved = false;
    bool bFlag2 = false;

    private UIManager managerUI;
    private UIGamePlay gameplay;
    private UIInformationManager infomngr;

    private void Awake()
    {
        Locator.Provide<TutorialManager>(this, true);
    }

    void Start()
    {
        managerUI = Locator.Get<UIManager>();
        gameplay = Locator.Get<UIGamePlay>();
        player   = Locator.Get<FPSPlayer>();
        infomngr = UIInformationManager.Instance;

        gameplay.cubePanel.SetActive(false);
        gameplay.pauseButtonGameObject.SetActive(false);
        gameplay.crosshairs.gameObject.SetActive(false);

        // A stored 0, or no key at all, means a first run. Skip also uses this to choose between
        // the power-up canvas and the menu.
        firstTimeTutorial = (PlayerPrefs.GetInt("FinishedTutorial", 0) == 0);

        if (!firstTimeTutorial)
        {
            Analytics.CustomEvent("ReplayingTutorial", new Dictionary<string, object>{});
        }
        else
        {
            Analytics.CustomEvent("TutorialStarted", new Dictionary<string, object>{});
        }

        
        LookTutorial.gameObject.SetActive(true);

        for (int i = 0; i < OriginalDeactivate.Length; i++)
        {
            OriginalDeactivate[i].SetActive(false);
        }
        gameplay.joystick.gameObject.SetActive(false);
        gameplay.firePanel.gameObject.SetActive(false);

        // Hides the parent objects of the level and enemy texts; ForceEndTutorial turns them back
        // on.
        infomngr.m_LevelText.transform.parent.gameObject.SetActive(false);
        infomngr.m_EnemyText.transform.parent.gameObject.SetActive(false);


        if (player)
        {
            player.PlayerWeaponsComponent.DiscardAllWeapons();
        }
    }

    /// <summary>
    /// gameplay is checked because this can run before Start has assigned it. Ending through
    /// ForceEndTutorial also marks the stage Finished.
    /// </summary>
    void OnDisable()
    {
        if (gameplay)
        {
            gameplay.crosshairs.gameObject.SetActive(true);
            gameplay.cubePanel.SetActive(true);
        }

        for (int i = 0; i < OriginalDeactivate.Length; i++)
        {
            OriginalDeactivate[i].SetActive(true);
        }
        

        ForceEndTutorial();
    }
    
    
    /// <summary>
    /// Returns true for an empty array. For example, health values of 0, -5 and a null entry all
    /// count as dead, but a single enemy at 0.1 makes this return false.
    /// </summary>
    bool EnemiesDied()
    {
        for (int i = 0; i < enemies.Length; i++)
        {
            if (null != enemies[i] && 0f < enemies[i].Health)
            {
                return false;
            }
        }
        return true;
    }
    
    void Update()
    {
        // While the loader is visible the tutorial is frozen. Once it is hidden, the gameplay UI,
        // tutorial canvas and skip button are switched on again every frame.
        if (managerUI && managerUI.Loader)
        {
                
            if (managerUI.Loader.gameObject.activeSelf)
            {
            
                return;
            }
            else
            {
                gameplay.gameObject.SetActive(true);
                TutorialCanvas.SetActive(true);
                infomngr.SkipTutorialButton.SetActive(true);
            }
        }



        // Example: at 2 seconds the baseline rotation is saved, and from 3 seconds the current
        // stage runs each frame.
        fTimer = Mathf.Min(fTimer + Time.deltaTime, 3.5f);
        if (fTimer >= 2f && !bSavedRotation)
        {
            bSavedRotation = true;
            // Yaw is taken from the player transform and pitch from Camera.main, which are the
            // same two sources State_Look compares.
            originalrot = player.transform.rotation.eulerAngles;
            originalrot.x = Camera.main.transform.rotation.eulerAngles.x;

        }
        if (fTimer >= 3f)
            StateMachine();
    }

    void StateMachine()
    {
        switch (stage)
        {
            case TutorialStage.Look:
                State_Look();
                break;
            case TutorialStage.Movement:
                State_Move();
                break;
            case TutorialStage.Pickup:
                State_Pickup();
                break;
            case TutorialStage.Shoot:
                State_Shoot();
                break;
            case TutorialStage.Finished:
                State_Finished();
                break;
        }
    }

    

    void State_Look()
    {
        // Looking counts once yaw differs by more than 10 degrees or pitch by more than 1.5. For
        // example, a baseline yaw of 90 and a current yaw of 101 differ by 11, which starts the
        // fade.
        if ((Mathf.Abs(player.transform.rotation.eulerAngles.y - originalrot.y) > 10f ||
        Mathf.Abs(Camera.main.transform.rotation.eulerAngles.x - originalrot.x) > 1.5f) && !LookTutorial.bFadingOut)
        {
            LookTutorial.FadeOut();
        }
        else if (LookTutorial.bFadingOut && !LookTutorial.gameObject.activeSelf)
        {
            gameplay.joystick.gameObject.SetActive(true);
            gameplay.joystick.SetColor(Color.red);
            bMoved = false;
            MovementTutorial.gameObject.SetActive(true);
            // Sets the baseline for State_Move's distance check.
            originalpos = player.transform.position;
            NextStage();
        }
        if(EnemiesDied())
        {

            EndTutorialObj.gameObject.SetActive(true);
            stage = TutorialStage.Finished;

        }
    }

    void State_Move()
    {
        // A squared distance over 10 means the player has moved more than about 3.16 units, the
        // square root of 10.
        if (!bMoved && (player.transform.position - originalpos).sqrMagnitude > 10.0f)
        {
            bMoved = true;
        }

        if (bMoved && !MovementTutorial.bFadingOut)
        {
            MovementTutorial.FadeOut();
        }
        else if (MovementTutorial.bFadingOut && !MovementTutorial.gameObject.activeSelf)
        {
            bMoved = false;

            gameplay.joystick.SetColor(Color.white);


            for (int i = 0; i < GrabWeaponTutorial.Length; i++)
            {
                GrabWeaponTutorial[i].SetActive(true);
            }


            NextStage();
        }
        if (EnemiesDied())
        {

            EndTutorialObj.gameObject.SetActive(true);
            stage = TutorialStage.Finished;

        }
    }

    void State_Pickup()
    {

        // The pickup counts as done once the player's current weapon has more than one bullet per
        // clip.
        if (player.WeaponBehaviorComponent.bulletsPerClip > 1)
        {

            for (int i = 0; i < GrabWeaponTutorial.Length; i++)
            {
                if (GrabWeaponTutorial[i])
                {
                    GrabWeaponTutorial[i].SetActive(false);
                }
            }

            if (TutorialGun)
            {
                Destroy(TutorialGun);
            }

            gameplay.firePanel.gameObject.SetActive(true);
            gameplay.fireButtonImage.color = Color.red;

            for (int i = 0; i < ShootTutorial.Length; i++)
            {
                if (ShootTutorial[i])
                {
                    ShootTutorial[i].SetActive(true);
                }
            }
            gameplay.crosshairs.gameObject.SetActive(true);

            NextStage();

        }
        if (EnemiesDied())
        {

            EndTutorialObj.gameObject.SetActive(true);
            stage = TutorialStage.Finished;

        }
    }

    void State_Shoot()
    {
        // Unlike the other stages, this one resets fTimer, so State_Finished runs three seconds
        // later rather than on the next frame.
        if (EnemiesDied())
        {
            for (int i = 0; i < ShootTutorial.Length; i++)
            {
                if (ShootTutorial[i])
                {
                    ShootTutorial[i].SetActive(false);
                }
            }

            EndTutorialObj.gameObject.SetActive(true);
            stage = TutorialStage.Finished;
            
            fTimer = 0;
            gameplay.fireButtonImage.color = Color.white;
        }

    }

    /// <summary>
    /// Runs every frame once the stage is Finished. Update may have turned the skip button back on
    /// earlier in the same frame, so this keeps it hidden and keeps the completion flag saved.
    /// </summary>
    void State_Finished()
    {
        infomngr.SkipTutorialButton.SetActive(false);

        PlayerPrefs.SetInt("FinishedTutorial", 1);
        
    }

    /// <summary>
    /// Relies on the enum order Look, Movement, Pickup, Shoot, Finished. Resetting fTimer gives
    /// each new stage a three-second wait before its handler first runs.
    /// </summary>
    void NextStage()
    {
        stage += 1;
        fTimer = 0f;
    }

    /// <summary>
    /// Each tutorial object is null-checked, because this can run from OnDisable or Skip in any
    /// state.
    /// </summary>
    public void ForceEndTutorial()
    {
        if (gameplay)
        {
            gameplay.joystick.gameObject.SetActive(true);
            gameplay.joystick.SetColor(Color.white);
            gameplay.firePanel.SetActive(true);
            gameplay.fireButtonImage.color = Color.white;
            gameplay.pauseButtonGameObject.SetActive(true);
        }
        
        if (infomngr)
        {
            infomngr.m_LevelText.transform.parent.gameObject.SetActive(true);
            infomngr.m_EnemyText.transform.parent.gameObject.SetActive(true);
        }
        if (LookTutorial)
        {
            LookTutorial.gameObject.SetActive(false);
        }
        if (MovementTutorial)
        {
            MovementTutorial.gameObject.SetActive(false);
        }

        for (int i = 0; i < GrabWeaponTutorial.Length; i++)
        {
            if (GrabWeaponTutorial[i])
            {
                GrabWeaponTutorial[i].SetActive(false);
            }
        }

        for (int i = 0; i < ShootTutorial.Length; i++)
        {
            if (ShootTutorial[i])
            {
                ShootTutorial[i].SetActive(false);
            }
        }

        // Update clamps 4 down to 3.5, which is still at least 3, so State_Finished runs on the
        // next Update without waiting.
        fTimer = 4f;
        stage = TutorialStage.Finished;
    }

    public void Skip()
    {
        Analytics.CustomEvent("TutorialSkipped", new Dictionary<string, object>{});
        ForceEndTutorial();

        // When the tutorial is being replayed, or there is no UI manager, the game returns to
        // Menu, using the manager's loader if one exists. On a first run with a manager, the
        // power-up canvas is shown instead.
        if (!managerUI || !firstTimeTutorial)
        {
            if (managerUI)
                managerUI.Loader.LoadAsync("Menu");
            else
                SceneManagement.LoadAsync("Menu");
        }
        else
        {
            managerUI.m_PowerUpCanvas.gameObject.SetActive(true);
        }
    }
    
}

/// <summary>
/// Pairs an object with the active state that Toggle assigns to it.
/// </summary>
[System.Serializable]
public class TutorialObjContainer
{
    public GameObject Obj;
    public bool bEnable;

    public void Toggle()
    {
        Obj.SetActive(bEnable);
    }
}
