/*
 * Carries out the second step of password recovery. It shows the query-string username
 * HTML-encoded. On click it checks the new password through edit_pwd.check_pwd and stores its MD5
 * hash only on the row whose username and u_tel both match. So zero affected rows covers both an
 * unknown user and a wrong phone, which share one message.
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
	///		get_pwd2 的摘要说明：找回密码第二步，核对会员的电话后重新设置密码。
	///	</summary>
	public class get_pwd2 : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Button Button1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Label1.Text=Server.HtmlEncode(Request.QueryString["user_name"]);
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
			edit_pwd.check_pwd(TextBox1,TextBox2,TextBox3,Response);
			OleDbConnection objConnection=db2.CreateConnection();
			objConnection.Open();
			OleDbCommand cmd=new OleDbCommand("update users_tab set userpwd=? where username=? and u_tel=?",objConnection);
			cmd.Parameters.AddWithValue("@userpwd",FormsAuthentication.HashPasswordForStoringInConfigFile(TextBox2.Text,"md5"));
			// The name is read from the query string again on the postback, so the reset applies
			// to the user chosen in the first step.
			cmd.Parameters.AddWithValue("@username",Request.QueryString["user_name"]);
			cmd.Parameters.AddWithValue("@u_tel",TextBox1.Text);
			int n=cmd.ExecuteNonQuery();
			objConnection.Close();
			if(n==0)
				Response.Write("<script language='javascript'>alert('用户名或电话错误!');history.back();</script>");
			else
				Response.Write("<script language='javascript'>alert('密码已重新设置，请用新密码登陆！');location.href='./index.aspx';</script>");
		}
	}
}
