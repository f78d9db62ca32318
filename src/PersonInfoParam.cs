/*
 * Carries one optional callback, endCall, for a caller to run later.
 */
using System;

#region 参数类

public class PersonInfoParam
{
	public Action endCall;
}
#endregion
