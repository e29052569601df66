/*
 * Builds a results page from user controls loaded into five placeholders. If search_str or lei is
 * missing, it writes an alert and a history.back script and ends the response. Otherwise lei picks
 * the listing control for PlaceHolder1, and each pair of categories shares one control. The other
 * placeholders get a login or logged-in control, chosen by the username cookie, plus fixed side,
 * news and footer controls.
 */
namespace solneren
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class search_page : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder2;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder3;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder4;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder5;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Response.End stops processing here, so the shared placeholders below are filled only
			// when both values are present.
			if(Request.QueryString["search_str"]==null||Request.QueryString["lei"]==null)
			{
				Response.Write("<script language='javascript'>alert('没有输入搜索内容')</script>");
				Response.Write("<script language='javascript'>history.back();</script>");
				Response.End();
			}
			else
			{
				// A lei value outside the six listed names matches no case and leaves PlaceHolder1
				// empty, while the rest of the page still renders.
				switch(Request.QueryString["lei"].ToString())
				{
					case "套餐":
						PlaceHolder1.Controls.Clear();
						PlaceHolder1.Controls.Add(LoadControl("lei_12.ascx"));
						break;
					case "快餐":
						PlaceHolder1.Controls.Clear();
						PlaceHolder1.Controls.Add(LoadControl("lei_12.ascx"));
						break;
					case "小炒":
						PlaceHolder1.Controls.Clear();
						PlaceHolder1.Controls.Add(LoadControl("lei_34.ascx"));
						break;
					case "饮料":
						PlaceHolder1.Controls.Clear();
						PlaceHolder1.Controls.Add(LoadControl("lei_34.ascx"));
						break;
					case "指南":
						PlaceHolder1.Controls.Clear();
						PlaceHolder1.Controls.Add(LoadControl("lei_56.ascx"));
						break;
					case "新闻":
						PlaceHolder1.Controls.Clear();
						PlaceHolder1.Controls.Add(LoadControl("lei_56.ascx"));
						break;
				}
			}          
			PlaceHolder2.Controls.Clear();
			// A username cookie whose value is "no" counts as logged out, the same as having no
			// cookie.
			if(Request.Cookies["username"]==null || Request.Cookies["username"].Value == "no")
				PlaceHolder2.Controls.Add(LoadControl("login.ascx"));
			else
				PlaceHolder2.Controls.Add(LoadControl("login2.ascx"));
			PlaceHolder3.Controls.Clear();
			PlaceHolder3.Controls.Add(LoadControl("server_dir.ascx"));
			PlaceHolder4.Controls.Clear();
			PlaceHolder4.Controls.Add(LoadControl("news_list2.ascx"));           
			PlaceHolder5.Controls.Clear();
			PlaceHolder5.Controls.Add(LoadControl("page_end.ascx"));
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
