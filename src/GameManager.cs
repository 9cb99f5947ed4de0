using UnityEngine;

/// <summary>Holds the PlayerPrefs keys and hands the menu's choices on to Game Play.</summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public string coins, xp, lastWeapon, removeAds, unLockedLevels;
    /// <summary>One ownership key a gun, in the order of MenuController.guns and weapons.</summary>
    public string[] guns;
    public int weaponSelected, levelNumber;
    public AudioSource clickSound;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ButtonClick()
    {
        clickSound.Play();
    }
}
