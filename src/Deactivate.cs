/*
 * Button handlers that hide this object, or reset time to normal speed and hide the pause panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Deactivate : MonoBehaviour
{
    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void DeactivateObject()
    {
        gameObject.SetActive(false);
    }
    public void DeactivateAndUnpause()
    {
        Time.timeScale = 1;
        // FindWithTag finds only active objects, so the panel must still be shown.
        GameObject.FindWithTag("PausePanel").SetActive(false);
    }
}
