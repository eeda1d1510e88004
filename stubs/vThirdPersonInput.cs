// Stand-in for the third-person character controller package's input: PauseGame(0) locks the character's input, PauseGame(1) frees it.
using UnityEngine;

public class vThirdPersonInput : MonoBehaviour
{
    public bool lockInput;

    public void PauseGame(int value)
    {
        lockInput = value == 0;
        Engine.Say("character input " + (lockInput ? "locked" : "free"));
    }
}
