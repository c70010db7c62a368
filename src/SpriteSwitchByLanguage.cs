/*
 * At Start, sets the sibling Image's sprite to the English or the Chinese version according to
 * LanguageManager.instance.English. Without a LanguageManager the image keeps its sprite, and a
 * later language change is not picked up.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteSwitchByLanguage : MonoBehaviour {
    public Sprite EnglisSprite;
    public Sprite ChineseSprite;
    private Image im_Self;
    // Use this for initialization
    void Start () 
    {
        im_Self = GetComponent<Image>();
        if (LanguageManager.instance != null)
        {
            if (LanguageManager.instance.English)
            {
                im_Self.sprite = EnglisSprite;
                
            }
            else
            {
                im_Self.sprite = ChineseSprite;
            }
        }
	}
	
}
