/*
 * Runs an intro sequence: both coroutines start together, so the logo sprite switches after 1
 * second while the video prepares, and after 3 seconds the panel hides and the video plays.
 * Reaching the video's end or pressing Escape loads build index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class IntroLogoAnim : MonoBehaviour
{
    public Image image;
    public GameObject panel;

    public VideoPlayer vp; //video intro

    public Sprite offSprite;
    public Sprite onSprite;

    void Start()
    {
        StartCoroutine(RunAnim());
        StartCoroutine(NextAnim());
    }

    IEnumerator RunAnim()
    {
        vp.Prepare();

        image.sprite = offSprite;

        yield return new WaitForSeconds(1);
        image.sprite = onSprite;
    }

    IEnumerator NextAnim()
    {

        yield return new WaitForSeconds(3);
        panel.SetActive(false);

        // The handler is subscribed before Play so the end of the first playback is caught.
        vp.loopPointReached += Vp_loopPointReached;
        vp.Play();

    }

    private void Vp_loopPointReached(VideoPlayer source)
    {
        SceneManager.LoadScene(1);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(1);
        }

    }

}
