using UnityEngine;

public class LookAtObject : MonoBehaviour
{
    public Transform Target;

    void Start()
    {
        // Falls back to the main camera. Camera.main is null if no camera is tagged MainCamera.
        if (!Target)
        {
            Target = Camera.main.transform;
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Runs in LateUpdate so it aims after the target has moved this frame.
        transform.LookAt(Target);
    }
}
