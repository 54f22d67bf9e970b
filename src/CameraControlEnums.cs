public partial class CameraControl
{
	public enum TargetEnum
	{
		Distance
	}

	// None first, so a key-only control reads no mouse axis.
	public enum MouseCodeEnum
	{
		None,
		ScrollWheel,
		X,
		Y
	}
}
