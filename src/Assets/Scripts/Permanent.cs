using UnityEngine;

public class Permanent : MonoBehaviour
{
    void Awake()
    {
        // Keeps this object alive when the next scene loads.
        DontDestroyOnLoad(transform.gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
