/*
 * Component with empty Start and Update callbacks and no behavior.
 */
using UnityEngine;

public class AIShipManager : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
