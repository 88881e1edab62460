using UnityEngine;

public class test : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
      
            // Overwrites the distance with 10 every frame while this component is enabled.
            ScoreHandler.SH_Instance.TotalDistanceTravel = 10;
      
    }
}
