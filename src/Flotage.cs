using UnityEngine;

/// <summary>
/// Floating debris of the level map: it rises slowly through rect (the map's area) and comes back
/// in at the bottom. It runs after its MoveFollow, which places it for the camera's parallax.
/// </summary>
public class Flotage : MonoBehaviour
{
    public Rect rect;

    [SerializeField]
    float speed = 10;

    float rise;

    void LateUpdate()
    {
        rise += speed * Time.deltaTime;
        Vector3 p = transform.localPosition;
        float y = (p.y + rise - rect.y) % rect.height;
        p.y = rect.y + (y < 0 ? y + rect.height : y);
        transform.localPosition = p;
    }
}
