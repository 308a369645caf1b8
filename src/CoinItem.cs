/*
 * Runs a drop-and-bounce motion as a per-frame state machine instead of a coroutine, so the coin
 * moves only when ExternalUpdate is called. StartDrop picks random launch values and enters
 * Bounce. The coin bounces until bounceLimit landings or until a hop is too weak, waits
 * stopLifeTime in Stop, then calls RequestPush, which marks it Dead and runs the AfterDrop hook.
 */
using UnityEngine;

public class CoinItem : MonoBehaviour
{
    private Vector2 spreadMin = new Vector2(-2.0f, 2.0f);
    private Vector2 spreadMax = new Vector2(2.0f, 3.0f);

    private const float boundPower = 0.5f;
    private const int bounceLimit = 6;

    /// <summary>
    /// It starts as Dead, so ExternalUpdate does nothing until StartDrop runs.
    /// </summary>
    private State state = State.Dead;
    private int currentBounce = 0;

    private Vector3 moveTic;
    private Vector3 moveForce;
    private float stopLifeTime;
    private float stopElapsed;

    private float upPower;
    private float bounce;
    private float bouncePower;
    private float fakeGround;

    private float gravity = 9.8f;

    private enum State
    {
        Bounce,
        Stop,
        Dead
    }

    public void SetSpreadMinMax(Vector2 min, Vector2 max)
    {
        spreadMin = min;
        spreadMax = max;
    }

    public void StartDrop()
    {
        Vector3 itemPos = transform.position;
        moveForce = new Vector3(Random.Range(spreadMin.x, spreadMax.x), Random.Range(spreadMin.y, spreadMax.y), 0) * 7.5f;
        // The rest time after landing is 0.5 to 1 second.
        stopLifeTime = 0.5f + (Random.value * 0.5f);

        upPower = Random.Range(spreadMin.y, spreadMax.y) * boundPower;
        bouncePower = upPower;
        bounce = 0.4f + (Random.value * 0.1f);

        float groundY = GameHost.GameScreen.BattleOffsetLeftBottom.y;
        float bounceMax = groundY + 4;
        fakeGround = itemPos.y > bounceMax ? Random.Range(groundY + 0.5f, bounceMax) : itemPos.y + 0.2f;

        stopElapsed = 0;
        currentBounce = 0;
        state = State.Bounce;
    }

    public void ExternalUpdate()
    {
        if (state == State.Dead)
        {
            return;
        }

        if (state == State.Bounce)
        {
            moveTic = moveForce;
            moveTic.y += upPower;

            transform.position += moveTic * Time.unscaledDeltaTime;
            moveForce.x = Mathf.Lerp(moveForce.x, 0f, Time.unscaledDeltaTime * 1f);
            upPower -= gravity * gravity * Time.unscaledDeltaTime;

            if (transform.position.y <= fakeGround)
            {
                currentBounce++;
                // The sixth landing ends the motion at once, even if the hop is still strong.
                if (currentBounce == bounceLimit)
                {
                    state = State.Stop;
                    return;
                }

                moveForce.y *= bounce;
                moveForce.x *= bounce * 1.5f;

                upPower = bouncePower + -upPower * 0.2f;
                bounce *= 0.85f;
                bouncePower *= bounce;

                // The cutoff here is an upward speed of 1, so weak hops end early.
                if (upPower < 1f)
                {
                    upPower = 0f;
                    bounce = 0f;
                    state = State.Stop;
                }
            }
        }
        else if (state == State.Stop)
        {
            // Stop counts scaled time, while Bounce moves in unscaled time.
            stopElapsed += Time.deltaTime;
            if (stopElapsed > stopLifeTime)
            {
                RequestPush();
            }
        }
    }

    /// <summary>
    /// Setting Dead before the hook stops any further updates, even when this is called directly to
    /// end the coin early.
    /// </summary>
    public void RequestPush()
    {
        state = State.Dead;
        AfterDrop();
    }

    protected virtual void AfterDrop()
    {
    }
}
