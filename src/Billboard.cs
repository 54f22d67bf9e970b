/*
 * Component with empty Start and Update callbacks and no behavior.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
