/*
 * Copies ClipNum into the Animator's "AnimeNum" integer each LateUpdate, defaulting to this
 * object's Animator.
 */
using UnityEngine;

public class SinglePlayer : MonoBehaviour
{

    public Animator animator;
    [Range(0, 3)]
    public int ClipNum;



    void Start()
    {

        if (!animator)
        {
            animator = GetComponent<Animator>();
        }
    }


    void LateUpdate()
    {
        animator.SetInteger("AnimeNum", ClipNum);
    }

}
