/*
 * Drives the main menu, the weapon picker and the level picker by switching panel GameObjects on
 * and off. All progress (coins, XP, owned guns, last weapon, unlocked levels) is read from and
 * written to PlayerPrefs under keys held by GameManager.instance. Start reopens on the last chosen
 * weapon and locks the level buttons beyond the unlocked count. The arrow buttons move gunCounter,
 * and ShowGun turns that index into the visible model, the owned or locked UI and the stat bars.
 * Buying spends coins and marks the gun owned, and l_Next then loads the gameplay scene.
 */
using GameAnalyticsSDK;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class MenuController : MonoBehaviour
{

    #region Variables
    public GameObject mainMenu, gunSelection, levelSelection, loading, exitPannel;
    public GameObject reigon1, reigon2, reigon3;
    public GameObject nextGunB, previousGunB;

    public GameObject g_nextButton, g_purchaseButton, g_purchasePannel, g_notEnoughPannel;
    public GameObject removeAdsButton;
   


    /// <summary>
    /// guns, weapons and GameManager.instance.guns are read with the same index, so they must stay
    /// in step and be at least as long as each other.
    /// </summary>
    public GameObject[] guns;
    public  List<Weapon> weapons;
    Weapon currentWeapon;
    
    public Transform powerBar, spearSpeed, stability, zoom, reloadSpeed;
    /// <summary>
    /// Index of the weapon on show. ShowGun sets it, NextGun and PreviousGun step it, and g_Next
    /// saves it as the last weapon.
    /// </summary>
    int gunCounter;
    public Button[] Levels;
    public Text weaponText, missingItem;
    public Text xpValueText, virtualCurrencyText, priceText, requireXPText, requireCoins;
    public GameObject lockedIcon, requirementPanel; 
    /// <summary>
    /// Lets Escape open the exit panel only while the main menu is up. m_Next clears it, and g_Back
    /// sets it again.
    /// </summary>
    bool isMainMenu=true;
    #endregion


    #region StartMethod

    private void Start()
    {
        
        // Marks the first gun as owned on every start, so the first weapon can always be taken
        // without buying it.
        PlayerPrefs.SetInt(GameManager.instance.guns[0], 1);
        // A missing lastWeapon key reads as 0, so a first run opens on the first gun.
        ShowGun(PlayerPrefs.GetInt(GameManager.instance.lastWeapon));

        SetXPVCText();
        // The banner is only requested while the stored "Inaap" value is 0.
        if(PlayerPrefs.GetInt("Inaap")==0)
        {
            ConsoliAds.Instance.ShowBanner(0);
        }
       
        isMainMenu = true;
        // Level buttons are locked or unlocked here once, at menu start.
        CheckingUnlockedLevels();

        if(PlayerPrefs.GetInt(GameManager.instance.removeAds)==1)
        {
            InactiveRemoveAds();
        }
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape)==true && isMainMenu == true)
        {
            AddDesignEvent("exit Dialog Open");
            ConsoliAds.Instance.ShowInterstitial(0);
            exitPannel.SetActive(true);
        }
    }
    #endregion


    public void AddDesignEvent(string eventName)
    {
        GameAnalytics.NewDesignEvent(eventName);
    }
    #region GUN_SELECTION_BUTTONS

    public void m_Next()
    {
        GameManager.instance.ButtonClick();
        isMainMenu = false;
        if(PlayerPrefs.GetInt("Inaap")==0)
        {
            ConsoliAds.Instance.ShowInterstitial(0);
        }
        
        
        mainMenu.SetActive(false);
        gunSelection.SetActive(true);
    }


    public void Restore()
    {
        GameManager.instance.ButtonClick();
        IAPPlugin.RestorePurchases();
    }

    public void RemoveAds(string ss)
    {
        GameManager.instance.ButtonClick();
        IAPPlugin.BuyProduct(ss);
    }

    private void InactiveRemoveAds()
    {
        removeAdsButton.SetActive(false);
    }


    public void g_Back()
    {
        GameManager.instance.ButtonClick();
        mainMenu.SetActive(true);
        isMainMenu = true;
        gunSelection.SetActive(false);
    }

    public void Shop()
    {
        GameManager.instance.ButtonClick();
    }

    public void Customize()
    {
        GameManager.instance.ButtonClick();
    }

    public void Upgrade()
    {
        GameManager.instance.ButtonClick();
    }
    public void g_Next()
    {
        GameManager.instance.ButtonClick();
        gunSelection.SetActive(false);
        levelSelection.SetActive(true);
        // Saves the index so the next Start reopens on this weapon.
        PlayerPrefs.SetInt(GameManager.instance.lastWeapon, gunCounter);
    }

    public void g_Purchase()
    {
        GameManager.instance.ButtonClick();
        g_purchasePannel.SetActive(true);
    }

    public void g_PurchaseYes()
    {
       
       
        
        // Both coins and XP must meet the weapon's price and xp for the purchase to succeed.
        if ( PlayerPrefs.GetInt(GameManager.instance.coins)>= weapons[gunCounter].price && PlayerPrefs.GetInt(GameManager.instance.xp)>= weapons[gunCounter].xp)
        {
            // Only coins are taken. XP is compared but left unchanged. The float price is cast to
            // int before it is subtracted.
            PlayerPrefs.SetInt(GameManager.instance.coins, PlayerPrefs.GetInt(GameManager.instance.coins) - (int)weapons[gunCounter].price);
            SetXPVCText();
            // Ownership is stored as 1 under the gun's GameManager.instance.guns key, the same key
            // that ShowGun reads.
            PlayerPrefs.SetInt(GameManager.instance.guns[gunCounter], 1);
            ShowGun(gunCounter);
            g_purchasePannel.SetActive(false);
            // The success message reuses the same timed message panel as the failure cases.
            g_notEnoughPannel.SetActive(true);
            AddDesignEvent("successfully purchased " + weapons[gunCounter].weaponName);
            missingItem.text = "You have successfully purchased " + weapons[gunCounter].weaponName;
            StartCoroutine(InactivePannel(g_notEnoughPannel));
            print("Gun is Purchased");
        }
        else if(PlayerPrefs.GetInt(GameManager.instance.coins) < weapons[gunCounter].price)
        {
            g_purchasePannel.SetActive(false);
            g_notEnoughPannel.SetActive(true);
            AddDesignEvent("not Enough Coins to Purchase " + weapons[gunCounter].weaponName);
            // For example, a price of 500 with 320 coins reads "need more 180 Coins".
            missingItem.text = "You don't have enough Coins to purchase " + weapons[gunCounter].weaponName + " need more " + (weapons[gunCounter].price - PlayerPrefs.GetInt(GameManager.instance.coins)) +" Coins";
            StartCoroutine(InactivePannel(g_notEnoughPannel));
            print("Don't have enough coins");
        }
        else if (PlayerPrefs.GetInt(GameManager.instance.xp) < weapons[gunCounter].xp)
        {
            g_purchasePannel.SetActive(false);
            g_notEnoughPannel.SetActive(true);
            AddDesignEvent("Not enough XP to purchase to Purchase " + weapons[gunCounter].weaponName);
            missingItem.text = "You don't have enough XP to purchase " + weapons[gunCounter].weaponName + " need more " + (weapons[gunCounter].xp - PlayerPrefs.GetInt(GameManager.instance.xp)) + " XP";
            StartCoroutine(InactivePannel(g_notEnoughPannel));
            print("Your XP level is too low");
        }
    }

    public void g_PurchaseNo()
    {
        g_purchasePannel.SetActive(false);
    }

    /// <summary>
    /// Hides the given panel after three seconds, so the message clears without a tap.
    /// </summary>
    IEnumerator InactivePannel(GameObject obj)
    {
        yield return new WaitForSeconds(3);
        obj.SetActive(false);
    }

    public void NextGun()
    {
        GameManager.instance.ButtonClick();
        // The counter stops at the last gun. The next arrow is hidden on reaching it, and the
        // previous arrow is shown again. For example, with 4 guns, moving from index 2 to 3 hides
        // next.
        if (gunCounter < guns.Length - 1)
        {
            gunCounter = gunCounter + 1;
            // Every gun is hidden first because ShowGun only activates the selected one.
            for (int i = 0; i < guns.Length; i++)
            {
                guns[i].SetActive(false);
            }
            if(gunCounter==guns.Length-1)
            {
                nextGunB.SetActive(false);
            }
            ShowGun(gunCounter);
            previousGunB.SetActive(true);
        }
    }

    public void PreviousGun()
    {
        GameManager.instance.ButtonClick();
        // The counter stops at 0, and the previous arrow is hidden on reaching the first gun.
        if (gunCounter > 0)
        {
            gunCounter = gunCounter - 1;
            for (int i = 0; i < guns.Length; i++)
            {
                guns[i].SetActive(false);
            }
            if (gunCounter == 0)
            {
                previousGunB.SetActive(false);
            }
            ShowGun(gunCounter);
            nextGunB.SetActive(true);
        }

    }
    #endregion

    #region FACEBOOK_BUTTON

    public void LinkClick(string url)
    {
        
            Application.OpenURL(url);
       
    }


    #endregion

    #region
    /// <summary>
    /// Only activates the chosen model and never hides the others, so callers that change guns hide
    /// them all first. index must be valid for guns, weapons and GameManager.instance.guns. Also
    /// publishes the choice to GameManager.instance.weaponSelected.
    /// </summary>
    void ShowGun(int index)
    {
        guns[index].SetActive(true);
        gunCounter = index;
        GameManager.instance.weaponSelected = gunCounter;
        currentWeapon = weapons[index];
        weaponText.text = currentWeapon.weaponName;

            // The gun counts as owned only when its key holds 1. An owned gun enables Next and
            // shows "Owned".
            if (PlayerPrefs.GetInt(GameManager.instance.guns[index]) == 1)
            {
                
                g_nextButton.SetActive(true);
                lockedIcon.SetActive(false);
                priceText.text = "Owned";
                priceText.gameObject.SetActive(true);
                requirementPanel.SetActive(false);
                g_purchaseButton.SetActive(false);
                
                
            }
            else
            {
              
                g_nextButton.SetActive(false);
                lockedIcon.SetActive(true);
                priceText.text = "Price :" + currentWeapon.price; 
                // For a locked gun, the price text is filled but hidden, and the requirement panel
                // shows the XP and coin cost instead.
                priceText.gameObject.SetActive(false);
                requirementPanel.SetActive(true);
                requireXPText.text = currentWeapon.xp.ToString();
                requireCoins.text = currentWeapon.price.ToString();
                g_purchaseButton.SetActive(true);
               
               
            

        }
        // Each stat is taken as a percentage of the bar's full width. For example, a power of 75
        // gives an x scale of 0.75, and 150 would draw the bar at one and a half times its width.
        powerBar.transform.localScale = new Vector3((currentWeapon.power / 100), 1, 1);
        spearSpeed.transform.localScale =new Vector3((currentWeapon.spearSpeed/100),1,1);
        stability.transform.localScale = new Vector3((currentWeapon.stability / 100), 1, 1);
        zoom.transform.localScale = new Vector3((currentWeapon.zoom / 100), 1, 1);
        reloadSpeed.transform.localScale = new Vector3((currentWeapon.reloadSpeed / 100), 1, 1);
    }
    #endregion

    #region LEVEL_SELECTION_BUTTONS

    /// <summary>
    /// Each region button leaves exactly one of the three region panels visible.
    /// </summary>
    public void Region1()
    {
        GameManager.instance.ButtonClick();
        reigon1.SetActive(true);
        reigon2.SetActive(false);
        reigon3.SetActive(false);
        
    }


    public void Region2()
    {
        GameManager.instance.ButtonClick();
        reigon1.SetActive(false);
        reigon2.SetActive(true);
        reigon3.SetActive(false);
    }


    public void Region3()
    {
        GameManager.instance.ButtonClick();
        reigon1.SetActive(false);
        reigon2.SetActive(false);
        reigon3.SetActive(true);
    }
    public void l_Back()
    {
        GameManager.instance.ButtonClick();
        levelSelection.SetActive(false);
        gunSelection.SetActive(true);
    }
    public void l_Next()
    {
        GameManager.instance.ButtonClick();
        loading.SetActive(true);
        // Loads the scene named "Game Play" by name, after showing the loading panel.
        Application.LoadLevel("Game Play");
    }
    #region PURCHASING_BUTTONS
    /// <summary>
    /// Every level button is locked first, then the first N are unlocked, where N is the stored
    /// unlocked count. For example, a stored 3 enables buttons 0 to 2 and hides their first child.
    /// </summary>
    public void CheckingUnlockedLevels()
    {
        for (int i = 0; i < Levels.Length; i++)
        {
            Levels[i].interactable = false;
        }

        // A missing or zero count is raised to 1, so the first level is always playable.
        if (PlayerPrefs.GetInt(GameManager.instance.unLockedLevels) == 0)
        {
            PlayerPrefs.SetInt(GameManager.instance.unLockedLevels, 1);    
        }
        for (int i =0; i< PlayerPrefs.GetInt(GameManager.instance.unLockedLevels); i++)
        {
            Levels[i].transform.GetChild(0).gameObject.SetActive(false);
            Levels[i].interactable = true;
        }
       
    }
    /// <summary>
    /// Only records the chosen level number. The scene itself is loaded by l_Next.
    /// </summary>
    public void LoadLevel(int levelno)
    {
        GameManager.instance.ButtonClick();
        GameManager.instance.levelNumber = levelno;
    }
    #endregion
    #endregion
    public void QuitYes()
    {
        GameManager.instance.ButtonClick();
        Application.Quit();
    }
    public void QuitNo()
    {
        GameManager.instance.ButtonClick();
        exitPannel.SetActive(false);
    }

    /// <summary>
    /// Called at start and after a purchase, so the XP and coin labels match PlayerPrefs.
    /// </summary>
    void SetXPVCText()
    {
        xpValueText.text = PlayerPrefs.GetInt(GameManager.instance.xp).ToString();
        virtualCurrencyText.text = PlayerPrefs.GetInt(GameManager.instance.coins).ToString();
    }
}
[System.Serializable]
public class Weapon
{
    public string weaponName;
    /// <summary>
    /// Stats are read as percentages by ShowGun. price and xp are the coin and XP requirements for
    /// buying the weapon.
    /// </summary>
    public float power, spearSpeed, stability, zoom, reloadSpeed, price, xp;
    public int  weaponIndex;
   
}
