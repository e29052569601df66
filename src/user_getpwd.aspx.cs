/*
 * Builds the password-recovery page from user controls. It adds a login or logged-in control
 * chosen by the username cookie, then get_pwd.ascx or get_pwd2.ascx depending on whether user_name
 * is in the query string, and then fixed side and footer controls. Each placeholder is cleared
 * before its control is added.
 */
namespace solneren
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class user_getpwd : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder2;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder3;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder4;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PlaceHolder1.Controls.Clear();
			// A username cookie whose value is "no" counts as logged out, the same as having no
			// cookie.
			if(Request.Cookies["username"]==null || Request.Cookies["username"].Value == "no")
				PlaceHolder1.Controls.Add(LoadControl("login.ascx"));
			else
				PlaceHolder1.Controls.Add(LoadControl("login2.ascx"));
			// Only presence is tested, so an empty user_name value still selects get_pwd2.ascx.
			if(Request.QueryString["user_name"]==null)
			{
			PlaceHolder2.Controls.Clear();
			PlaceHolder2.Controls.Add(LoadControl("get_pwd.ascx"));
			}
			else
			{
			PlaceHolder2.Controls.Clear();
			PlaceHolder2.Controls.Add(LoadControl("get_pwd2.ascx"));
			}
			PlaceHolder3.Controls.Clear();
			PlaceHolder3.Controls.Add(LoadControl("server_dir.ascx"));
			PlaceHolder4.Controls.Clear();
			PlaceHolder4.Controls.Add(LoadControl("page_end.ascx"));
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
