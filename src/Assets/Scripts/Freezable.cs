/*
 * Holds a physics object still until a countdown runs out, then releases it and pushes it once
 * along a stored launch vector. A LineRenderer draws that vector at depth -9, running from the
 * object back opposite the vector. The countdown only starts after Unfreeze is first called, and
 * Update then calls it again each frame while time is above zero. Respawn puts back the spawn
 * position, the last entered delay and the frozen state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Freezable : MonoBehaviour
{
    private float spawnX;
    private float spawnY;
    /// <summary>
    /// Countdown is spent in time during a run, so this copy is what Respawn and UpdateLaunchDelay
    /// restore.
    /// </summary>
    private float lastTime;

    [SerializeField] private float time;
    [SerializeField] private GameObject textBox;

    private Vector2 launchVector;
    private bool frozen;
    private bool clicked;
    
    // Start is called before the first frame update
    void Start()
    {
        spawnX = gameObject.transform.position.x;
        spawnY = gameObject.transform.position.y;
        lastTime = time;

        launchVector = Vector2.zero;

        // Update does nothing until Unfreeze first sets this to false.
        frozen = true;
        clicked = false;
        textBox.GetComponent<InputField>().text = time.ToString();

        gameObject.GetComponent<LineRenderer>().SetPosition(0, new Vector3(spawnX, spawnY, -9));
        gameObject.GetComponent<LineRenderer>().SetPosition(1, new Vector3(spawnX - launchVector.x, spawnY - launchVector.y, -9));
    }

    // Update is called once per frame
    void Update()
    {
        if (!frozen && time > 0)
        {
            textBox.GetComponent<InputField>().text = time.ToString();
            Unfreeze();
        }

    }

    public void Unfreeze()
    {
        frozen = false;
        // At 60 fps, a delay of 2 reaches zero after about 120 frames; a delay of zero or less
        // skips straight to the release branch on the first call.
        time -= Time.deltaTime;
        if(time > 0)
        {
            gameObject.GetComponent<LineRenderer>().SetPosition(0, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -9));
            gameObject.GetComponent<LineRenderer>().SetPosition(1, new Vector3(gameObject.transform.position.x - launchVector.x, gameObject.transform.position.y - launchVector.y, -9));
        }
        else
        {
            textBox.SetActive(false);
            // Replaces the FreezeAll set by Respawn, so the body can move but not turn.
            gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
            gameObject.GetComponent<Rigidbody2D>().AddForce(launchVector);
            gameObject.GetComponent<LineRenderer>().enabled = false;
        }
            
    }

    public void Respawn()
    {
        gameObject.transform.position = new Vector3(spawnX, spawnY, gameObject.transform.position.z);
        gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        
        gameObject.GetComponent<LineRenderer>().SetPosition(0, new Vector3(spawnX, spawnY, -9));
        gameObject.GetComponent<LineRenderer>().SetPosition(1, new Vector3(spawnX - launchVector.x, spawnY - launchVector.y, -9));

        time = lastTime;
        textBox.SetActive(true);
        textBox.GetComponent<InputField>().text = time.ToString();
        frozen = true;
        gameObject.GetComponent<LineRenderer>().enabled = true;
    }

    public void UpdateLaunchDelay()
    {
        // float.Parse throws on text that is not a number, which leaves time and lastTime as they
        // were.
        time = float.Parse(textBox.GetComponent<InputField>().text);
        lastTime = time;
    }

    public float LaunchTime
    {
        get { return time; }
        set { time = value; }
    }
    public Vector2 LaunchVector
    {
        get { return launchVector; }
        set 
        {
            launchVector = value;
            // Drawn from the spawn point, which matches the object's position only while it has
            // not moved.
            gameObject.GetComponent<LineRenderer>().SetPosition(0, new Vector3(spawnX, spawnY, -9));
            gameObject.GetComponent<LineRenderer>().SetPosition(1, new Vector3(spawnX - launchVector.x, spawnY - launchVector.y, -9));
        }
    }

    public bool IsFrozen
    {
        get { return frozen; }
    }

    private void OnMouseDown()
    {
        clicked = true;
    }


    public bool Clicked
    {
        get { return clicked; }
        set { clicked = value; }
    }

}
