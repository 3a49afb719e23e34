/*
 * Holds one level button's serialized settings and visuals, and switches them between locked and
 * unlocked looks. Locking clears unlock, shows the grey sprite and the lock object, and hides the
 * stars; unlocking does the reverse with the color sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectButton : MonoBehaviour {

    [SerializeField]
    bool unlock;
    [SerializeField]
    int index;
    [SerializeField]
    string levelSceneName;
    //UI Fields
    [SerializeField]
    Sprite greySprite;
    [SerializeField]
    Sprite colorSprite;
    [SerializeField]
    GameObject lockGameObject;
    [SerializeField]
    GameObject starsRootPanel;
    [SerializeField]
    Image image;
    [SerializeField]
    Image[] stars;

    #region Properties
    public int Index { get { return index; } }
    /// <summary>
    /// Setting this changes only the flag; the sprite and lock visuals change only through
    /// SetLockMode or SetUnlockMode.
    /// </summary>
    public bool Unlock { get { return unlock;  } set { unlock = value ;} }
    public string LevelSceneName { get { return levelSceneName; } }
    public Sprite  GreySprite { get { return greySprite; } }
    public Sprite ColorSprite { get { return colorSprite; } }
    public GameObject LockGameObject { get { return lockGameObject; } }
    public GameObject StarsRootPanel { get { return starsRootPanel; } }
    public Image UI { get { return image; } }
    public Image[] Stars { get { return stars; } }
    #endregion

    public void SetLockMode()
    {
        unlock = false;
        image.sprite = greySprite;
        starsRootPanel.SetActive(false);
        LockGameObject.SetActive(true); 
    }

    public void SetUnlockMode()
    {
        unlock = true;
        image.sprite = colorSprite;
        LockGameObject.SetActive(false);
        starsRootPanel.SetActive(true); 
    }

    public void ActiveStars(int amount, Sprite gold, Sprite grey)
    {
        // Amounts below zero or above the star count leave the sprites unchanged. Otherwise the
        // first amount stars turn gold: amount 2 with three stars gives gold, gold, grey.
        if (stars == null || amount > stars.Length || amount < 0)
            return;
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].sprite = (amount > i) ? gold : grey;
        }
    }

}
