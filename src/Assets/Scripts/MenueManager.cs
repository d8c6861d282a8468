/*
 * Menu button handlers. Start and Quit both play a clip and set the animator's `transition` flag.
 * After `waitTime` seconds, one loads "Tutorial 1" and the other quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenueManager : MonoBehaviour
{
    public float waitTime = 2.0f;
    private AudioSource audioSrc;
    public AudioClip clip;
    public Animator anim;
    private void Awake()
    {
        // Fetched in Awake, so it is ready before any button handler runs.
        audioSrc = GetComponent<AudioSource>();
    }

    public void StartGame()
    {
        audioSrc.PlayOneShot(clip);
        AnimActivate();
        StartCoroutine(WaitTimeStart());
    }

    public void QuitGame()
    {
        AnimActivate();
        audioSrc.PlayOneShot(clip);
        StartCoroutine(WaitTimeEnd());
    }

    IEnumerator WaitTimeStart()
    {
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene("Tutorial 1");
        yield return null;
    }

    IEnumerator WaitTimeEnd()
    {
        yield return new WaitForSeconds(waitTime);
        // Application.Quit is ignored in the editor, so there only the log line shows the result.
        Application.Quit();
        Debug.Log("Game was quitted.");
        yield return null;
    }

    void AnimActivate()
    {
        anim.SetBool("transition", true);
    }
}
