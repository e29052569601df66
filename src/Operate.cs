/*
 * Inserts one guestbook entry into the Content table with a parameterized OLE DB command and
 * reports the outcome as a bool. SaveInfo opens its own connection from db2.CreateConnection and
 * closes it on both the success path and the failure path.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Web.Mail;

using System.Data.OleDb;

namespace solneren
{
	/// <summary>
	/// GuestBooks 的摘要说明。
	/// </summary>
	public class Operate
	{
		/// <summary>
		/// 添加留言信息 
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		public static bool SaveInfo(GuestBook p)
		{
			OleDbConnection conn;
			conn = db2.CreateConnection();
			conn.Open();
			try
			{
				// OLE DB matches parameters by position, not by name, so the Add calls below must
				// stay in the same order as the placeholders in the VALUES list.
				OleDbCommand cmd = new OleDbCommand("Insert Into Content(UserName,Face,Sex,Ip,QQ,HomePage,Email,AddTime,Content,IsHidden) Values(@UserName,@Face,@Sex,@Ip,@QQ,@HomePage,@Email,@AddTime,@Content,@IsHidden)",conn);
                //参数化SQL语句以方式SQL注入
				cmd.Parameters.Add(new OleDbParameter("@UserName",OleDbType.Char,50));
				cmd.Parameters["@UserName"].Value = p.UserName;
				cmd.Parameters.Add(new OleDbParameter("@Face",OleDbType.VarChar,10));
				cmd.Parameters["@Face"].Value = p.Face;
				cmd.Parameters.Add(new OleDbParameter("@Sex",OleDbType.Integer));//这里有个小技巧
				cmd.Parameters["@Sex"].Value = p.Sex;
				cmd.Parameters.Add(new OleDbParameter("@Ip",OleDbType.VarChar,20));
				cmd.Parameters["@Ip"].Value = p.Ip;
				cmd.Parameters.Add(new OleDbParameter("@QQ",OleDbType.VarChar,20));
				cmd.Parameters["@QQ"].Value = p.QQ;
				cmd.Parameters.Add(new OleDbParameter("@HomePage",OleDbType.VarChar,50));
				cmd.Parameters["@HomePage"].Value = p.HomePage;
				cmd.Parameters.Add(new OleDbParameter("@Email",OleDbType.VarChar,50));
				cmd.Parameters["@Email"].Value = p.Email;
				cmd.Parameters.Add(new OleDbParameter("@AddTime",OleDbType.Date,8));
				// AddTime is not taken from p; it is the server's local clock at the moment of the
				// insert.
				cmd.Parameters["@AddTime"].Value = DateTime.Now;
				cmd.Parameters.Add(new OleDbParameter("@Content",OleDbType.LongVarChar));
				cmd.Parameters["@Content"].Value = p.Content;
				cmd.Parameters.Add(new OleDbParameter("@IsHidden",OleDbType.Boolean));
				cmd.Parameters["@IsHidden"].Value = Convert.ToBoolean(p.IsHidden);

				cmd.ExecuteNonQuery();
				conn.Close();
				return true;
			}
			catch
			{
				// Any exception from building or running the insert turns into a false return. A
				// failure in conn.Open happens before the try, so it reaches the caller as an
				// exception instead.
				conn.Close();
				return false;
			}
		}
	}
}
