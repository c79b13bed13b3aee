/*
 * Spawns a touch effect prefab wherever a new touch begins, destroys it three seconds later, and
 * survives scene loads. On wake and after each level load, it hides the TouchEffect layer from the
 * main camera.
 */
using UnityEngine;

public class TouchEffectManager : MonoBehaviour
{
    [SerializeField]
    private GameObject touchEffectObj;
    [SerializeField]
    private Camera cam;

    private readonly float timeToDetroy = 3f;
    private readonly float zOffset = 5f;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // The shift sets only that layer's bit and ~ inverts it; assigning replaces the whole
        // mask, so every other layer becomes visible.
        Camera.main.cullingMask = ~(1 << LayerMask.NameToLayer("TouchEffect"));
    }

    private void Update()
    {
        Touch[] touches = Input.touches;
        for (int i = 0; i < touches.Length; i++)
        {
            if (touches[i].phase == TouchPhase.Began)
            {
                // The effect sits 5 units along the ray through the touch, cast from cam, which
                // need not be the main camera.
                Vector3 point = cam.ScreenPointToRay(touches[i].position).GetPoint(zOffset);
                GameObject effect = Instantiate(touchEffectObj, point, Quaternion.identity);
                Destroy(effect, timeToDetroy);
            }
        }
    }

    private void OnLevelWasLoaded(int level)
    {
        // Repeated here because a newly loaded scene can bring its own main camera.
        Camera.main.cullingMask = ~(1 << LayerMask.NameToLayer("TouchEffect"));
    }
}
