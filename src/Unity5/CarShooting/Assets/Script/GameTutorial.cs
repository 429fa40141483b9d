/*
 * Runs the tutorial steps in order with the game paused, picking the Chinese or English step list
 * by language, and marks the tutorial finished once the last step closes.
 */
using UnityEngine;

public class GameTutorial : MonoBehaviour {

	public Tutorial[] tutorials_cn;
	public Tutorial[] tutorials_en;
	public Tutorial[] tutorials;
	private int nowStep;

	public void CheckTutorialWasFinished()
	{
		if(!PlayerInformation.wasTutorialFinished)
		{
			if(Localization.language=="简体中文")
			{
				tutorials=tutorials_cn;
			}else
			{
				tutorials=tutorials_en;
			}
			OpenTutorial();
		}else
		{
		}
	}

	private void OpenTutorial()
	{
		// Time stays frozen until CloseTutorial runs, and the step receives this component when it
		// is shown.
		Time.timeScale=0;
		tutorials[nowStep].ShowTutorial(this);
	}

	public void CloseTutorial()
	{
		Time.timeScale=1;
		nowStep++;
		if(nowStep<tutorials.Length)
		{
			Next();
		}else
		{
			Finish();
		}
	}

	private void Next()
	{
		OpenTutorial();
	}

	private void Finish()
	{
		PlayerInformation.TutorialFinish();
	}
}
