/*
 * Builds a plant model from a two-digit string message and later moves it to other growth phases.
 * Each phase number is passed to the spawned object through SendMessage("SetCurrentModel").
 */
using UnityEngine;
public class ListenManager : MonoBehaviour
{
    public GameObject summon1;
    public GameObject summon2;
    public GameObject summon3;
    public int a;

    int plant;
    int phase;
    int maxPhase;
    GameObject ob;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {      
    }

    void PlantInit(string msg)
    {
        // Reads one digit per character, so "13" gives plant 1 at phase 3.
        plant = int.Parse(msg[0].ToString());
        phase = int.Parse(msg[1].ToString());

        switch (plant)
        {
            // フラワー(1)
            case 1:
                ob = GameObject.Instantiate(summon1, new Vector3(0,0,0) , Quaternion.Euler(-90, 0, 150));
                ob.SendMessage("SetCurrentModel", $"{phase}");
                maxPhase = 4;
                break;
            case 2:
                break;
            case 3:
                break;
            default:
                break;
        }


    }

     void GrowUp(string msg)
    {
        int i = int.Parse(msg);
        // Asking for the current phase again does nothing. GrowUp relies on ob and maxPhase, and
        // only case 1 of PlantInit sets them.
        if(phase == i)
        {
            return;
        }
        if(i <= maxPhase)
        {
            ob.SendMessage("SetCurrentModel",$"{i}");
            phase = i;
        }
    }


}
