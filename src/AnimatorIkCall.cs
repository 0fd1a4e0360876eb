/*
 * Caches this object's Animator at start and exposes left-foot weight and target fields.
 */
using UnityEngine;

public class AnimatorIkCall : MonoBehaviour
{
    Animator animator;
    public float leftFootPositionWeight;
	public float leftFootRotationWeight;
    
    public Transform leftFootObj;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
	}
}
