/*
 * Plays a scale punch: the object snaps to an enlarged or shrunk size, then eases back to its
 * Awake scale over one second with an overshooting ease. Setting the public animate flag triggers
 * one upward punch next frame, after which Update clears it.
 */
using System.Collections;
using UnityEngine;

public class ComboMultiplierNumber : MonoBehaviour
{
    private Hashtable animationOptions;

    public bool animate;

    private Vector3 originalScale;

    private void Awake()
    {
        animationOptions = new Hashtable();
        originalScale = transform.localScale;
    }

    private void Update()
    {
        if (animate)
        {
            Animate(true);
            animate = false;
        }
    }

    public void Animate(bool up)
    {
        if (up)
        {
            // Upward punch sets x and y to 1.8 times the original, so 1 becomes 1.8; z stays
            // unchanged.
            transform.localScale = new Vector3(originalScale.x * 1.8f, originalScale.y * 1.8f, originalScale.z);

            animationOptions.Clear();
            animationOptions.Add("scale", originalScale);
            animationOptions.Add("easetype", iTween.EaseType.easeOutBack);
            animationOptions.Add("time", 1f);

            iTween.ScaleTo(gameObject, animationOptions);
        }
        else
        {
            transform.localScale = new Vector3(originalScale.x * 0.7f, originalScale.y * 0.7f, originalScale.z);

            animationOptions.Clear();
            animationOptions.Add("scale", originalScale);
            animationOptions.Add("easetype", iTween.EaseType.easeOutBack);
            animationOptions.Add("time", 1f);
            iTween.ScaleTo(gameObject, animationOptions);
        }
    }
}
