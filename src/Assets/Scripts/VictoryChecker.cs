using UnityEngine;
using UnityEngine.SceneManagement;

public class VictoryChecker : MonoBehaviour
{
    [SerializeField] private bool occupied;
    // Start is called before the first frame update
    void Start()
    {
        occupied = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Any collider staying inside keeps this set. One collider leaving clears it, even if another
    /// remains.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        occupied = true;   
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        occupied = false;
    }

    public bool Victory
    {
        get { return occupied; }
    }
}
