/*
 * Keeps the panel and label references behind one static instance that other scripts use to switch
 * panels and refresh the time, score and best labels.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class UI : MonoBehaviour
{
    public GameObject menupanel;
    public GameObject gamepanel;
    public GameObject endpanel;

    public TextMeshProUGUI timeText;
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI scoreEndText;
    public TextMeshProUGUI bestText;

    public static UI instance;
    void Awake()
    {
        // Set in Awake so it is ready before other scripts' Start runs; a later UI instance
        // overwrites it.
        instance = this;    
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void showMenu() {
        menupanel.SetActive(true);
        gamepanel.SetActive(false);
    }
    public void showGame() { 
        menupanel.SetActive(false);
        gamepanel.SetActive(true);
    }
    public void showEnd()
    {
        endpanel.SetActive(true);
        gamepanel.SetActive(false);
    }
    public void setTimeText(int time) {
        timeText.SetText(time.ToString());
    }
    public void setScoreText(int scr) {
        // Both labels are written together, so the end panel already holds the final score when
        // showEnd reveals it.
        scoreText.SetText(scr.ToString());
        scoreEndText.SetText(scr.ToString());
    }
    public void setBestText(int scr) {
        bestText.SetText("Best:"+scr.ToString());
    }
}
