using UnityEngine;

/// <summary>
/// Holds the cutscene camera; Movesets starts its cutscene when an ultimate lands.
/// </summary>
public class Game_manager : MonoBehaviour
{
    public Animator cutscene_cam;

    public void Cutscene_Cam(string name)
    {
        cutscene_cam.SetTrigger(name);
    }
}
