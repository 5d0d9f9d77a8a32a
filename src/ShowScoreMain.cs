/*
 * Works out a player's total star count and uses it to unlock level doors on the level-select map,
 * then shows that total on this object's text mesh. get_allCoins adds up the collectedStar values
 * on every door tagged "leveldoor" and the store's currency balance. open_doors recounts that
 * total first and then updates each door through its caption. showCoins calls open_doors before it
 * writes the total, so the number shown is never older than the door states.
 */
using UnityEngine;
using Soomla;
using Soomla.PrineviaStore;

public class ShowScoreMain : MonoBehaviour
{
    /// <summary>
    /// Running total that get_allCoins rebuilds from zero on each call; open_doors compares every
    /// door's threshold against it.
    /// </summary>
    int allCoins;
    // Use this for initialization
    void Start () {
	
	}

    /// <summary>
    /// Sums the collectedStar field of each door found by tag, then adds the store currency
    /// balance. With no tagged doors the total is just that balance.
    /// </summary>
    void get_allCoins () {
        // Reset so that repeated calls do not keep adding to the previous total.
        allCoins = 0;

        GameObject[] allDoors = GameObject.FindGameObjectsWithTag("leveldoor");

        foreach (GameObject door in allDoors)
        {
            allCoins += door.GetComponent<LevelDoorControl>().collectedStar;
        }

        allCoins += PrineviaLocalStoreInfo.CurrencyBalance;
    }

    /// <summary>
    /// For each caption, the parent object must carry a LevelDoorControl and a SpriteRenderer. The
    /// caption always gets its "Level N" label, and then either the opened or the locked layout.
    /// </summary>
    public void open_doors () {
        get_allCoins();

        GameObject[] captions = GameObject.FindGameObjectsWithTag("levelcaption");

        int needStars;

        foreach (GameObject caption in captions)
        {
            int levelNum = caption.transform.parent.GetComponent<LevelDoorControl>().levelNumber;
            // Best star count saved under the key "Level N", the same key that
            // cameraControl.save_result writes from the scene name; a level never saved counts as
            // 0.
            int collectNum = PlayerPrefs.HasKey("Level " + levelNum.ToString()) ? PlayerPrefs.GetInt("Level " + levelNum.ToString()) : 0;
            // Unlock threshold grows by 2 per level: level 1 needs 0, level 4 needs 2 * 3 = 6.
            needStars = 2 * (levelNum - 1);

            foreach (Transform child in caption.transform)
            {
                if (child.name == "levelNumber")
                {
                    child.gameObject.GetComponent<tk2dTextMesh>().text = "Level " + levelNum.ToString();
                }
            }

            // Unlocked: swap in the opened sprite, mark the door open, show the saved stars and
            // hide the "needScore" child.
            if (allCoins >= needStars) 
            {
                caption.transform.parent.GetComponent<SpriteRenderer>().sprite = caption.transform.parent.GetComponent<LevelDoorControl>().openedTexture;
                caption.transform.parent.GetComponent<LevelDoorControl>().isOpen = true;
                foreach (Transform child in caption.transform)
                {
                    if (child.name == "3star")
                    {
                        foreach (Transform child2 in child.transform)
                        {
                            // For star slot i, the "on" icon shows when i is within the saved
                            // count and the "off" icon shows otherwise. With collectNum 2 that
                            // gives on, on, off.
                            for (int i = 1; i <= 3; i++)
                            {
                                if (i <= collectNum)
                                {
                                    if (child2.name == "star_on_" + i.ToString())
                                    {
                                        child2.gameObject.SetActive(true);
                                    }

                                    if (child2.name == "star_off_" + i.ToString())
                                    {
                                        child2.gameObject.SetActive(false);
                                    }
                                }
                                else 
                                {
                                    if (child2.name == "star_on_" + i.ToString())
                                    {
                                        child2.gameObject.SetActive(false);
                                    }

                                    if (child2.name == "star_off_" + i.ToString())
                                    {
                                        child2.gameObject.SetActive(true);
                                    }
                                }
                            }
                        }
                    }

                    if (child.name == "needScore")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
            }
            else 
            {
                // Locked: every grandchild tagged "needtext" shows the threshold, and the star row
                // is hidden.
                foreach (Transform child in caption.transform)
                {
                    foreach (Transform child2 in child.transform)
                    {
                        if (child2.gameObject.tag == "needtext")
                        {
                            child2.gameObject.GetComponent<tk2dTextMesh>().text = needStars.ToString();
                        }
                    }

                    if (child.name == "3star")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    public void showCoins () {
        open_doors ();
        GetComponent<tk2dTextMesh>().text = allCoins.ToString();
    }
}
