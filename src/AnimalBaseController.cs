/*
 * Base for animal movement. It moves the transform toward a target at a speed scaled by frame
 * time, and mirrors the transform horizontally to face the target. is_flip records whether
 * localScale.x has been negated, so each mirror happens once per change of direction.
 */
using UnityEngine;


public abstract class AnimalBaseController : MonoBehaviour
{
    protected bool is_flip;

    protected void _moveBase(Vector3 targetPosition, float speed)
    {
        // MoveTowards never overshoots, so repeated calls stop exactly on targetPosition.
        float step = speed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, step);
    }

    protected void _lookBase(Vector3 targetPosition, float speed)
    {
        _flip(targetPosition);
    }

    private void _flip(Vector3 targetPosition)
    {
        //動物の向きを動かす座標の方向に合わせる(Flip)
        if (targetPosition.x - transform.position.x >= 0)
        {
            // When the target is at or to the right, x scale is negated only if it is not already
            // flipped.
            if (!is_flip)
            {
                transform.localScale = new Vector3(
                    transform.localScale.x * -1,
                    transform.localScale.y,
                    transform.localScale.z
                );
                is_flip = true;
            }
        }
        else
        {
            if (is_flip)
            {

                // Abs restores a positive x scale instead of negating again, so the result is
                // positive even if the scale had changed sign elsewhere.
                transform.localScale = new Vector3(
                    Mathf.Abs(transform.localScale.x),
                    transform.localScale.y,
                    transform.localScale.z
                );
                is_flip = false;
            }
        }
    }


    private void _rotate(Vector3 targetPosition, float speed)
    {
    }

    private float _getAim(Vector2 from, Vector2 to)
    {
        // dy holds the x difference and dx the y difference, so Atan2(dx, dy) is the usual angle
        // from the x axis. A difference of (0,1) gives 90, and Abs folds (0,-1) to 90 as well.
        float dy = to.x - from.x;
        float dx = to.y - from.y;
        float rad = Mathf.Atan2(dx, dy);
        return Mathf.Abs(rad * Mathf.Rad2Deg);
    }



}
