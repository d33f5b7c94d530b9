using UnityEngine;

public class TextBlinker : MonoBehaviour
{
    private bool active;
    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("Blink", 0, 1);
        active = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void Blink()
    {
        // The first call hides the object, since active is already true; afterwards it toggles
        // every second.
        gameObject.SetActive(!active);
        active = !active;
    }
}
