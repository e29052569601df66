/*
 * Changes the logged-in member's password. On click, check_pwd checks the three boxes and ends the
 * response on the first failure, so the update runs only on accepted input. The update matches
 * both the username cookie and the MD5 hash of the old password, so zero affected rows means the
 * old password was wrong. The password recovery control calls check_pwd too, passing its own boxes
 * and response.
 */
namespace solneren
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		edit_pwd 的摘要说明：会员修改密码。
	///	</summary>
	public class edit_pwd : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Button Button1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Label1.Text=Request.Cookies["username"].Value;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			check_pwd(TextBox1,TextBox2,TextBox3,Response);
			OleDbConnection objConnection=db2.CreateConnection();
			objConnection.Open();
			OleDbCommand cmd=new OleDbCommand("update users_tab set userpwd=? where username=? and userpwd=?",objConnection);
			cmd.Parameters.AddWithValue("@userpwd",FormsAuthentication.HashPasswordForStoringInConfigFile(TextBox2.Text,"md5"));
			cmd.Parameters.AddWithValue("@username",Request.Cookies["username"].Value);
			// OleDb parameters bind by position, not by name. This one must stay third so that it
			// fills the third ?, the old password hash.
			cmd.Parameters.AddWithValue("@old_pwd",FormsAuthentication.HashPasswordForStoringInConfigFile(TextBox1.Text,"md5"));
			int n=cmd.ExecuteNonQuery();
			objConnection.Close();
			if(n==0)
				Response.Write("<script language='javascript'>alert('原密码错误!');history.back();</script>");
			else
				Response.Write("<script language='javascript'>alert('密码修改“成功”！');</script>");
		}

		//新密码的检查：填写完整、不含单引号、两次输入一致（get_pwd2 也用）
		internal static void check_pwd(TextBox TextBox1,TextBox TextBox2,TextBox TextBox3,HttpResponse Response)
		{
			if(TextBox1.Text==""||TextBox2.Text=="")
			{
				Response.Write("<script language='javascript'>alert('请填写完整!!');history.back();</script>");
				// Response.End stops the request here. The caller's database code therefore never
				// runs after one of these alerts.
				Response.End();
			}
			if(TextBox2.Text.IndexOf("'")>=0)
			{
				Response.Write("<script language='javascript'>alert('输入的内容含有非法字符，“单引号”');history.back();</script>");
				Response.End();
			}
			if(TextBox2.Text!=TextBox3.Text)
			{
				Response.Write("<script language='javascript'>alert('两次输入的新密码不一致！');history.back();</script>");
				Response.End();
			}
		}
	}
}
