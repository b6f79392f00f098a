/*
 * Loads a scene by name after recording its number in SceneChecker's history and playing the
 * button sound, then resets the time scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoad : MonoBehaviour
{ 
    // Start is called before the first frame update
    void Start()
    {
   
    }   

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ChangeScene(string sceneName)
    {
        // MainMenu, Options, Shop and Game map to 1 to 4, and any other name loads without adding
        // to the history.
        if(sceneName == "MainMenu")
        {
            SceneChecker.instance.SceneNumbers.Add(1);
        }
        if (sceneName == "Options")
        {
            SceneChecker.instance.SceneNumbers.Add(2);
        }
        if (sceneName == "Shop")
        {
            SceneChecker.instance.SceneNumbers.Add(3);
        }
        if (sceneName == "Game")
        {
            SceneChecker.instance.SceneNumbers.Add(4);
        }
        AudioManager.instance.Play("MenuButton2");
        SceneManager.LoadScene(sceneName);
        Time.timeScale = 1f;
    }   
}
