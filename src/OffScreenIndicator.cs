/*
 * Places a UI arrow on the edge of a padded screen rectangle, in the direction of an off-screen
 * point, and rotates it to face that point. Activate shows the sprite at half alpha and converts
 * the raw screen position to coordinates relative to the screen centre. While active, Update
 * intersects the line from the centre towards the point with the rectangle, and SetRotation turns
 * the arrow to the same angle. Deactivate hides the arrow by setting alpha to zero.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class OffScreenIndicator : MonoBehaviour
{
    private Vector3 screenAdjustment;
    private float slope;
    private Vector3 rawPosition;
    private Vector3 screenPosition;

    private float minX;
    private float maxX;
    private float minY;
    private float maxY;

    private float posX;
    private float posy;
    private float padding;

    bool activated;

    UISprite sprite;

    void Awake()
    {
        padding = 30;

        // The bounds are half of DorveroTools.NGUIScreenSize, inset by 30 of padding and centred
        // on zero to match localPosition.
        minX = -DorveroTools.NGUIScreenSize.x / 2 + padding;
        maxX = DorveroTools.NGUIScreenSize.x / 2 - padding;
        minY = -DorveroTools.NGUIScreenSize.y / 2 + padding;
        maxY = DorveroTools.NGUIScreenSize.y / 2 - padding;
        activated = false;

        sprite = GetComponent<UISprite>();
    }


    void Start()
    {
        screenAdjustment = new Vector3(DorveroTools.halfScreen.x, DorveroTools.halfScreen.y, 0);
        screenPosition = Vector3.zero;
    }

    void Update()
    {
        if (activated)
        {
            // This is the slope of the line from the screen centre to the point, used for both
            // edge intersections below.
            slope = screenPosition.y / screenPosition.x;

            float newX, newY;

            //Top or bottom
            if (screenPosition.y < 0)
            {
                newY = minY;
                newX = minY / slope;
            }
            else
            {
                newY = maxY;
                newX = maxY / slope;
            }

            if (newX < minX)
            {
                newY = slope * minX;
                newX = minX;
            }
            else if (newX > maxX)
            {
                newY = slope * maxX;
                newX = maxX;
            }

            transform.localPosition = new Vector3(newX, newY, 0);

            SetRotation();
        }
    }

    public void Activate(Vector3 newRawPosition)
    {
        activated = true;

        GetComponent<UISprite>().alpha = 0.5f;

        SetRawPosition(newRawPosition);
    }

    public void Deactivate()
    {
        activated = false;

        GetComponent<UISprite>().alpha = 0.0f;
    }

    private void SetRawPosition(Vector3 newRawPosition)
    {
        rawPosition = newRawPosition;

        // A point behind the camera has negative z and projects mirrored through the screen
        // centre, so it is mirrored back through the centre to point the arrow the right way.
        if (rawPosition.z < 0)
        {
            rawPosition = screenAdjustment * 2 - rawPosition;
        }

        screenPosition = rawPosition - screenAdjustment;
    }

    private void SetRotation()
    {
        // The angle is measured from the screen centre to the point and converted to degrees, so
        // the arrow rotates about z to face it.
        float yAxis = rawPosition.y - DorveroTools.halfScreen.y;
        float xAxis = rawPosition.x - DorveroTools.halfScreen.x;
        float angle = Mathf.Atan2(yAxis, xAxis);
        angle *= Mathf.Rad2Deg;

        transform.eulerAngles = new Vector3(0, 0, angle);
    }
}
