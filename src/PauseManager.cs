/*
 * Drives a pause panel. Each time the panel is enabled, it copies the timer and enemy texts, shows
 * the current mission's target time and reward, and picks a random promoted game. It then rebuilds
 * a three-slot weapon carousel from the player's owned weapons, wrapping at both ends. The left
 * and right buttons move the centre slot. Only when the panel is closed through ClosePauseCanvas
 * or ReturnToMenu does OnDisable restore time scale and switch the player to the centred weapon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PauseManager : MonoBehaviour 
{
    public Text m_TimeText;
    public Text m_EnemyText;
    public Text m_MissionText;
    public Text m_WeaponName;
    public Image m_MissionRewardImage;
    public Text m_OtherGameNameField;
    public Image m_OtherGameSpriteField;
    public LevelSelectManager m_MyLevelSelectManager;
    public GameObject[] m_LevelSelectObjs;
    public OtherGamesButtonObj[] m_OtherGames;
    public WeaponSelectionObj LeftWeapon;
    public WeaponSelectionObj MidWeapon;
    public WeaponSelectionObj RightWeapon;

    /// <summary>
    /// Set only by ClosePauseCanvas and ReturnToMenu. RestartLevel leaves it false, so closing that
    /// way skips both the time-scale reset and the weapon switch.
    /// </summary>
    private bool bClosing = false;
    private int m_OtherGameIndex;
    /// <summary>
    /// Indices into the weapons list, not into weaponOrder; -1 means that slot has nothing.
    /// </summary>
    private int indexLeft = -1, indexRight = -1, indexCenter = -1;
    private PlayerWeapons playerWeapons;
    
    private List<WeaponBehavior> weapons = new List<WeaponBehavior>();

    void OnEnable ()
    {
        m_WeaponName.text = string.Empty;
        // Cleared on every opening because FindEquippedWeapon appends to the list.
        weapons.Clear();

        bClosing = false;

        m_TimeText.text = UIInformationManager.Instance.m_TimerText.text;
        m_EnemyText.text = UIInformationManager.Instance.m_EnemyText.text;


        // The minutes and seconds arrays share the reward image's index, and seconds are padded to
        // two digits, so 3 and 5 read "3:05".
        m_MissionText.text = "Finish mission within " + TimeManager.Instance.m_MinutesToBeat[m_MyLevelSelectManager.m_RewardImage.m_Index]
                           + ":" + TimeManager.Instance.m_SecondsToBeat[m_MyLevelSelectManager.m_RewardImage.m_Index].ToString("00")
                           + " to win:";

        m_MissionRewardImage.sprite = m_MyLevelSelectManager.m_RewardImage.GetComponent<Image>().sprite;

        // The integer overload excludes the upper bound, giving an index from 0 to Length-1.
        m_OtherGameIndex = Random.Range(0, m_OtherGames.Length);

        m_OtherGameNameField.text = m_OtherGames[m_OtherGameIndex].GameName;
        m_OtherGameSpriteField.sprite = m_OtherGames[m_OtherGameIndex].GameImage;

        // Looked up once and kept for later openings.
        if(!playerWeapons)
        {
            playerWeapons = FindObjectOfType<PlayerWeapons>();
        }
        // The reset must come first, because FindEquippedWeapon reads indexCenter while it scans
        // and expects -1 when no weapon has been found.
        WeaponClean();
        FindEquippedWeapon();

        if(indexCenter != -1)
        {
            m_WeaponName.text = weapons[indexCenter].gameObject.name;
        }
    }

    /// <summary>
    /// Also runs whenever the panel is deactivated without closing, which is why the bClosing guard
    /// comes first.
    /// </summary>
    void OnDisable()
    {
        if(!bClosing)
        {
            return;
        }
        if(Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        if(indexCenter == -1)
        {
            return;
        }
        // The carousel holds list positions, so the game's weapon number is read from the centred
        // entry before comparing it with the one equipped.
        int weaponNumber = weapons[indexCenter].weaponNumber;

        if(playerWeapons.currentWeapon != weaponNumber)
        {
            playerWeapons.StartWeaponSelect(weaponNumber);
        }
    }
    
    /// <summary>
    /// Appends every owned weapon in weaponOrder and moves the centre to each one, so by default
    /// the last owned weapon is centred. If some weaponOrder object is active (the last active one
    /// wins), the centre moves to the list index recorded at that object, unless that object is a
    /// knife. For example, with A, B and C all owned and B active, the list is A, B, C and the
    /// centre starts at 2. weaponListIndex is 1, so the centre becomes B, with A on the left and C
    /// on the right.
    /// </summary>
    void FindEquippedWeapon()
    {
        int activeGameObjectIndex = -1, weaponListIndex = -1;
        WeaponBehavior weapon = null;

            for(int i = 0; i < playerWeapons.weaponOrder.Length; ++i)
            {
                weapon = playerWeapons.weaponOrder[i].GetComponent<WeaponBehavior>();
                
                //null check
                if(!weapon)
                {
                    continue;
                }
                
                if(weapon.haveWeapon)
                {
                    //add
                    weapons.Add(weapon);
                    indexCenter = weapons.Count - 1;

                    MidWeapon.WeaponImg.sprite = weapon.mySprite;
                    MidWeapon.WeaponAmmo.text = weapon.bulletsLeft.ToString() + "/" + weapon.ammo.ToString();
                    MidWeapon.WeaponImg.enabled = MidWeapon.WeaponImg.sprite ? true : false;
                }
                if(playerWeapons.weaponOrder[i].activeSelf)
                {
                    activeGameObjectIndex = i;
                    // If the active object is not owned, this records the most recently added
                    // owned weapon before it.
                    weaponListIndex = indexCenter;
                }
            }
            if(activeGameObjectIndex != -1)
            {
                weapon = playerWeapons.weaponOrder[activeGameObjectIndex].GetComponent<WeaponBehavior>();

                if(weapon && weapon.type != WeaponBehavior.WeaponType.KNIFE)
                {
                    indexCenter = weaponListIndex;
                    MidWeapon.WeaponImg.sprite = weapon.mySprite;
                    MidWeapon.WeaponAmmo.text = weapon.bulletsLeft.ToString() + "/" + weapon.ammo.ToString();
                    MidWeapon.WeaponImg.enabled = MidWeapon.WeaponImg.sprite ? true : false;
                }
            }

            // With one weapon or none, the side slots stay blank from WeaponClean.
            if(weapons.Count <= 1)
            {
                return;
            }
            //left
            FindLeftWeapon();

            //right
            FindRightWeapon();
    }

    /// <summary>
    /// Wraps to the first entry: with 3 weapons and centre 2, the right slot becomes 0.
    /// </summary>
    void FindRightWeapon()
    {
        if(indexCenter < weapons.Count - 1)
        {
            indexRight = indexCenter + 1;
        }
        else
        {
            indexRight = 0;
        }

        RightWeapon.WeaponImg.sprite = weapons[indexRight].mySprite;
        RightWeapon.WeaponAmmo.text = weapons[indexRight].bulletsLeft.ToString() + "/" + weapons[indexRight].ammo.ToString();
        if(RightWeapon.WeaponImg.sprite == null)
        {
            RightWeapon.WeaponImg.enabled = false;
        }
        else
        {
            RightWeapon.WeaponImg.enabled = true;
        }
    }

    /// <summary>
    /// Wraps to the last entry: with 3 weapons and centre 0, the left slot becomes 2.
    /// </summary>
    void FindLeftWeapon()
    {
        if(indexCenter > 0)
        {
            indexLeft = indexCenter - 1;
        }
        else
        {
            indexLeft = weapons.Count - 1;
        }

        LeftWeapon.WeaponImg.sprite = weapons[indexLeft].mySprite;
        LeftWeapon.WeaponAmmo.text = weapons[indexLeft].bulletsLeft.ToString() + "/" + weapons[indexLeft].ammo.ToString();
        if(LeftWeapon.WeaponImg.sprite == null)
        {
            LeftWeapon.WeaponImg.enabled = false;
        }
        else
        {
            LeftWeapon.WeaponImg.enabled = true;
        }
    }

    void WeaponClean()
    {
        LeftWeapon.WeaponAmmo.text = RightWeapon.WeaponAmmo.text = MidWeapon.WeaponAmmo.text = string.Empty;
        LeftWeapon.WeaponImg.enabled = false;
        MidWeapon.WeaponImg.enabled = false;
        RightWeapon.WeaponImg.enabled = false;
        indexCenter = indexRight = indexLeft = -1;
    }
    
    /// <summary>
    /// The guard stops cycling with one weapon and avoids indexing an empty list.
    /// </summary>
    public void LeftWeaponButton()
    {
        if(weapons.Count <= 1)
        {
            return;
        }
        
        --indexCenter;
        if(indexCenter < 0)
        {
            indexCenter = weapons.Count - 1;
        }
        SetAllWeapons();
    }

    public void RightWeaponButton()
    {
        if(weapons.Count <= 1)
        {
            return;
        }
        ++indexCenter;
        if(indexCenter >= weapons.Count)
        {
            indexCenter = 0;
        }
        SetAllWeapons();
    }

    /// <summary>
    /// Redraws the centre slot, then derives both sides from the new centre, so the button handlers
    /// only need to move indexCenter.
    /// </summary>
    void SetAllWeapons()
    {
        MidWeapon.WeaponImg.sprite = weapons[indexCenter].mySprite;
        MidWeapon.WeaponAmmo.text = weapons[indexCenter].bulletsLeft.ToString() + "/" + weapons[indexCenter].ammo.ToString();
        if(MidWeapon.WeaponImg.sprite == null)
        {
            MidWeapon.WeaponImg.enabled = false;
        }
        else
        {
            MidWeapon.WeaponImg.enabled = true;
        }

        FindLeftWeapon();
        FindRightWeapon();

        m_WeaponName.text = weapons[indexCenter].gameObject.name;
    }

    /// <summary>
    /// Null entries in the array are skipped. The panel closes with bClosing still false, so
    /// OnDisable returns early.
    /// </summary>
    public void RestartLevel()
    {
        for(int i = 0; i < m_LevelSelectObjs.Length; ++i)
        {
            if (m_LevelSelectObjs[i] != null)
            {
                m_LevelSelectObjs[i].SetActive(true);
            }
        }

        gameObject.SetActive(false);
    }

    public void ClosePauseCanvas()
    {
        bClosing = true;
        gameObject.SetActive(false);
    }
    
    /// <summary>
    /// bClosing is set before deactivating so that OnDisable, which runs during SetActive(false),
    /// restores time scale and applies the weapon choice.
    /// </summary>
    public void ReturnToMenu()
    {
        SceneManagement.Load("Menu");

        bClosing = true;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Uses the game picked when the panel was last enabled, so the link matches the name and image
    /// shown.
    /// </summary>
    public void OpenOtherGameLink()
    {
        Application.OpenURL(m_OtherGames[m_OtherGameIndex].GameLink);
    }
}
