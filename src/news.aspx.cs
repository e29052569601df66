/*
 * Builds the news page from user controls chosen for each request. The main slot gets the article
 * view when an id is in the query string, the guestbook when action is ly, and the news index
 * otherwise. The other slots always get the same controls, except the login box, which becomes
 * login2.ascx once a username cookie holds a value other than no.
 */
namespace solneren
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///Web窗体页news 的摘要说明。
	/// </summary>
	public class news : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder2;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder4;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder5;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder3;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (Request.QueryString["id"] == null)
			{
				// id is checked first, so news.aspx?id=5&action=ly still shows the article.
				if (Request.QueryString["action"] != "ly")
				{
					PlaceHolder1.Controls.Clear();
					PlaceHolder1.Controls.Add(LoadControl("news_index.ascx"));
				}
				else
				{
					PlaceHolder1.Controls.Clear();
					PlaceHolder1.Controls.Add(LoadControl("ly.ascx"));
				}
			}
			else
			{
				PlaceHolder1.Controls.Clear();
				PlaceHolder1.Controls.Add(LoadControl("news_content.ascx"));
			}
			PlaceHolder2.Controls.Clear();
			// A missing username cookie and the value no both count as logged out.
			if ( (Request.Cookies["username"] == null) || (Request.Cookies["username"].Value == "no") )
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
		protected override void OnInit(EventArgs e)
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
