/*
 * Serves an admin list of news_tab rows, fifteen per page, with optional filters by category and
 * by a name search, and can run a delete for an id given in the query string before listing.
 * Page_Load runs a chain of checks; each failed check writes an alert script and ends the
 * response. On a first request it then turns query-string values into SQL fragments kept in
 * fields. Bind_rptList uses those fragments to count rows, build the paging query, fill Repeater1
 * and set the paging links. The public string methods feed the markup from the same fields, which
 * are filled only during a non-postback Page_Load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.OleDb;

namespace solneren.admin2006
{
	/// <summary>
	/// news_manage 的摘要说明。
	/// </summary>
	public class news_manage : System.Web.UI.Page
	{
		
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label lbCurrentPage;
		protected System.Web.UI.WebControls.Label lbTotalPage;
		protected System.Web.UI.WebControls.HyperLink hlkFirstPage;
		protected System.Web.UI.WebControls.HyperLink hlkPrevPage;
		protected System.Web.UI.WebControls.HyperLink hlkNextPage;
		protected System.Web.UI.WebControls.HyperLink hlkLastPage;
		protected System.Web.UI.WebControls.Repeater Repeater1; 
				


		private void Page_Load(object sender, System.EventArgs e)
		{
			//验证主机是否合法,如果主机不正确就会导致系统无法使用, 此方法请勿修改
			string my_host = System.Web.HttpContext.Current.Request.Url.Host.ToString();
			if (!check_lei.check_web(my_host))
			{
				Response.Write("<script language='javascript'>alert('此域名“" + my_host + "”不是合法域名！不能使用。请与我们联系QQ：100001')</script>");
				Response.End();
			}
			//判断是否登陆
			if (Request.Cookies["admin_user"] == null || Request.Cookies["admin_user"].Value == "no")
			{
				// Response.Cookies creates the cookie when it is absent, so the browser is marked
				// as logged out before the redirect script runs.
				Response.Cookies["admin_user"].Value = "no";
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}

			//判断权限
			string page_str = "02";
			// page_str is fixed to "02", so this branch always runs. The check passes when the
			// admin_manage cookie contains "02" anywhere; for example, "0102" passes.
			if (page_str != "no")
			{
				//判断是否登陆
				if (Request.Cookies["admin_manage"] == null || Request.Cookies["admin_manage"].Value == "no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}

				string admin_manage = Request.Cookies["admin_manage"].Value;
				if (admin_manage.IndexOf(page_str, 0) < 0)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");
					Response.End();
				}
			}

			//判断单位
			string admin_limit_str = "no";
			// admin_limit_str is fixed to "no", so this block is skipped as written.
			if (admin_limit_str != "no")
			{
				//判断是否登陆
				if (Request.Cookies["admin_limit"] == null || Request.Cookies["admin_limit"].Value == "no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}

				string admin_limit = Request.Cookies["admin_limit"].Value;
				if (admin_limit == admin_limit_str)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
					Response.End();
				}
			}


			//判断是否为测试版
			if (!check_lei.v_test())
			{
				Response.Write("<script language='javascript'>alert('您现在使用的是测试版，用户或是订单数量超过10，请删除部分用户或订单后再测试功能');location.href='./allorders.aspx';</script>");
				Response.End();
			}


			if (!IsPostBack)
			{
				string toPage = Request.QueryString["toPage"];
				lei = Request.QueryString["lei"];
				if (lei != null)
				{
					// lei2 keeps the raw query value for links and script calls. lei becomes a
					// where clause; for example, lei=news gives " where news_lei='新闻'", and any
					// unmapped value is used as it stands.
					lei2 = lei;
					switch (lei)
					{
						case "news":
							lei = "新闻";
							break;
						case "zn":
							lei = "指南";
							break;						
						default:
							break;
					}
					lei = " where news_lei='" + lei.Replace("'", "''") + "'";
				}
				else
				{
					 // The " where 1=1" clause lets the search fragment always be appended with "
					 // and ...".
					 lei = " where 1=1";
				}
				string delete_id = Request.QueryString["delete_id"];
				if (delete_id != null)
				{
					// The delete runs before Bind_rptList, so the count and the listing are taken
					// after it.
					db.delectRow("news_tab", "id", delete_id);
				}

				search_str = Request.QueryString["search_str"];
				search_str2 = search_str;
				if (search_str == null)
				{
					search_str = "";
				}
				else
				{
					// Single quotes are doubled so the text stays inside the SQL string literal.
					search_str = " and news_name like '%" + search_str.Replace("'", "''") + "%'";
				}
				
				if(toPage==null)
				{
					toPage="1";
				}
		
				// Page 1 is used whenever isIdNum.IsID rejects toPage.
				if(isIdNum.IsID(toPage)!=true)
				{
					toPage="1";
				}
				Bind_rptList(Convert.ToInt32(toPage));
			}
		}


		private void Bind_rptList(int ToPage)
		{
			int CurrentPage = ToPage;
			int PageSize = 15;
			int totalPageCount,recordCount;
			string strSQL;
			string TBName="news_tab";//用来绑定显示数据的表名
			const String PrimaryKey="ID"; //主键
			const String Fields="* ";
	
			const String OrderField="sort_num desc,ID Desc"; //排序字符串
			OleDbConnection myconn=db.CreateConnection();
			myconn.Open();
			OleDbCommand mycom = new OleDbCommand("Select Count(id) From news_tab" + lei + search_str,myconn);
			recordCount=Convert.ToInt32(mycom.ExecuteScalar());
			// Rounds the page count up. For example, 31 rows give 31/15 = 2 with remainder 1, so 3
			// pages; 30 rows give 2 pages; 0 rows give 0 pages.
			if((recordCount % PageSize)!=0)
				totalPageCount=(recordCount/PageSize) + 1;
			else
				totalPageCount=(recordCount/PageSize) ; 
			// Requests beyond the last page are clamped to the last page.
			if(ToPage>totalPageCount)
				CurrentPage=totalPageCount;
			// Page 1 takes the first 15 rows directly. Page 3 instead excludes the IDs returned by
			// a Top 30 subquery with the same filter and order, then takes the Top 15 rows of what
			// remains.
			if(CurrentPage<=1)
				strSQL="Select Top " + PageSize + " " + Fields + " From " + TBName + lei +search_str + " Order By " + OrderField;
			else
				strSQL="Select Top " + PageSize + " " + Fields + " From " + TBName + " " + lei + " and " + PrimaryKey + " Not In ( Select Top " + PageSize*(CurrentPage-1) + " "+PrimaryKey+" From "+TBName +" "+ lei + " " + search_str + " Order By " + OrderField + " )" +search_str+ " Order By " + OrderField;

			OleDbDataAdapter adapter=new OleDbDataAdapter(strSQL,myconn);
			DataSet ds = new DataSet();
			adapter.Fill(ds);


			lbTotalPage.Text=Convert.ToString(totalPageCount);

			hlkFirstPage.NavigateUrl = "?ToPage=1" + "&search_str=" + HttpUtility.UrlEncode(search_str2) + "&lei=" + lei2;
			hlkLastPage.NavigateUrl = "?ToPage=" + totalPageCount + "&search_str=" + HttpUtility.UrlEncode(search_str2) + "&lei=" + lei2;
			
			lbCurrentPage.Text=Convert.ToString(CurrentPage);
			// pagenum lets delete_id send the user back to this same page.
			pagenum = Convert.ToString(CurrentPage);
			if (CurrentPage<=1)
			{
				hlkPrevPage.Enabled = false;
				CurrentPage = 1;
			}
			else
			{
				hlkPrevPage.Enabled = true;
				hlkPrevPage.NavigateUrl = "?ToPage=" + (ToPage-1) + "&search_str=" + HttpUtility.UrlEncode(search_str2)  + "&lei=" + lei2;
			}
			
			// With zero rows totalPageCount is 0, so Next is disabled along with Previous.
			if (CurrentPage>=totalPageCount)
			{
				hlkNextPage.Enabled = false;
				CurrentPage = totalPageCount;
			}
			else
			{
				hlkNextPage.Enabled = true;
				hlkNextPage.NavigateUrl = "?ToPage=" + (ToPage+1) + "&search_str=" + HttpUtility.UrlEncode(search_str2)  + "&lei=" + lei2;
			}

			this.Repeater1.DataSource = ds.Tables[0].DefaultView;
			this.Repeater1.DataBind();
			myconn.Close();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent is what attaches Page_Load to the Load event.
		/// </summary>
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

		/// <summary>
		/// search_str and lei hold SQL fragments. search_str2 and lei2 hold the raw query values
		/// that are reused in links and script calls.
		/// </summary>
		private string search_str;
		private string search_str2;
		private string pagenum;
		private string lei;
		private string lei2;

		public string delete_id(string idStr)
		{
			// Builds a gogo3 call with the id, the current page, the raw search text and the raw
			// category. The last two are JavaScript-string-encoded so they fit inside single
			// quotes.
			return "gogo3('" + idStr + "','" + pagenum + "','"+HttpUtility.JavaScriptStringEncode(search_str2) + "','" + HttpUtility.JavaScriptStringEncode(lei2) + "');";
		}

		public string search_strFUN()
		{
			return "gogo2('" + HttpUtility.JavaScriptStringEncode(lei2) + "');";
		}

		public string gogo_strFUN()
		{
			// Passes the current category and search text to the client-side gogo function,
			// encoded in the same way as in delete_id.
			return "gogo('" + HttpUtility.JavaScriptStringEncode(lei2) + "','" + HttpUtility.JavaScriptStringEncode(search_str2) + "');";
		}

	}
}
