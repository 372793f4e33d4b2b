/*
 * Awards points when something enters this object's trigger, taking the amount from the other
 * object's tag, passing it to GameEngine and popping the floating score label with a DOTween scale
 * animation.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
public class ScoreScript : MonoBehaviour
{
    public TextMeshPro scoreText;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider collision)
    {
        // An object whose tag matches none of the checks still scores 1, and the label text is
        // left unchanged.
        int value=1;
        if (collision.gameObject.tag == "point1") {
            scoreText.SetText("+1");    
        }
        if (collision.gameObject.tag == "point2")
        {
            scoreText.SetText("+2");
            value = 2;
        }
        if (collision.gameObject.tag == "point3")
        {
            scoreText.SetText("+3");
            value = 3;
        }
        if (collision.gameObject.tag == "point4")
        {
            scoreText.SetText("+4");
            value = 4;
        }
        if (collision.gameObject.tag == "point5")
        {
            scoreText.SetText("+5");
            value = 5;
        }
        if (collision.gameObject.tag == "point6")
        {
            scoreText.SetText("+6");
            value = 6;
        }
        if (collision.gameObject.tag == "point8")
        {
            scoreText.SetText("+8");
            value = 8;
        }
        GameEngine.instance.addScore(value);

        // The label grows to full size in 0.1 s, holds for 0.35 s and shrinks to zero in 0.1 s,
        // then a further 0.3 s scale-to-zero tween runs on completion.
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(scoreText.transform.DOScale(1f, 0.1f).SetEase(Ease.OutSine));
        mySequence.AppendInterval(0.35f);
        mySequence.Append(scoreText.transform.DOScale(0f, 0.1f));
        mySequence.OnComplete(() =>
        {

          scoreText.transform.DOScale(0, 0.3f);
        });
    }
}
