/*
 * Persists one object across scene loads that records scene numbers appended by ChangeScene and
 * reports the one before the latest.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneChecker : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake, and later copies destroy their object.
    /// </summary>
    public static SceneChecker instance = null;
    public List<int> SceneNumbers;
    public int previousSceneNumber;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update()
    {

    }
    public int ReturnPreviousSceneNumber()
    {

        // This returns the second-to-last entry, so [1, 3] gives 1, and fewer than two entries
        // give 0.
        if(SceneNumbers.Count >= 2)
        {
            previousSceneNumber = SceneNumbers[SceneNumbers.Count - 2];
        } else
        {
            previousSceneNumber = 0;
        }
        return previousSceneNumber;
    }
}
