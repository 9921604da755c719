/*
 * Turns touches into two virtual analog sticks: a touch left of DorveroTools.halfScreen.x drives
 * stick 0, and any other touch drives stick 1. OnPress places the base and knob widgets under the
 * finger and enables that control on the hero. OnUpdate follows the same touch ID each frame,
 * keeps the knob within the base and sends an angle and a 0-to-1 speed. Release sends a last
 * reading at the press point and then disables the control. Each AnalogStick's transparency drives
 * its widgets' alpha.
 */
using UnityEngine;

public class DualAnalogSricks : InputMethod
{
    public UIWidget leftStickBaseWidget;
    public UIWidget leftStickWidget;
    public UIWidget rightStickBaseWidget;
    public UIWidget rightStickWidget;

    AnalogStick leftStick = new AnalogStick();
    AnalogStick rightStick = new AnalogStick();

    /// <summary>
    /// Per-stick state shared by OnPress, OnUpdate and SetAngleAndSpeed; touchID ties the stick to
    /// one finger and active gates OnUpdate.
    /// </summary>
    class AnalogStick
    {
        public Vector2 startPos;
        public Vector2 currentPos;
        public int touchID;
        public bool active;
        public float transparency;
    }


    /// <summary>
    /// Once the knob is clamped, this runs from 0 at the base center to 1 at the rim.
    /// </summary>
    public float GetSpeed(Vector2 startPos, Vector2 currentPos, float maxDistance)
    {
        return Vector2.Distance(startPos, currentPos) / maxDistance;
    }
    
    /// <summary>
    /// Pulls other straight toward center until it sits exactly distance away; closer points come
    /// back unchanged. Example: center (0,0), other (100,0) and distance 60 give dir (-1,0) times
    /// 40, for a result of (60,0).
    /// </summary>
    public static Vector2 ClampDistance(Vector2 center, Vector2 other, float distance)
    {
        Vector2 result = other;
        float dist = Vector2.Distance(center, other);
        if (dist > distance)
        {
            Vector2 dir = center - other;
            dir = dir.normalized;
            dir *= dist - distance;
            other += dir;
            result = other;
        }

        return result;
    }

    public override void OnPress(Hero player, bool isDown)
    {
        // Scaled into the units of DorveroTools.halfScreen, which the side test and widget
        // placement below rely on.
        Vector2 pos = Vector2.Scale(DorveroTools.NGUIScreenSizeAdjustment, UICamera.lastTouchPosition);
        if (isDown)
        {
            if (pos.x < DorveroTools.halfScreen.x)
            {
                leftStick.active = true;
                // A later press on the same half overwrites touchID, so the newer finger takes
                // over the stick.
                leftStick.touchID = UICamera.currentTouchID;
                leftStick.startPos = leftStick.currentPos = pos;
                // Placement is relative to the screen center and clamped so the base stays on
                // screen sideways and never sits above the center. With halfScreen (480,320) and a
                // 200-unit base, x stays within -380..380 and y within -220..0.
                float xStart = leftStick.startPos.x - DorveroTools.halfScreen.x;
                xStart = Mathf.Clamp(xStart, -DorveroTools.halfScreen.x + leftStickBaseWidget.width * 0.5f, DorveroTools.halfScreen.x - leftStickBaseWidget.width * 0.5f );
                float yStart = leftStick.startPos.y - DorveroTools.halfScreen.y;
                yStart = Mathf.Clamp(yStart, -DorveroTools.halfScreen.y + leftStickBaseWidget.height * 0.5f, 0.0f);
                leftStickWidget.cachedTransform.localPosition = leftStickBaseWidget.cachedTransform.localPosition = new Vector2(xStart, yStart);
                leftStick.transparency = 0.1f;

                player.SetControlEnabled(0, true);
            }
            else
            {
                rightStick.active = true;
                rightStick.touchID = UICamera.currentTouchID;
                rightStick.startPos = rightStick.currentPos = pos;
                float xStart = rightStick.startPos.x - DorveroTools.halfScreen.x;
                xStart = Mathf.Clamp(xStart, -DorveroTools.halfScreen.x + rightStickBaseWidget.width * 0.5f, DorveroTools.halfScreen.x - rightStickBaseWidget.width * 0.5f);
                float yStart = rightStick.startPos.y - DorveroTools.halfScreen.y;
                yStart = Mathf.Clamp(yStart, -DorveroTools.halfScreen.y + rightStickBaseWidget.height * 0.5f, 0.0f);
                rightStickWidget.cachedTransform.localPosition = rightStickBaseWidget.cachedTransform.localPosition = new Vector2(xStart, yStart);
                rightStick.transparency = 1.0f;

                player.SetControlEnabled(1, true);
            }
        }
        else
        {
            // Only the stick owned by the released finger is let go.
            if (leftStick.active && leftStick.touchID == UICamera.currentTouchID)
            {
                leftStick.active = false;
                // Sends one last reading with the knob back at the press point, clamped to the
                // base, before control is disabled.
                leftStick.currentPos = leftStick.startPos;
                SetAngleAndSpeed(player, leftStick, leftStick.currentPos, leftStickWidget, leftStickBaseWidget);
                player.SetControlEnabled(0 , false);
            }
            if (rightStick.active && rightStick.touchID == UICamera.currentTouchID)
            {
                rightStick.active = false;
                rightStick.currentPos = rightStick.startPos;
                SetAngleAndSpeed(player, rightStick, rightStick.currentPos, rightStickWidget, rightStickBaseWidget);

                player.SetControlEnabled(1, false);
            }
        }


        // With no touches left, both sticks stop following fingers even without a matching
        // release; the hero's controls are left as they are.
        if (UICamera.touchCount == 0)
        {
            leftStick.active = false;
            rightStick.active = false;
        }
    }

    private void SetAngleAndSpeed(Hero player, AnalogStick stick, Vector2 position, UIWidget stickWidget, UIWidget stickBaseWidget)
    {
        stick.currentPos = position;
        stickWidget.cachedTransform.localPosition = stick.currentPos - DorveroTools.halfScreen;
        // Cap distance to center
        stickWidget.cachedTransform.localPosition = ClampDistance(stickBaseWidget.cachedTransform.localPosition, stickWidget.cachedTransform.localPosition, stickBaseWidget.width / 2 - stickWidget.width / 2);

        float angle = DorveroTools.GetAngle(stickBaseWidget.cachedTransform.localPosition, stickWidget.cachedTransform.localPosition);
        // The radius is half the base width minus half the knob width, so a 200-wide base and an
        // 80-wide knob give 60.
        float speed = GetSpeed(stickBaseWidget.cachedTransform.localPosition, stickWidget.cachedTransform.localPosition, stickBaseWidget.width / 2 - stickWidget.width / 2);

        // GameCamera.cameraTargetXZAngle is added to the stick angle before it reaches the hero.
        player.SetControlDirection(stick == leftStick ? 0 : 1, angle + GameCamera.cameraTargetXZAngle, speed);

        stick.transparency = 0.5f;
    }

    public override void OnUpdate(Hero player)
    {
        if (leftStick.active)
        {
            // The touch is read by its stored ID, not the last touch, so both sticks can move at
            // once.
            leftStick.currentPos = UICamera.GetTouch(leftStick.touchID).pos;
            leftStick.currentPos = Vector2.Scale(DorveroTools.NGUIScreenSizeAdjustment, leftStick.currentPos);

            leftStickWidget.cachedTransform.localPosition = leftStick.currentPos - DorveroTools.halfScreen;
            // Cap distance to center
            leftStickWidget.cachedTransform.localPosition = ClampDistance(leftStickBaseWidget.cachedTransform.localPosition, leftStickWidget.cachedTransform.localPosition, leftStickBaseWidget.width / 2 - leftStickWidget.width / 2);

            float angle = DorveroTools.GetAngle(leftStickBaseWidget.cachedTransform.localPosition, leftStickWidget.cachedTransform.localPosition);
            float speed = GetSpeed(leftStickBaseWidget.cachedTransform.localPosition, leftStickWidget.cachedTransform.localPosition, leftStickBaseWidget.width / 2 - leftStickWidget.width / 2);

            player.SetControlDirection(0, angle + GameCamera.cameraTargetXZAngle, speed);

            leftStick.transparency = 0.5f;
        }
        if (rightStick.active)
        {
            rightStick.currentPos = UICamera.GetTouch(rightStick.touchID).pos;
            rightStick.currentPos = Vector2.Scale(DorveroTools.NGUIScreenSizeAdjustment, rightStick.currentPos);

            rightStickWidget.cachedTransform.localPosition = rightStick.currentPos - DorveroTools.halfScreen;
            // Cap distance to center
            rightStickWidget.cachedTransform.localPosition = ClampDistance(rightStickBaseWidget.cachedTransform.localPosition, rightStickWidget.cachedTransform.localPosition, rightStickBaseWidget.width / 2 - rightStickWidget.width / 2);

            float angle = DorveroTools.GetAngle(rightStickBaseWidget.cachedTransform.localPosition, rightStickWidget.cachedTransform.localPosition);
            float speed = GetSpeed(rightStickBaseWidget.cachedTransform.localPosition, rightStickWidget.cachedTransform.localPosition, rightStickBaseWidget.width / 2 - rightStickWidget.width / 2);

            player.SetControlDirection(1, angle + GameCamera.cameraTargetXZAngle, speed);

            rightStick.transparency = 0.5f;
        }

        // Held sticks are reset to 0.5 each frame and this line then subtracts the frame time, so
        // alpha fades only after release and reaches zero about half a second later.
        leftStickBaseWidget.alpha = leftStickWidget.alpha = leftStick.transparency -= Time.deltaTime;
        rightStickBaseWidget.alpha = rightStickWidget.alpha = rightStick.transparency -= Time.deltaTime;
    }
}
