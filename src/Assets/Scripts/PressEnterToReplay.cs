/*
 * Each press of Return fades the assigned ScreenFader to black, waits `waitTime` seconds and loads
 * `nextScene`.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PressEnterToReplay : MonoBehaviour
{
    public float waitTime = 2.0f;
    public string nextScene;

    public ScreenFader fader;
    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Return))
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
