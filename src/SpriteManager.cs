/*
 * Scene-wide holder for hit-number and score-number sprites and their image prefabs, reached
 * through instance, which the last Awake assigns.
 */
using UnityEngine;

public class SpriteManager : MonoBehaviour {

    public static SpriteManager instance;
    public Sprite[] HitNumber;
    public GameObject HitNumberImage;
    public GameObject HitTextImage;
    public GameObject ScoreNumberImage;
    public Sprite[] ScoreNumber;
    void Awake()
    {
        instance = this;
        
    }
}
