/*
 * On every enable, reads the FinishedTutorial flag, which defaults to 0. Until the tutorial is
 * finished only tutorialGameObjectA shows; after that, the play object and tutorialGameObjectB
 * show instead.
 */
using UnityEngine;

public class TutorialButtonController : MonoBehaviour
{
    [SerializeField]
    private GameObject playGameObject;
    [SerializeField]
    private GameObject tutorialGameObjectA;
    [SerializeField]
    private GameObject tutorialGameObjectB;

    private void OnEnable()
    {
        int tutorialFinished = PlayerPrefs.GetInt("FinishedTutorial", 0);
        bool tutorialNotFinished = (0 == tutorialFinished);
        playGameObject.SetActive(!tutorialNotFinished);
        tutorialGameObjectA.SetActive(tutorialNotFinished);
        tutorialGameObjectB.SetActive(!tutorialNotFinished);
    }
}
