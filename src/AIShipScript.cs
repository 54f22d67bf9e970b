/*
 * Moves an object around the node list of the AIPathScript on Path, turning toward and heading for
 * the current node each frame. Within 70 units of that node it moves on to the next, wrapping to
 * the first, and sets SpeedDown. Speed eases toward MaxSpeed while SpeedUp is set and toward zero
 * while SpeedDown is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIShipScript : MonoBehaviour
{
	private void Start()
	{
		// Reads the list the path built from its children; Path must carry an AIPathScript with
		// its nodes filled.
		this.PathNodes = this.Path.GetComponent<AIPathScript>().Nodes;
	}

	private void Update()
	{
		this.ApplyRotation();
		base.transform.position = Vector3.MoveTowards(base.transform.position, this.PathNodes[this.CurrentNode].position, Time.deltaTime * this.Speed);
		if (Vector3.Distance(base.transform.position, this.PathNodes[this.CurrentNode].position) <= 70f)
		{
			if (this.CurrentNode == this.PathNodes.Count - 1)
			{
				this.CurrentNode = 0;
			}
			else
			{
				this.CurrentNode++;
			}
			this.SpeedDown = true;
		}
		if (this.SpeedUp)
		{
			// Lerp moves a fraction of the gap each frame: at deltaTime 0.02, speed 0 toward 10
			// rises by 1%, to 0.1.
			this.Speed = Mathf.Lerp(this.Speed, this.MaxSpeed, Time.deltaTime * 0.5f);
			if (this.Speed >= this.MaxSpeed)
			{
				this.SpeedUp = false;
			}
		}
		if (this.SpeedDown)
		{
			this.Speed = Mathf.Lerp(this.Speed, 0f, Time.deltaTime * 0.3f);
			if (this.Speed <= 0f)
			{
				this.SpeedUp = true;
			}
		}
	}

	private void ApplyRotation()
	{
		Vector3 vector = this.PathNodes[this.CurrentNode].position - base.transform.position;
		// Aims along the vector from this object to the current node.
		Quaternion b = Quaternion.LookRotation(vector);
		base.transform.rotation = Quaternion.Slerp(base.transform.rotation, b, Time.deltaTime * this.RotationSpeed);
	}

	public Transform Path;

	private List<Transform> PathNodes = new List<Transform>();

	private int CurrentNode;

	public float MaxSteerAngle = 45f;

	public float MaxSpeed = 10f;

	private float Speed;

	private bool SpeedDown;

	public float RotationSpeed = 0.12f;

	private bool SpeedUp = true;
}
