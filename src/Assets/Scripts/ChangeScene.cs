/*
 * When a Player-tagged collider enters, fades the scene's ScreenFader to black. After `waitTime`
 * seconds it loads the scene named by `nextScene`.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
    public float waitTime = 2.0f;
    public string nextScene;

    private ScreenFader fader;
    void Start()
    {
        fader = FindObjectOfType<ScreenFader>().GetComponent<ScreenFader>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            StartCoroutine(ChangeSceneOnTime());
        }
    }

    IEnumerator ChangeSceneOnTime()
    {

        fader.FadeInBlackScreen();
        // WaitForSeconds counts scaled game time.
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene(nextScene);
        yield return null;
    }
}
