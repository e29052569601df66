/*
 * Holds one guestbook entry as public fields, with no logic, checks or defaults beyond the
 * language's.
 */
using System;

namespace solneren
{
	/// <summary>
	/// GuestBook 的摘要说明：一条留言。
	/// </summary>
	public class GuestBook
	{
		public string UserName;
		public string Face;
		public int Sex;
		public string Ip;
		public string QQ;
		public string HomePage;
		public string Email;
		public string Content;
		public bool IsHidden;
	}
}
