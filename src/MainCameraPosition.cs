using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainCameraPosition : MonoBehaviour
{

    public static Vector3 DojoMenuPosition = new Vector3(1.60f, 1.34f, -2.95f);
    public static Vector3 MainMenuPosition = new Vector3(2.0f, 1f, -5f);
    public static Vector3 InGamePosition = new Vector3(2f, 1f, -5f);
    public static Vector3 EndGamePosition = new Vector3(2f, 1f, -5f);

    [SerializeField] private GameObject mainCamera;
    float moveSpeed = 20f;

    public void MoveCamera(Vector3 EndPosition)
    {
        // Starts from the camera's current position, and moveSpeed is in units per second.
        StartCoroutine(MoveFromTo(mainCamera.transform, mainCamera.transform.position, EndPosition, moveSpeed));
    }

    IEnumerator MoveFromTo(Transform objectToMove, Vector3 a, Vector3 b, float speed)
    {
        // This is the fraction of the path covered per fixed step. At speed 20 over 4 units with a
        // 0.02 s step, step is 0.1, so the move takes about 10 steps.
        float step = (speed / (a - b).magnitude) * Time.fixedDeltaTime;
        float t = 0f;
        while (t <= 1.0f)
        {
            t += step; // Goes from 0 to 1, incrementing by step each time
            objectToMove.position = Vector3.Lerp(a, b, t); // Move objectToMove closer to b
            yield return new WaitForFixedUpdate();        // Leave the routine and return here in the next frame
        }
        // Sets the camera exactly on b once the loop ends.
        objectToMove.position = b;
    }

}
