using UnityEngine;

/// <summary>
/// Helper camera that is moved and resized to measure where a view of a given size would put the
/// screen edges.
/// </summary>
public class PredictionCam : MonoBehaviour
{
    public static PredictionCam ins;

    private Camera thisCam;

    void Start()
    {
        ins = this;
        thisCam = GetComponent<Camera>();
    }

    /// <summary>
    /// Leaves the camera at the new size and position; callers that need the old view must restore
    /// it.
    /// </summary>
    public float GetSizeBottom(float size, Vector3 position)
    {
        //Chnaging size, position
        thisCam.orthographicSize = size;

        // Forces z to -10 so the orthographic camera stays in front of the sprites it measures.
        if (position.z != -10)
            position = new Vector3(position.x, position.y, -10);

        transform.position = position;

        //Returns bottom of the screen
        return thisCam.ViewportToWorldPoint(new Vector3(0.5f, 0, 0)).y;
    }

    public float GetSizeTop(float size, Vector3 position)
    {
        //Chnaging size, position
        thisCam.orthographicSize = size;

        if (position.z != -10)
            position = new Vector3(position.x, position.y, -10);

        transform.position = position;

        //Returns top of the screen
        return thisCam.ViewportToWorldPoint(new Vector3(0.5f, 1, 0)).y;
    }

    public float GetSizeRight(float size, Vector3 position)
    {
        //Chnaging size, position
        thisCam.orthographicSize = size;

        if (position.z != -10)
            position = new Vector3(position.x, position.y, -10);

        transform.position = position;

        //Returns right edge of the screen
        return thisCam.ViewportToWorldPoint(new Vector3(1, 0.5f, 0)).x;
    }

    public float GetSizeLeft(float size, Vector3 position)
    {
        //Chnaging size, position
        thisCam.orthographicSize = size;

        if (position.z != -10)
            position = new Vector3(position.x, position.y, -10);

        transform.position = position;

        //Returns left edge of the screen
        return thisCam.ViewportToWorldPoint(new Vector3(0, 0.5f, 0)).x;
    }
}
