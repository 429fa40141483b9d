/*
 * A tutorial panel that remembers which GameTutorial opened it and tells that GameTutorial when
 * the close button hides it.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    private GameTutorial gameTutorial;

    public void ShowTutorial(GameTutorial gameTutorial)
    {
        this.gameTutorial = gameTutorial;
        gameObject.SetActive(true);
    }

    //关闭按钮
    public void CloseButton()
    {
        gameObject.SetActive(false);
        // ShowTutorial must have run first so that gameTutorial is set.
        gameTutorial.CloseTutorial();
    }
}
