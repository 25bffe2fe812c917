/*
 * Spins the object around its y axis at 100 degrees per second.
 */
using UnityEngine;

public class Rotate: MonoBehaviour
{
	Vector3 angle;

	public Rotate() {

	}

	void Start()
	{
		angle = transform.eulerAngles;
	}

	void Update()
	{
		angle.y += Time.deltaTime * 100;
		transform.eulerAngles = angle;
	}
}
