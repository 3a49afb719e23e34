/*
 * Sets this object's Image to a gold or grey sprite each time it is enabled, based on the current
 * difficulty highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarHandleScript : MonoBehaviour
{
    public int m_StarIndex;

    public Sprite m_GreyStar;
    public Sprite m_GoldStar;

    private Image m_ThisStar;

	void Awake ()
    {
        m_ThisStar = GetComponent<Image>();
    }
    private void OnEnable()
    {
        // The comparison is inclusive: a highlight of 2 turns every star with index 2 or less
        // gold.
        if(DynamicDifficultyManager.Instance.GetDifficultyHighlight() >= m_StarIndex)
        {
            m_ThisStar.sprite = m_GoldStar;
        }
        else
        {
            m_ThisStar.sprite = m_GreyStar;
        }
    }
}
