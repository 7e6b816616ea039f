/*
 * Spins its object about the world up axis by a fixed angle each frame, so the spin speed depends
 * on frame rate.
 */
using UnityEngine;

public class Torque : MonoBehaviour 
{
	private Transform _thisTransform;
	
	private float _speed = 0.055f;
	
	void Start()
	{
		_thisTransform = transform;	
	}
	
	void Update () 
	{
		_thisTransform.RotateAround(Vector3.up, _speed);
	}
}
