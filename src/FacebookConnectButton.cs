/*
 * Listens for the login result only while enabled and turns the button background blue once a
 * login succeeds; failures and the error string are ignored.
 */
using UnityEngine;

public class FacebookConnectButton : MonoBehaviour
{
    public UISprite buttonBackground;
    
    private void OnEnable()
    {
        // Pairing this with the removal in OnDisable keeps a disabled or destroyed button from
        // receiving the event.
        Messenger<SERVICE_RESULTS, string>.AddListener(EventManager.GetStringFromEnum(GAME_EVENTS.SERVICES_FB_LOGIN_RESULT), OnLogin);
    }
    
    private void OnDisable()
    {
        Messenger<SERVICE_RESULTS, string>.RemoveListener(EventManager.GetStringFromEnum(GAME_EVENTS.SERVICES_FB_LOGIN_RESULT), OnLogin);
    }
    
    private void Start ()
    {
    }
    
    private void OnLogin(SERVICE_RESULTS result, string error)
    {
        if (result == SERVICE_RESULTS.SUCCESSFUL)
        {
            ChangeColorToBlue();
        }
    }
    
    private void ChangeColorToBlue()
    {
        buttonBackground.color = new Color(0.0f, 0.4f, 1f);
    }
}
