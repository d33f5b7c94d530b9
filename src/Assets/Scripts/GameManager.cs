using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs a level: drag to aim, space to start, R to reset, and any key after all targets are
/// occupied.
/// </summary>
public class GameManager : MonoBehaviour
{
    [SerializeField] private GameObject[] physicsObjects;
    [SerializeField] private GameObject[] victoryObjects;
    private bool started;

    private bool levelWon;

    [SerializeField] private string nextScene;

    
    // Start is called before the first frame update
    void Start()
    {
        started = false;
    }

    // Update is called once per frame
    void Update()
    {
        //exit game on escape key
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        //hold the mouse down while hovering over a mass to change its launch direction
        if (!started && Input.GetMouseButton(0))
        {
            foreach (GameObject obj in physicsObjects)
            {
                if(obj.GetComponent<Freezable>().Clicked)
                {
                    // Points from the mouse toward the object, so dragging behind aims forward.
                    // With the object at (0,0) and the mouse at (-3,1), the vector is (3,-1).
                    obj.GetComponent<Freezable>().LaunchVector = new Vector2(obj.transform.position.x - Camera.main.ScreenToWorldPoint(Input.mousePosition).x, obj.transform.position.y - Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
                    
                }
            }
        }

        if(!started && Input.GetMouseButtonUp(0))
        {
            foreach (GameObject obj in physicsObjects)
            {
                //when the left button is released, stop changing the launch vectors
                obj.GetComponent<Freezable>().Clicked = false;
            }

        }

        // start the simulation when spacebar is hit
        if (!started && Input.GetKeyDown(KeyCode.Space))
        {
            foreach (GameObject obj in physicsObjects)
            {
                obj.GetComponent<Freezable>().Unfreeze();
            }
            started = true;
            
        }

        //reset the objects on "r" press, but only if the level has not yet been won
        if (started && Input.GetKeyDown(KeyCode.R) && !levelWon)
        {
            foreach (GameObject obj in physicsObjects)
            {
                obj.GetComponent<Freezable>().Respawn();
            }
            started = false;
        }

        //check for a win condition
        foreach (GameObject obj in victoryObjects)
        {
            if(obj.GetComponent<VictoryChecker>().Victory)
            {
                levelWon = true;
            }
            else
            {
                levelWon = false;
                break;
            }
        }

        //end condition
        if(levelWon && Input.anyKey)
        {
            SceneManager.LoadScene(nextScene);
        }

        
    }

    public void UpdateLaunchDelays()
    {
        foreach(GameObject obj in physicsObjects)
        {
            obj.GetComponent<Freezable>().UpdateLaunchDelay();
        }
    }
}
