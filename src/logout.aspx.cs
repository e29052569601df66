/*
 * Logs the user out by overwriting the login cookies and then redirecting to index.aspx with a
 * farewell alert.
 */
namespace solneren
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class logout : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
            // username is set to "no" rather than emptied, while the other cookies get null
            // values. No Expires is set, so the replacements become session cookies that override
            // the 20-minute ones set at login.
            Response.Cookies["username"].Value="no";
            Response.Cookies["u_money"].Value=null;
            Response.Cookies["u_cent"].Value=null;
            Response.Cookies["store_name"].Value=null;
            Response.Cookies["user_add"].Value=null;

            Response.Write("<script language='javascript'>alert('您已退出登陆，欢迎下次观临!');location.href='./index.aspx';</script>");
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
