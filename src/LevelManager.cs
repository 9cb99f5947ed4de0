/*
 * Game Play's scene helper: a static instance set in Awake, an overlay fade that Update steps
 * toward its target every frame, and switches that show objects or move the player to the start
 * point.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;
    public CanvasGroup fadeOverlay;
    public GameObject waterEffect, underWaterEnv, player, gameControls;
    public Transform startPoint;
    public bool timerFlag;
    float fadeTarget, fadeSpeed;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        fadeOverlay.alpha = Mathf.MoveTowards(fadeOverlay.alpha, fadeTarget, fadeSpeed * Time.deltaTime);
    }

    /// <summary>Fades the overlay's alpha to 1 or 0 over the seconds given; a new call takes over.</summary>
    public void ScreenFading(bool fadeIn, float seconds)
    {
        fadeTarget = fadeIn ? 1 : 0;
        // The speed covers the remaining distance in the time given: from alpha 0.4, fading in
        // over 2 s gives (1 - 0.4) / 2 = 0.3 per second.
        fadeSpeed = (fadeIn ? 1 - fadeOverlay.alpha : fadeOverlay.alpha) / seconds;
    }

    public void EnableWaterEffect()
    {
        waterEffect.SetActive(true);
    }

    public void EnableUnderWaterEnv()
    {
        underWaterEnv.SetActive(true);
    }

    public void SetPlayerPosition()
    {
        player.transform.position = startPoint.position;
    }

    public void EnableGameControls()
    {
        gameControls.SetActive(true);
    }
}
