/*
 * Singleton that caps the frame rate at 60 in Init and finds the scene's Hero on first use of
 * player.
 */
using UnityEngine;

public class GameManagerBase : MonoSingleton<GameManagerBase>
{
    private static Hero _player;
    public static Hero player
    {
        get
        {
            if (_player == null)
            {
                _player = FindObjectOfType<Hero>(); 
            }
            return _player;
        }
    }

    public override void Init()
    {
        Application.targetFrameRate = 60;
    }
}
