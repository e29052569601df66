/*
 * Accepts only non-null digit strings that fit an int; signs, spaces, separators and overflow
 * fail.
 */
using System;

namespace solneren
{
	/// <summary>
	/// isIdNum 的摘要说明：判断字符串是否为可转换的整数（编号、页码、价格）。
	/// </summary>
	public class isIdNum
	{
		public static bool IsID(string str)
		{
			int num;
			return str!=null && int.TryParse(str,System.Globalization.NumberStyles.None,null,out num);
		}
	}
}
