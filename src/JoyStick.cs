using UnityEngine;

public class JoyStick : MonoBehaviour
{
    public float radius = 50f;

    // The offset of a touch within radius of the centre (position, in screen pixels), divided by radius.
    public Vector2 GetPosition()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Vector3 offset = ((Vector3)Input.GetTouch(i).position - transform.position) * (1 / radius);
            if (offset.magnitude <= 1)
                return new Vector2(offset.x, offset.y);
        }
        return new Vector2(0, 0);
    }
}
