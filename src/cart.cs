/*
 * Runs the rocket store. It shows the star balance and marks the selected model with a check
 * object. Model 1 is free, and models 2 to 7 can be bought or selected for stars. Ownership is
 * stored as PlayerPrefs strings rocket2 to rocket7 set to "bought", the selection as Model and the
 * balance as star; modelselection later spawns models[Model - 1].
 */
using UnityEngine;
using UnityEngine.UI;

public class cart : MonoBehaviour {

   public GameObject[] check;
   public Text star;
	// Use this for initialization
	void Start () {
   
        print(PlayerPrefs.GetInt("star"));
        // An unset Model reads 0, so it is raised to the default model 1.
        if (PlayerPrefs.GetInt("Model") <= 1)
        {
            PlayerPrefs.SetInt("Model", 1);
        }

	}

    /// <summary>
    /// Clears stars and purchases and selects the free default model 1.
    /// </summary>
    public void reset()
    {
        PlayerPrefs.SetInt("star",0);
        // Any value other than "bought" counts as not owned, so these writes mark rockets 2 to 7
        // unbought.
        PlayerPrefs.SetString("rocket2", "bo");
        PlayerPrefs.SetString("rocket3", "bo");
        PlayerPrefs.SetString("rocket4", "bo");
        PlayerPrefs.SetString("rocket5", "bo");
        PlayerPrefs.SetString("rocket6", "bo");
        PlayerPrefs.SetString("rocket7", "bo");
        PlayerPrefs.SetInt("Model", 1);


    }
	
	// Update is called once per frame
	void Update () {

        star.text = PlayerPrefs.GetInt("star").ToString();
        // Needs at least 7 check entries; only the one at index Model - 1 is shown.
        for (int i = 1;i<= 7;i++) {
            if (i ==PlayerPrefs.GetInt("Model"))
            {
                check[i - 1].SetActive(true);
            }
            else {
                check[i - 1].SetActive(false);
            }
        }
	}

    /// <summary>
    /// Model 1 needs no purchase and can always be selected.
    /// </summary>
    public void r1() {
        PlayerPrefs.SetInt("Model", 1);
    }

    public void r2() {
        // Prices are 150, 250, 300, 500, 775 and 1000 stars for r2 to r7. With 200 stars, r2 buys
        // the rocket, leaves 50 stars and selects model 2; later calls only select it. If the
        // player lacks the stars and does not own it, nothing changes.
        if (PlayerPrefs.GetInt("star") >= 150	&& PlayerPrefs.GetString("rocket2") !="bought")
        {
            PlayerPrefs.SetString("rocket2", "bought");
            PlayerPrefs.SetInt("Model", 2);
            Debug.Log("bought");
            PlayerPrefs.SetInt("star", PlayerPrefs.GetInt("star") - 150);
            print(PlayerPrefs.GetInt("star"));
        }
        // Also runs right after a purchase; on its own it selects an owned model without charging.
        if (PlayerPrefs.GetString("rocket2") == "bought")
        {
            PlayerPrefs.SetInt("Model", 2);
            Debug.Log("Selected model 2");
        }
    }

	public void r3() {
        // Same buy-then-select steps as r2, at 250 stars; r4 to r7 repeat them at their own
        // prices.
        if (PlayerPrefs.GetInt("star") >= 250  && PlayerPrefs.GetString("rocket3") !="bought")
        {
            PlayerPrefs.SetString("rocket3", "bought");
            PlayerPrefs.SetInt("Model", 3);
            Debug.Log("bought model 3");
            PlayerPrefs.SetInt("star", PlayerPrefs.GetInt("star") - 250);
            print(PlayerPrefs.GetInt("star"));
        }
        if (PlayerPrefs.GetString("rocket3") == "bought")
        {
            PlayerPrefs.SetInt("Model", 3);
            Debug.Log("Selected model 3");
        }
    }
    public void r4()
    {
        if (PlayerPrefs.GetInt("star") >= 300 && PlayerPrefs.GetString("rocket4") != "bought")
        {
            PlayerPrefs.SetString("rocket4", "bought");
            PlayerPrefs.SetInt("Model", 4);
            Debug.Log("bought model 4");
            PlayerPrefs.SetInt("star", PlayerPrefs.GetInt("star") - 300);

        }
        if (PlayerPrefs.GetString("rocket4") == "bought")
        {
            PlayerPrefs.SetInt("Model", 4);
            Debug.Log("Selected model 4");
        }
    }
    public void r5()
    {
        if (PlayerPrefs.GetInt("star") >= 500 && PlayerPrefs.GetString("rocket5") != "bought")
        {
            PlayerPrefs.SetString("rocket5", "bought");
            PlayerPrefs.SetInt("Model", 5);
            Debug.Log("bought model 5");
            PlayerPrefs.SetInt("star", PlayerPrefs.GetInt("star") - 500);
        }
        if (PlayerPrefs.GetString("rocket5") == "bought")
        {
            PlayerPrefs.SetInt("Model", 5);
            Debug.Log("Selected model 5");
        }
    }
    public void r6()
    {
        if (PlayerPrefs.GetInt("star") >= 775 && PlayerPrefs.GetString("rocket6") != "bought")
        {
            PlayerPrefs.SetString("rocket6", "bought");
            PlayerPrefs.SetInt("Model", 6);
            Debug.Log("bought model 6");
            PlayerPrefs.SetInt("star", PlayerPrefs.GetInt("star") - 775);
        }
        if (PlayerPrefs.GetString("rocket6") == "bought")
        {
            PlayerPrefs.SetInt("Model", 6);
            Debug.Log("Selected model 6");
        }
    }
    public void r7()
    {
        if (PlayerPrefs.GetInt("star") >= 1000 && PlayerPrefs.GetString("rocket7") != "bought")
        {
            PlayerPrefs.SetString("rocket7", "bought");
            PlayerPrefs.SetInt("Model", 7);
            Debug.Log("bought model 7");
            PlayerPrefs.SetInt("star", PlayerPrefs.GetInt("star") - 1000);
        }
        if (PlayerPrefs.GetString("rocket7") == "bought")
        {
            PlayerPrefs.SetInt("Model", 7);
            Debug.Log("Selected model 7");
        }
    }
}
