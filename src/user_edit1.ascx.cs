/*
 * Hosts the account area. Page_Load picks the control for PlaceHolder3 from the action query value
 * and always puts the search control in PlaceHolder1. edit_1.ascx is shown when action is absent
 * and also when it matches none of the six listed values. Each of ImageButton2 to ImageButton7
 * redirects to user_index.aspx with one of those action values and the rong anchor, so the next
 * request loads the matching control. ImageButton8 goes to logout.aspx instead.
 */
namespace solneren
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;


	public class user_edit1 : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.ImageButton ImageButton2;
		protected System.Web.UI.WebControls.ImageButton ImageButton3;
		protected System.Web.UI.WebControls.ImageButton ImageButton4;
		protected System.Web.UI.WebControls.ImageButton ImageButton5;
		protected System.Web.UI.WebControls.ImageButton ImageButton6;
		protected System.Web.UI.WebControls.ImageButton ImageButton7;
		protected System.Web.UI.WebControls.ImageButton ImageButton8;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder3;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.QueryString["action"]!=null)
			{
				// The values match the ones the button handlers below put into the redirect URLs.
				switch(Request.QueryString["action"].ToString())
				{
					case "edit":
						PlaceHolder3.Controls.Add(LoadControl("edit_1.ascx"));
						break;
					case "edit_pwd":
						PlaceHolder3.Controls.Add(LoadControl("edit_pwd.ascx"));
						break;
					case "edit_order":
						PlaceHolder3.Controls.Add(LoadControl("edit_order.ascx"));
						break;
					case "edit_users":
						PlaceHolder3.Controls.Add(LoadControl("edit_users.ascx"));
						break;
					case "buy_card":
						PlaceHolder3.Controls.Add(LoadControl("buy_card.ascx"));
						break;
					case "card_use":
						PlaceHolder3.Controls.Add(LoadControl("card_use.ascx"));
						break;
						
					default:
						PlaceHolder3.Controls.Add(LoadControl("edit_1.ascx"));
						break;
				}

			}
			else
			{
				PlaceHolder3.Controls.Add(LoadControl("edit_1.ascx"));
			}
			// Cleared first so that the placeholder holds exactly one search control.
			PlaceHolder1.Controls.Clear();
			PlaceHolder1.Controls.Add(LoadControl("search.ascx"));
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
			this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
			this.ImageButton3.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton3_Click);
			this.ImageButton4.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton4_Click);
			this.ImageButton5.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton5_Click);
			this.ImageButton6.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton6_Click);
			this.ImageButton7.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton7_Click);
			this.ImageButton8.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton8_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// On a postback, Page_Load has already loaded the control for the old action before this
		/// handler runs; the redirect starts a new request that loads the control for the new
		/// action.
		/// </summary>
		private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("./user_index.aspx?action=edit&#rong");
		}

		private void ImageButton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("./user_index.aspx?action=edit_pwd&#rong");
		}

		private void ImageButton4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("./user_index.aspx?action=edit_order&#rong");
		}

		private void ImageButton5_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("./user_index.aspx?action=edit_users&#rong");
		}

		private void ImageButton6_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("./user_index.aspx?action=buy_card&#rong");
		}

		private void ImageButton7_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("./user_index.aspx?action=card_use&#rong");
		}

		private void ImageButton8_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The only button that leaves the user_index.aspx action flow.
			Response.Redirect("./logout.aspx");
		}
		}
}
