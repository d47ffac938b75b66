/*
 * Start fills three rows of floor tiles, parented to this object. The lava prefab goes at y -29,
 * the mix prefab at -28 and the block prefab at -27.
 */
using UnityEngine;

public class BaseHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject baseLava;
    [SerializeField]
    private GameObject baseMix;
    [SerializeField]
    private GameObject baseBlock;

    //Where to start
    float startPosX = -39;
    /// <summary>
    /// This is an exclusive bound. X runs from -39 up to 40, which gives 80 tiles per row and 240
    /// in all.
    /// </summary>
    float endPosX = 41;
    /// <summary>
    /// Start raises this value after each row, so it no longer holds the starting row once Start
    /// has run.
    /// </summary>
    float startPosY = -29;

    //Which to start
    float currentPosX;

    //Current spawned object
    private GameObject currentobj;

    void Start()
    {
        currentPosX = startPosX;

        for(int y = 0; y < 3; y++)
        {
            if(y == 0)
            {
                currentobj = baseLava;
            }else if(y == 1)
            {
                currentobj = baseMix;
            }
            else
            {
                currentobj = baseBlock;
            }

            //X width
            while(currentPosX < endPosX)
            {
                // Tiles are spaced one unit apart because currentPosX grows by 1 after each one.
                Instantiate(currentobj, new Vector3(currentPosX, startPosY), Quaternion.identity,transform);

                //Next
                currentPosX++;
            }

            //Reset the X
            currentPosX = startPosX;

            //After done, increase Y
            startPosY += 1;
        }
    }
}
