/*
 * Spins its object about local Z by rotateSpeed degrees every physics step.
 */
using UnityEngine;

public class RotateAllAround : MonoBehaviour
{
    public float rotateSpeed = 3;
	private void Awake()
	{		
	}
    private void FixedUpdate()
    {
        gameObject.transform.Rotate(Vector3.forward, rotateSpeed);
    }
}
