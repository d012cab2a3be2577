/*
 * Result states for a share operation, with fixed integer values.
 */
namespace cn.sharesdk.unity3d
{
	//返回操作结果状态
	public enum ResponseState
	{
		Begin = 0,
		Success = 1,
		Fail = 2,
		Cancel = 3
	}
}
