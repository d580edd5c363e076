using UnityEngine;
using DG.Tweening;

public class AnimationWinScript : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
	{
	}

	void Start()
	{
	}
}
