using UnityEngine;

public class LevelFinishBonusScore : StateMachineBehaviour
{

	[SerializeField]
	private ResultScreenController resultScreen;
	
	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// The reference is looked up lazily because a state machine behaviour cannot be given
		// scene references. FindObjectOfType only finds active objects.
		if (!resultScreen)
		{
			resultScreen = FindObjectOfType<ResultScreenController>();
		}
	}
	
	// OnStateExit is called before OnStateExit is called on any state inside this state machine
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// If no result screen is found, the bonus animation is skipped without error.
		if (!resultScreen)
		{
			return;
		}
		resultScreen.StartTimeCompletionBonusAnimation();
	}
}
