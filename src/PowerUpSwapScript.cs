/*
 * Each time it is enabled, shows the colour sprite on this object's Image when the flag for m_Type
 * is exactly 1, and the grey sprite otherwise.
 */
using UnityEngine;

public class PowerUpSwapScript : MonoBehaviour 
{
    public PowerUp.Type m_Type;
    public Sprite       m_Colour;
    public Sprite       m_Grey;

    void OnEnable()
    {
        // Any value other than 0 or 1 also shows grey. A type outside these four cases, such as
        // none, leaves the current sprite unchanged.
        switch (m_Type)
        {
            case PowerUp.Type.armor:
                if (PowerUp.armor != 1)
                {
                    GetComponent<UnityEngine.UI.Image>().sprite = m_Grey;
                }
                else
                {
                    GetComponent<UnityEngine.UI.Image>().sprite = m_Colour;
                }
                break;
            case PowerUp.Type.bullet:
                if (PowerUp.bullet != 1)
                {
                    GetComponent<UnityEngine.UI.Image>().sprite = m_Grey;
                }
                else
                {
                    GetComponent<UnityEngine.UI.Image>().sprite = m_Colour;
                }
                break;
            case PowerUp.Type.bulletRIP:
                if (PowerUp.bulletRIP != 1)
                {
                    GetComponent<UnityEngine.UI.Image>().sprite = m_Grey;
                }
                else
                {
                    GetComponent<UnityEngine.UI.Image>().sprite = m_Colour;
                }
                break;
            case PowerUp.Type.speed:
                if (PowerUp.speed != 1)
                {
                    GetComponent<UnityEngine.UI.Image>().sprite = m_Grey;
                }
                else
                {
                    GetComponent<UnityEngine.UI.Image>().sprite = m_Colour;
                }
                break;
        }
    }
}
