/*
 * Keeps a coloured progress bar above a character's head and fades it as alpha counts down each
 * frame; SetCharacter must be called before the first LateUpdate.
 */
using UnityEngine;

public class HealthBar : OptimizedGameObject
{
    UIProgressBar progressBar;
    CharacterBase character;
    [System.NonSerialized]
    public float alpha;

    void Awake()
    {
        progressBar = GetComponent<UIProgressBar>();
    }

    void LateUpdate()
    {
        // Projects a point 0.25 units above the head to screen pixels, then shifts it so the
        // screen centre becomes the origin.
        Vector2 barPosition = (Vector2) GameManager.gameCamera.cachedCamera.WorldToScreenPoint(character.headTopEnd.position + Vector3.up * 0.25f) - new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
        // Scales into UI units and moves left by half the bar width so the bar is centred over the
        // head.
        barPosition = Vector2.Scale(barPosition, DorveroTools.NGUIScreenSizeAdjustment) - new Vector2(progressBar.foregroundWidget.width * 0.5f, 0f);

        cachedTransform.localPosition = barPosition;
        progressBar.backgroundWidget.alpha = progressBar.foregroundWidget.alpha = alpha;
        // Setting alpha to 1 keeps the bar visible for about one second before it reaches zero.
        alpha -= Time.deltaTime;
    }

    public float value
    {
        get
        {
            return progressBar.value;
        }

        set
        {
            progressBar.value = value;

            // Below 0.25 is red, below 0.5 yellow and anything else green, e.g. 0.3 is yellow.
            if(progressBar.value < 0.25f)
                progressBar.foregroundWidget.color = Color.red;
            else if(progressBar.value < 0.5f)
                progressBar.foregroundWidget.color = Color.yellow;
            else
                progressBar.foregroundWidget.color = Color.green;
        }
    }

    public void SetCharacter(CharacterBase character)
    {
        this.character = character;
    }
}
