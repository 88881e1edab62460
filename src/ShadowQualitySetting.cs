/*
 * Turns off shadows on this object's Light when the scene starts.
 */
using UnityEngine;

public class ShadowQualitySetting : MonoBehaviour
{

    void Start()
    {
       light.shadows = LightShadows.None;
    }

}
