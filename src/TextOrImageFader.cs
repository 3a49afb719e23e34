/*
 * Fades a set of UI texts and images to transparent, then deactivates its own GameObject. FadeOut
 * sets bFadingOut and starts a coroutine that runs once per frame; callers can tell the fade has
 * finished when bFadingOut is true and the object is inactive.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TextOrImageFader : MonoBehaviour
{
    public float FadeSpeed;

    public Text[] m_Texts;
    public Image[] m_Images;
    [HideInInspector]
    public bool bFadingOut = false; 
    public void FadeOut()
    {
        bFadingOut = true;
        StartCoroutine(FadeOutCoroutine());
    }

    private IEnumerator FadeOutCoroutine()
    {
        float Alpha = 1;
        while (true)
        {
            // Alpha always restarts at 1, whatever the current colors are. With FadeSpeed 2 it
            // reaches 0 after about half a second, and it is clamped so it never goes negative.
            Alpha = Mathf.Max(0, Alpha - Time.deltaTime * FadeSpeed);

        for (int i = 0; i < m_Images.Length; i++)
        {
            m_Images[i].color = new Color(m_Images[i].color.r, m_Images[i].color.g, m_Images[i].color.b, Alpha);
            }

        for (int i = 0; i < m_Texts.Length; i++)
            {
                m_Texts[i].color = new Color(m_Texts[i].color.r, m_Texts[i].color.g, m_Texts[i].color.b, Alpha);
            }
            if (Alpha <= 0)
                break;
            else
            yield return new WaitForEndOfFrame();
       

        }
        this.gameObject.SetActive(false);
    }
}
