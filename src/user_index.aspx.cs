/*
 * Serves the signed-in user's page: it turns away requests that lack a usable username cookie,
 * then fills four placeholders with user controls for the edit form, a login panel, the page
 * footer and a server directory. Each placeholder is cleared before its control is added, so it
 * holds one control per request.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace solneren
{
	/// <summary>
	/// user_index 的摘要说明。
	/// </summary>
	public class user_index : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder2;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder3;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder4;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// A missing cookie or the value "no" counts as not signed in. The script alerts and
			// redirects to index.aspx, and Response.End stops the request so nothing below runs.
			if (Request.Cookies["username"]==null||Request.Cookies["username"].Value=="no")
			{
				Response.Write("<script language='javascript'>alert('您还“没有登陆”，请先登陆!')</script>");
				Response.Write("<script language='javascript'>window.location.href='./index.aspx';</script>");
				Response.End();
			}

			string act=Request.QueryString.Get("action");			
			PlaceHolder1.Controls.Clear();
			// Every branch, including a missing or unknown action, loads user_edit.ascx.
			switch(act)
			{
				case null:					
					PlaceHolder1.Controls.Add(LoadControl("user_edit.ascx"));
					break;
				case "edit":
					PlaceHolder1.Controls.Add(LoadControl("user_edit.ascx"));
					break;
				default:
					PlaceHolder1.Controls.Add(LoadControl("user_edit.ascx"));
					break;
			}
			


			PlaceHolder2.Controls.Clear();
			if (Request.Cookies["username"]==null||Request.Cookies["username"].Value=="no")
				PlaceHolder2.Controls.Add(LoadControl("login.ascx"));
			else
				PlaceHolder2.Controls.Add(LoadControl("login2.ascx"));

			PlaceHolder3.Controls.Clear();
			PlaceHolder3.Controls.Add(LoadControl("page_end.ascx"));

			PlaceHolder4.Controls.Clear();
			PlaceHolder4.Controls.Add(LoadControl("server_dir.ascx"));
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
