/*
 * Runs a character shop screen that cycles through four characters and either buys or selects the
 * one shown. ChangePlayer moves index with wrap-around, and BuyOrSelect changes saved state. Both
 * end by calling Display, which rebuilds the whole panel from index and PlayerPrefs. Unlock flags
 * are stored under "player" + (index + 1) + "unlock", gold under "gold" and the chosen character
 * under "playername".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerShop : MonoBehaviour
{
    public GameObject lockImg;
    public List<Sprite> playerSP;
    public Image playerImg;
    public Image btnSelect;
    public Text desText;
    public Text priceText;
    public Text playerName;
    /// <summary>
    /// Index into playerSP and into the Display switch. It is kept in 0..3, so playerSP needs at
    /// least four sprites.
    /// </summary>
    public int index;
    int priceBuy;
    public GameObject goldImg;
    private void Awake()
    {
        index = 0;   
    }
    void Start()
    {
        Display();
    }
    void Display()
    {
        playerImg.sprite = playerSP[index];
        switch (index)
        {
            case 0:
                playerName.text = "ALEX";
                desText.text = "HP: 5";

                break;
            case 1:
                playerName.text = "JENY";
                desText.text = "20% reduction in incoming damage  \nHP: 4";
                priceBuy = 2000;
                break;
            case 2:
                playerName.text = "JESSY";
                desText.text = "Automatically revives with 30% health, once in play  \nHP: 4";
                priceBuy = 2000;
                break;
            case 3:
                playerName.text = "ANA";
                desText.text = "Ammo for all the guns obtained by 10% \nHP: 7";
                priceBuy = 2000;
                break;
        }
        // Keys are one-based, so index 2 reads "player3unlock".
        if(PlayerPrefs.GetInt("player"+(index+1)+"unlock")==1)
        {
            // The saved name has its "player" prefix stripped and is parsed as a number, so
            // "player3" gives 3 and marks index 2 as selected.
            if (int.Parse(PlayerPrefs.GetString("playername").Replace("player",string.Empty)) == index+1)
            {
                priceText.text = "SELECTED";
                btnSelect.color = Color.gray;
            }
            else
            {
                priceText.text = "SELECT";
                btnSelect.color = Color.white;
            }
            lockImg.SetActive(false);
            goldImg.SetActive(false);
            playerImg.color = Color.white;

        }
        else
        {
            playerImg.color = Color.gray;
            priceText.text = priceBuy.ToString();
            lockImg.SetActive(true);
            goldImg.SetActive(true);
            btnSelect.color = Color.white;
        }

    }
    /// <summary>
    /// When next is true, index steps forward and 3 wraps to 0. Otherwise it steps back and 0 wraps
    /// to 3.
    /// </summary>
    public void ChangePlayer(bool next)
    {
        if(next)
        {
            if(index<3)
            {
                ++index;
            }
            else if (index==3)
            {
                index = 0;
            }
        }
        else
        {
            if (index > 0)
            {
                --index;
            }
            else if (index == 0)
            {
                index = 3;
            }
        }
        Display();
        SoundController.PlaySound(soundGame.btnclick);
    }
    public void BuyOrSelect()
    {
        // Buying unlocks a character without selecting it; a later click on the now unlocked
        // character saves it as "playername". With too little gold, nothing is written.
        if(PlayerPrefs.GetInt("player" + (index + 1) + "unlock")==0)
        {
            if(PlayerPrefs.GetInt("gold")>= priceBuy)
            {
                PlayerPrefs.SetInt("player" + (index + 1) + "unlock", 1);
                // priceBuy is the value Display set for the current index, because Display runs on
                // every index change.
                PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - priceBuy);
            }
        }
        else
        {
            PlayerPrefs.SetString("playername", "player"+(index+1));
        }
        Display();
        SoundController.PlaySound(soundGame.btnclick);
    }
}
