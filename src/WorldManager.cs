/*
 * Keeps the chosen world name alive across scenes. It destroys itself when the active scene
 * changes from build index 1 back to index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class WorldManager : MonoBehaviour
{
    public string world = "world1";
    
    //For checking if coming from editor
    public int previous = 0;

    /// <summary>
    /// previous stores last frame's build index, so the destroy happens only on the first frame
    /// after returning to index 0 from index 1.
    /// </summary>
    private void Update()
    {
        //If at main menu
        if (SceneManager.GetActiveScene().buildIndex == 0 && previous == 1)
        {
            //Closing the app and don't need this manager right now
            Destroy(gameObject);
        }
        else
        {
            //Update the previous
            previous = SceneManager.GetActiveScene().buildIndex;
        }
    }
}
