using UnityEngine;

public class ScreenFader : MonoBehaviour
{
    public CanvasGroup blackScreen;
    public bool screenIsBlack;
    public float fadeSpeed;
    // Start is called before the first frame update
    void Start()
    {
        // Every scene starts fully black and fades out.
        blackScreen.alpha = 1;
        FadeOutBlackScreen();
    }

    // Update is called once per frame
    void Update()
    {
        if (screenIsBlack)
        {
            // fadeSpeed is alpha per second. For example, 0.5 takes 2 s from clear to black.
            blackScreen.alpha += Time.deltaTime * fadeSpeed; 
        }
        else
        {
            blackScreen.alpha -= Time.deltaTime * fadeSpeed;
        }
    }

    public void FadeOutBlackScreen()
    {
        screenIsBlack = false;
    }

    public void FadeInBlackScreen()
    {
        screenIsBlack = true;
    }
}
