using UnityEngine;

public class SC_Manager : MonoBehaviour
{
    public static SC_Manager SC_Instance;
    public GameObject rateUsPanel;

    private void Awake()
    {
        SC_Instance = gameObject.GetComponent<SC_Manager>();
    }

    public void RateUsPanelEvent()
    {
        rateUsPanel.SetActive(true);
    }
}
