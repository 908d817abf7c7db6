using UnityEngine;

public class PrivacyPolicyGUI : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    void Close()
    {
        gameObject.SetActive(false);
    }
}
