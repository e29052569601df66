/*
 * Runs a guestbook: it shows messages from the Content table four per page, with a pager linked
 * through the ToPage query parameter, and accepts new posts. Page_Load binds the list only on the
 * first request, then shows or hides each item's "panControl" panel by the GuestBookAdmin cookie.
 * btnSubmit_Click saves a post through Operate.SaveInfo and reloads the list. ShowInfo,
 * ShowContent and ShowReply are public helpers that build each message's contact line, body and
 * reply HTML.
 */
namespace solneren
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Web.Security;

	public class ly : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Repeater rptList;
		protected System.Web.UI.WebControls.Label lbCurrentPage;
		protected System.Web.UI.WebControls.HyperLink hlkLastPage;
		protected System.Web.UI.WebControls.HyperLink hlkNextPage;
		protected System.Web.UI.WebControls.HyperLink hlkPrevPage;
		protected System.Web.UI.WebControls.HyperLink hlkFirstPage;

		protected System.Web.UI.WebControls.CheckBox chkIsHidden;
		protected System.Web.UI.WebControls.Button btnSubmit;
		protected System.Web.UI.WebControls.TextBox txtQQ;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator valContent1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtHomePage;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.RadioButton rbtnGirl;
		protected System.Web.UI.WebControls.RadioButton rbtnBoy;
		protected System.Web.UI.WebControls.TextBox txtContent;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.HyperLink hlkLogin;

		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		protected System.Web.UI.WebControls.Label lbTotalPage;
		private void Page_Load(object sender, System.EventArgs e)
		{
			 // The placeholder is cleared before the search control is added, so only one copy is
			 // rendered.
			 PlaceHolder1.Controls.Clear();
			 PlaceHolder1.Controls.Add(LoadControl("search.ascx"));
		
			string tPage;
			// Binding happens only on the first request. On a postback the loops below work on
			// whatever items the Repeater already holds.
			if(!IsPostBack) 
			{
				tPage=Request.QueryString["ToPage"];
				if(tPage==null)
				tPage="1";
				if(!isIdNum.IsID(tPage))
				tPage="1";
				Bind_rptList(Convert.ToInt32(tPage));
			}
			// Request.Cookies returns null for a missing cookie, so the default "no" is also added
			// to the request collection. This lets the next line read .Value without a null check.
			if(Request.Cookies["GuestBookAdmin"]==null) { Response.Cookies["GuestBookAdmin"].Value="no"; Request.Cookies.Add(Response.Cookies["GuestBookAdmin"]); }
			// Every item's template must contain a Panel with ID "panControl"; otherwise
			// FindControl returns null and setting Visible throws.
			if(Request.Cookies["GuestBookAdmin"].Value=="yes")
			{
				hlkLogin.Text="退出管理";
				hlkLogin.NavigateUrl="ly_Logout.aspx";
				foreach(RepeaterItem itm in rptList.Items)
				{
					Panel panControl=(Panel)itm.FindControl("panControl");
					panControl.Visible=true;
				}
			}
			else
			{
				hlkLogin.Text="管理登录";
				hlkLogin.NavigateUrl="ly_Login.aspx";
				foreach(RepeaterItem itm in rptList.Items)
				{
					Panel panControl=(Panel)itm.FindControl("panControl");
					panControl.Visible=false;
				}
			}
		}
         
     
		/// <summary>
		/// This is the same Top/Not In paging as elsewhere, over the whole Content table with 4
		/// rows per page, newest ID first. Page 3 skips the top 8 IDs and takes the next 4.
		/// </summary>
		private void Bind_rptList(int ToPage)
		{
			int tPage=ToPage,PageSize=4,tPageCount,recordCount;
			string sqlCommand, Tablename="Content",KeyField="ID",strFields="ID,UserName,Face,Sex,Ip,QQ,HomePage,Email,IsHidden,AddTime,Content,IsReplyed,ReplyTime,ReplyContent ",Sort="ID Desc";
			OleDbConnection sqlcon = db2.CreateConnection();
			sqlcon.Open();

			// Ceiling division on the count: 9 messages give 9/4 = 2, plus 1, so 3 pages; 0
			// messages give 0 pages.
			OleDbCommand command = new OleDbCommand("Select Count(" + KeyField + ") From " + Tablename, sqlcon);
			recordCount = Convert.ToInt32(command.ExecuteScalar()); 
			if(recordCount % PageSize != 0)
				tPageCount = (recordCount / PageSize) + 1;
			else
				tPageCount = (recordCount / PageSize);
		
			// A page past the end is clamped to the last page. An empty table gives page 0, which
			// takes the first-page query.
			if(ToPage > tPageCount)
				tPage = tPageCount;
		
			// The subquery repeats the outer Sort so that the skipped IDs are exactly the earlier
			// pages' rows.
			if(tPage <= 1)
				sqlCommand = "Select Top " + PageSize + " " + strFields + " From " + Tablename + " Order By " + Sort;
			else
				sqlCommand = "Select Top " + PageSize + " " + strFields + " From " + Tablename + " Where " + KeyField + " Not In ( Select Top " + PageSize * (tPage - 1) + " " + KeyField + " From " + Tablename + " Order By " + Sort +" ) Order By " + Sort;
		
			OleDbDataAdapter myCommand = new OleDbDataAdapter(sqlCommand, sqlcon);
			DataSet myDataset = new DataSet();
			myCommand.Fill(myDataset);

			lbTotalPage.Text = Convert.ToString(tPageCount);
			// The links keep action=ly so that the host page shows this control again.
			hlkFirstPage.NavigateUrl = "?action=ly&ToPage=1";
			hlkLastPage.NavigateUrl = "?action=ly&ToPage=" + tPageCount;
			lbCurrentPage.Text = Convert.ToString(tPage);
			if(tPage <= 1)
			{
				hlkPrevPage.Enabled = false;
				tPage = 1;
			}
			else
			{
				hlkPrevPage.Enabled = true;
				hlkPrevPage.NavigateUrl = "?action=ly&ToPage=" + (ToPage - 1);
			}
			if(tPage >= tPageCount)
			{
				hlkNextPage.Enabled = false;
				tPage = tPageCount;
			}
			else
			{
				hlkNextPage.Enabled = true;
				hlkNextPage.NavigateUrl = "?action=ly&ToPage=" + (ToPage + 1);
			}
		
			rptList.DataSource = myDataset.Tables[0].DefaultView;
			rptList.DataBind();
			sqlcon.Close();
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
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnSubmit_Click(object sender, System.EventArgs e)
		{
			// Page.IsValid reflects the required-field and regular-expression validators; an
			// invalid post saves nothing.
			if(!Page.IsValid) return;
			GuestBook GuestBookIns=new GuestBook();
			// Name and content are HTML-encoded before saving. Email, home page and QQ are stored
			// as typed, and ShowInfo encodes them when they are displayed.
			GuestBookIns.UserName=Server.HtmlEncode(txtUserName.Text);
			GuestBookIns.Email=txtEmail.Text;
			GuestBookIns.Content=Server.HtmlEncode(txtContent.Text);
			GuestBookIns.HomePage=txtHomePage.Text;
			GuestBookIns.Ip=this.Page.Request.UserHostAddress.ToString();
			GuestBookIns.QQ=txtQQ.Text;
			if(chkIsHidden.Checked)
				GuestBookIns.IsHidden=true;
			else
				GuestBookIns.IsHidden=false;
			// Only the boy button is tested, so if neither button is checked the post is saved as
			// Sex 1 with the "girl" face.
			if(rbtnBoy.Checked )
			{
				GuestBookIns.Sex=0;
				GuestBookIns.Face="boy";
			}
			else
			{
				GuestBookIns.Sex=1;
				GuestBookIns.Face="girl";
			}
			// On success the redirect reloads the guestbook list. On failure an alert is shown and
			// the browser steps back, keeping the form input.
			if(Operate.SaveInfo(GuestBookIns) )
				Response.Redirect("./news.aspx?action=ly");
			else
			{
				Response.Write("<script>") ;
				Response.Write("alert('服务器错误，留言失败！');") ;
				Response.Write("history.back();") ;
				Response.Write("</script>");
			}
		}

		/// <summary>
		/// Returns an empty string for values of 4 characters or fewer, so a 4-character QQ is
		/// hidden and a 5-character one is shown. Longer values are HTML-encoded, then wrapped as a
		/// mailto link, an external link or plain text, depending on PostType. Unknown types return
		/// "".
		/// </summary>
		public string  ShowInfo(string PostMessage,string PostType)
		{
			if(PostMessage.Length>4)
			{
				PostMessage=Server.HtmlEncode(PostMessage);
				switch (PostType)
				{
					case "email":
						return "邮箱：<a href='mailto:"+PostMessage+"'>"+PostMessage+"</a>　";
					case "web":
						return "主页：<a href='"+PostMessage+"' target=_blank>"+PostMessage+"</a>　";
					case "oicq":
						return "OICQ："+PostMessage+"　";
					default:
						return "";
				}
			}
			else
				return "";
		}

		/// <summary>
		/// Hidden messages show a placeholder unless the GuestBookAdmin cookie is "yes". Otherwise
		/// CRLF line breaks become &lt;br&gt;. Content saved through btnSubmit_Click was already
		/// HTML-encoded there.
		/// </summary>
		public string ShowContent(bool IsHidden,string Content)
		{
			// A missing admin cookie is defaulted to "no" in both collections, so the Value read
			// below cannot hit null.
			if(Request.Cookies["GuestBookAdmin"]==null) { Response.Cookies["GuestBookAdmin"].Value="no"; Request.Cookies.Add(Response.Cookies["GuestBookAdmin"]); }
			if(IsHidden && Request.Cookies["GuestBookAdmin"].Value!="yes")
				return "<font color=red>给管理员的悄悄话....</font>";
			else
				return Content.Replace("\r\n","<br>");
		}

		/// <summary>
		/// Only replied messages get a separator line, the reply time and the reply text, with CRLF
		/// turned into &lt;br&gt;. Other messages get an empty string.
		/// </summary>
		public string ShowReply(bool IsReplyed,string ReplyTime,string ReplyContent)
		{
			if(IsReplyed)
				return "<br><hr size=1 width=100% align=center><font color=#009966>管理员于 "+ReplyTime+" 回复</font><br><font color=#666666>"+ReplyContent.Replace("\r\n","<br>")+"</font>";
			else
				return "";
		}
	}
}
