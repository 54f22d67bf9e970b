/*
 * Draws a closed loop of editor gizmo lines through this object's children in child order, and
 * rebuilds the Nodes list from those children on every gizmo pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIPathScript : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = this.GizmosColor;
		this.Nodes = new List<Transform>();
		for (int i = 0; i < base.transform.childCount; i++)
		{
			this.Nodes.Add(base.transform.GetChild(i).transform);
		}
		for (int j = 0; j < this.Nodes.Count; j++)
		{
			Vector3 position = this.Nodes[j].position;
			Vector3 zero = Vector3.zero;
			if (j > 0)
			{
				zero = this.Nodes[j - 1].position;
			}
			else if (j == 0 && this.Nodes.Count > 1)
			{
				// The first node links back to the last to close the loop; with a single node it
				// stays linked to the world origin.
				zero = this.Nodes[this.Nodes.Count - 1].position;
			}
			Gizmos.DrawLine(position, zero);
		}
	}

	public Color GizmosColor;

	public List<Transform> Nodes;
}
