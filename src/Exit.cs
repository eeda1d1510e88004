using UnityEngine;

public class Exit : MonoBehaviour
{
    public void ExitFunc()
    {
        Application.Quit();
    }
}
