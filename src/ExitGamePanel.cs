using UnityEngine;

public class ExitGamePanel : GUIPanelBase 
{
    public void ExitGame()
    {
        // Quits the application unless CBBinding.onBackPressed returns true.
        if(Chartboost.CBBinding.onBackPressed())
            return;
        else
            Application.Quit();
    }
}
