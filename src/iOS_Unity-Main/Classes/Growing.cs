using UnityEngine;

public class Growing : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Throws FormatException unless msg is a whole integer.
    /// </summary>
    void SetGrown(string msg)
    {
        int i = int.Parse(msg);
    }

}
