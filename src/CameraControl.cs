/*
 * Serializable settings for one camera input binding: a key, a mouse axis, a step size and a
 * target. Value turns the current input into a per-frame amount. It is the chosen mouse axis
 * scaled by StepSize, 100 and the frame time. When that gives zero and the key is held, it is
 * StepSize times the frame time instead.
 */
using System;
using UnityEngine;

[Serializable]
public partial class CameraControl
{
	/// <summary>
	/// Key and mouse code keep their default values, and target stays Distance.
	/// </summary>
	public CameraControl()
	{
		this.stepSize = 1f;
	}

	public CameraControl(CameraControl.TargetEnum argTarget, KeyCode argKeyCode, float argStepSize)
	{
		this.target = argTarget;
		this.keyCode = argKeyCode;
		this.stepSize = argStepSize;
	}

	public CameraControl(CameraControl.TargetEnum argTarget, CameraControl.MouseCodeEnum argMouseCode, float argStepSize)
	{
		this.target = argTarget;
		this.mouseCode = argMouseCode;
		this.stepSize = argStepSize;
	}

	public CameraControl(CameraControl.TargetEnum argTarget, KeyCode argKeyCode, CameraControl.MouseCodeEnum argMouseCode, float argStepSize)
	{
		this.target = argTarget;
		this.keyCode = argKeyCode;
		this.mouseCode = argMouseCode;
		this.stepSize = argStepSize;
	}

	public CameraControl.TargetEnum Target
	{
		get
		{
			return this.target;
		}
		set
		{
			this.target = value;
		}
	}

	public float StepSize
	{
		get
		{
			return this.stepSize;
		}
		set
		{
			this.stepSize = value;
		}
	}

	public CameraControl.MouseCodeEnum MouseCode
	{
		get
		{
			return this.mouseCode;
		}
		set
		{
			this.mouseCode = value;
		}
	}

	public KeyCode KeyCode
	{
		get
		{
			return this.keyCode;
		}
		set
		{
			this.keyCode = value;
		}
	}

	public bool IsPressed
	{
		get
		{
			// GetKey is true on every frame the key is held, not only on the first press.
			return Input.GetKey(this.keyCode);
		}
	}

	public float Value
	{
		get
		{
			float num = 0f;
			switch (this.mouseCode)
			{
			case CameraControl.MouseCodeEnum.ScrollWheel:
				// Scroll is negated: an axis value of 0.1 with StepSize 1 and deltaTime 0.02 gives
				// -0.1 * 1 * 100 * 0.02 = -0.2.
				num = -Input.GetAxis("Mouse ScrollWheel") * this.StepSize * 100f * Time.deltaTime;
				break;
			case CameraControl.MouseCodeEnum.X:
				num = Input.GetAxis("Mouse X") * this.StepSize * 100f * Time.deltaTime;
				break;
			case CameraControl.MouseCodeEnum.Y:
				num = Input.GetAxis("Mouse Y") * this.StepSize * 100f * Time.deltaTime;
				break;
			}
			// The key is used only when the mouse gives exactly zero, so mouse movement takes
			// priority when both are active.
			if (num == 0f && this.IsPressed)
			{
				num = this.StepSize * Time.deltaTime;
			}
			return num;
		}
	}

	[SerializeField]
	private CameraControl.MouseCodeEnum mouseCode;

	[SerializeField]
	private KeyCode keyCode;

	[SerializeField]
	private CameraControl.TargetEnum target = CameraControl.TargetEnum.Distance;

	[SerializeField]
	private float stepSize = 1f;
}
