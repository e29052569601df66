/*
 * Carries out the first step of password recovery. The button looks up the typed username in
 * users_tab. If the name is found, it redirects to user_getpwd.aspx with the name URL-encoded in
 * the query string, and otherwise it alerts and goes back.
 */
namespace solneren
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		get_pwd 的摘要说明：找回密码第一步，输入用户名。
	///	</summary>
	public class get_pwd : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Button Button1;

		private void Page_Load(object sender, System.EventArgs e)
		{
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
			OleDbConnection objConnection=db2.CreateConnection();
			objConnection.Open();
			OleDbCommand cmd=new OleDbCommand("Select id From users_tab where username=?",objConnection);
			cmd.Parameters.AddWithValue("@username",TextBox1.Text);
			object id=cmd.ExecuteScalar();
			objConnection.Close();
			// An empty box is refused even if a row with an empty username exists.
			if(TextBox1.Text==""||id==null)
				Response.Write("<script language='javascript'>alert('该用户名不存在!');history.go(-1);</script>");
			else
				Response.Redirect("./user_getpwd.aspx?user_name="+Server.UrlEncode(TextBox1.Text));
		}
	}
}
