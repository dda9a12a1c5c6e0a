/*
 * Shows the icon, title, description and price of the prop chosen by the PlayerPrefs "number" key,
 * taken from the same index of four parallel arrays.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostShop : MonoBehaviour 
{
    public Sprite[] icons;
    public string[] titles;
    public string[] descriptions;
    public int[] prices;

    public Image icon;
    public Text title;
    public Text description;
    public Text price;
    
    void Awake () 
    {
	
	}
	
	void Start () 
    {
	
	}

    void Update()
    {
        // GamePanel writes 0 or 1 here. Reading it every frame keeps the display in step, and each
        // array needs an entry at that index.
        int i = PlayerPrefs.GetInt("number");
        icon.sprite = icons[i];
        title.text = titles[i];
        description.text = descriptions[i];
        price.text = prices[i].ToString();
    }
}
