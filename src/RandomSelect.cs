/*
 * On each enable, shows a random ExitAdImage sprite; every index can be picked.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomSelect : MonoBehaviour
{
    public Sprite[] ExitAdImage;
    public Image ExitAd;

    void OnEnable()
    {
        ExitAd.sprite = ExitAdImage[Random.Range(0, ExitAdImage.Length)];
    }
}
