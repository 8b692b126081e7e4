/*
 * Swaps the scene's "Player"-tagged model for the prefab of growth phase 1 to 4. The new model is
 * spawned at the origin with a fixed rotation, and the "Main Camera" object is told to drop its
 * plant reference so it searches again.
 */
using UnityEngine;

public class Summoner1 : MonoBehaviour
{
    public GameObject phase1;
    public GameObject phase2;
    public GameObject phase3;
    public GameObject phase4;
  
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    void SetCurrentModel(string msg)
    {
        int i = int.Parse(msg);
        // The old model is found before anything is spawned, so the search cannot return the new
        // one.
        var oldModel = GameObject.FindGameObjectWithTag("Player");
        var mainCamera = GameObject.Find("Main Camera");
        // Once cleared, the camera looks up the "Player" tag each frame until it finds a model.
        mainCamera.SendMessage("SetNullPlant");

        switch (i)
        {
            case 1:
                
                if(oldModel != null)
                {
                    Destroy(oldModel);
                }
                GameObject.Instantiate(phase1, new Vector3(0, 0, 0), Quaternion.Euler(-90, 0, 150));
                break;
            case 2:

                if (oldModel != null)
                {
                    Destroy(oldModel);
                }
                GameObject.Instantiate(phase2, new Vector3(0, 0, 0), Quaternion.Euler(-90, 0, 150));
                break;
            case 3:

                if (oldModel != null)
                {
                    Destroy(oldModel);
                }
                GameObject.Instantiate(phase3, new Vector3(0, 0, 0), Quaternion.Euler(-90, 0, 150));
                break;
            case 4:

                if (oldModel != null)
                {
                    Destroy(oldModel);
                }
                GameObject.Instantiate(phase4, new Vector3(0, 0, 0), Quaternion.Euler(-90, 0, 150));
                break;
            // A number outside 1 to 4 still clears the camera's plant reference but keeps the old
            // model.
            default:
                break;
        }

    }
}
