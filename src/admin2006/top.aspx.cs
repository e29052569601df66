/*
 * Header frame for the admin area: users without a valid admin_user cookie are sent to login.
 * Others see their name and admin_limit value from cookies, the server's long date, and the
 * gonggao notice from set_all.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace solneren.admin2006
{
	public class top : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label3;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Response.Redirect(url) ends the response by default, so the labels below are filled
			// only for users who pass.
			if(Request.Cookies["admin_user"]==null)
				Response.Redirect("./login.aspx");
			else
			{
				string admin_user=Request.Cookies["admin_user"].Value;	
				if(!check_lei.check_admin(admin_user))
					Response.Redirect("./login.aspx");
			}
			Label1.Text=Request.Cookies["admin_name"].Value;	
			Label2.Text=Request.Cookies["admin_limit"].Value;	
			// The date format follows the server's current culture.
			Label3.Text=DateTime.Now.ToLongDateString().ToString();
			OleDbConnection conn=db.CreateConnection();
			conn.Open();
			OleDbCommand mycome=new OleDbCommand("Select gonggao From set_all ",conn);
			// ExecuteScalar returns the first column of the first set_all row.
			Label4.Text=mycome.ExecuteScalar().ToString();
			conn.Close();

		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
