using UnityEngine;

/// <summary>
/// On the main camera: follows the hero (tag "Player") at offset; turns made by ChangeViewPanel
/// (RotateAround on this camera) are kept by carrying the current offset along.
/// </summary>
public class CameraOrbit : MonoBehaviour
{
    public Vector3 offset = new Vector3(0f, 33f, -18f);

    Transform target;
    Vector3 lastTargetPosition;
    bool isFollowing;

    void OnEnable()
    {
        isFollowing = false;
    }

    void LateUpdate()
    {
        if (target == null)
        {
            GameObject hero = GameObject.FindGameObjectWithTag("Player");
            if (hero == null)
            {
                return;
            }
            target = hero.transform;
            isFollowing = false;
        }

        if (isFollowing)
        {
            offset = transform.position - lastTargetPosition;
        }
        transform.position = target.position + offset;
        if (!isFollowing)
        {
            transform.LookAt(target.position + new Vector3(0, 0.375f, 0));
        }
        lastTargetPosition = target.position;
        isFollowing = true;
    }
}
