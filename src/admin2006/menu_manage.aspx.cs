/*
 * Lists menu items from veg_tab for an administrator, fifteen per page, optionally narrowed by a
 * category code and a name fragment from the query string. Page_Load first runs the host,
 * login-cookie, role, branch-limit and trial checks, and any failing check ends the response. On
 * first load it then builds SQL WHERE fragments into the lei and search_str fields, performs any
 * delete requested through delete_id, and calls Bind_rptList. Bind_rptList reads those fragments
 * to count rows and fetch one page, and stores the shown page in pagenum. The public string
 * methods are called from the markup while Repeater1 binds, and they emit client script calls
 * carrying the page, search text and category code.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace solneren.admin2006
{
	/// <summary>
	/// menu_manage 的摘要说明。
	/// </summary>
	public class menu_manage : System.Web.UI.Page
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
		/// <summary>
		/// lei and search_str hold SQL fragments built in Page_Load. lei2 and search_str2 keep the
		/// raw query-string values, which are used to rebuild links and script calls. pagenum is
		/// set by Bind_rptList before the repeater binds.
		/// </summary>
		string search_str,search_str2,pagenum,lei,lei2;
		private void Page_Load(object sender, System.EventArgs e)
		{
			
// The request host goes to check_lei.check_web. A false result writes an alert and ends the
// response before the cookie checks run.
string domainstr_again=System.Web.HttpContext.Current.Request.Url.Host.ToString();//验证域名
if(check_lei.check_web(domainstr_again)==false)
{
Response.Write("<script language='javascript'>alert('此域名“"+domainstr_again+"”不是合法域名！不能使用。请与我们联系QQ：100001')</script>");
Response.End();
}



			// A missing admin_user cookie, or the value "no", counts as logged out. The cookie is
			// set to "no" and the browser is sent to login.aspx.
			if(Request.Cookies["admin_user"]==null || Request.Cookies["admin_user"].Value=="no"){	
				Response.Cookies["admin_user"].Value="no";
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			if(Request.Cookies["admin_lei"]==null || Request.Cookies["admin_lei"].Value=="no"){
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			else
			{
				string admin_lei=Request.Cookies["admin_lei"].Value;
				// Only an admin_lei value of "0" may manage menu items. Any other role gets a
				// message and is sent back.
				if(admin_lei != "0")
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，只能管理订单！');history.back();</script>");
					Response.End();
				}
			}
			string xxx="no";
			if(xxx!="no"){
				if(Request.Cookies["admin_manage"]==null || Request.Cookies["admin_manage"].Value=="no"){	
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				else
				{
					string f=Request.Cookies["admin_manage"].Value;
					if(f.IndexOf(xxx,0)<0)
					{
						Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");
						Response.End();
					}
				}
			}

			// Because xx is fixed, this block always runs. A missing admin_limit cookie, or one
			// equal to xx, ends the response.
			string xx="待分配";
			if(xx!="no"){
				if(Request.Cookies["admin_limit"]==null || Request.Cookies["admin_limit"].Value=="no"){	
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				else
				{
					string f=Request.Cookies["admin_limit"].Value;
					if(f==xx)
					{
						Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
						Response.End();
					}
				}
			}

			// When check_lei.v_test returns false, the user is redirected to allorders.aspx and
			// nothing is listed.
			if(check_lei.v_test()==false)
			{
				Response.Write("<script language='javascript'>alert('您现在使用的是测试版，用户或是订单数量超过10，请删除部分用户或订单后再测试功能');location.href='./allorders.aspx';</script>");
				Response.End();
			}
			// Filters, deletion and binding happen only on the first request, not on postbacks.
			if(!IsPostBack )
			{
				string ToPage=Request.QueryString["toPage"];
				lei=Request.QueryString["lei"];
				if(lei!=null)
				{
					lei2=lei;
					// Known category codes map to the stored veg_lei text. An unrecognised code is
					// used exactly as given.
					switch(lei)
					{
						case "kuaican":lei="快餐";break;
						case "xiaochao":lei="小炒";break;
						case "yinliao":lei="饮料";break;
						case "taocan":lei="套餐";break;
					}
					// Single quotes are doubled inside the literal, so the code a'b becomes 'a''b'
					// in the query.
					lei=" where veg_lei='"+lei.Replace("'","''")+"' ";
				}
				else
				{
					// "where 1=1" lets the search fragment start with " and " whether or not a
					// category was chosen.
					lei=" where 1=1 ";
				}
				string ddid=Request.QueryString["delete_id"];
				// The delete runs before the count, so the page totals already exclude the removed
				// row.
				if(ddid!=null)
					db.delectRow("veg_tab","id",ddid);
				search_str=Request.QueryString["search_str"];				
				search_str2=search_str;
				if(search_str=="")
					search_str="";
				else
					search_str=" and veg_name like '%"+(search_str==null?"":search_str.Replace("'","''"))+"%'";
				if(ToPage==null)
					ToPage="1";
				// A page number that isIdNum.IsID rejects falls back to page 1.
				if(!isIdNum.IsID(ToPage))
					ToPage="1";
				Bind_rptList(Convert.ToInt32(ToPage));
				}
		}
		/// <summary>
		/// Counts the matching rows and derives the page count, then clamps the requested page. It
		/// fetches that page with TOP plus a NOT IN subquery that skips the IDs of earlier pages,
		/// and fills the labels and navigation links.
		/// </summary>
		private void Bind_rptList(int ToPage)
		{
			int showpage=ToPage;
			int intPageSize=15; 
			int PageCount;
			int RecordCount;
			string sqlAll;
			string strTable="veg_tab";
			string strPrimaryKey="ID";
			string strFields="* ";
			string strSort=" sort_num desc, ID Desc";
			OleDbConnection conn = db.CreateConnection();
			conn.Open();
			OleDbCommand commd = new OleDbCommand("Select Count(id) From veg_tab"+lei+search_str, conn);
			RecordCount = Convert.ToInt32(commd.ExecuteScalar());
				
			// This is ceiling division. For example, 31 rows give 31/15 = 2, plus 1, so 3 pages,
			// while 30 rows give exactly 2.
			if (RecordCount % intPageSize != 0)
				PageCount = RecordCount / intPageSize + 1;
			else
				PageCount = RecordCount / intPageSize;
			// A request past the end shows the last page, so ToPage 9 with 3 pages shows page 3.
			if (ToPage > PageCount)
				showpage = PageCount;
			if(showpage<=1)sqlAll="Select Top "+intPageSize+" "+strFields+" From "+strTable+lei+search_str+" Order By "+strSort;
			else sqlAll="Select Top "+intPageSize+" "+strFields+" From "+strTable+lei+" and "+	strPrimaryKey+" Not In( Select Top "+intPageSize*(showpage-1)+" "+strPrimaryKey+" From "+strTable+lei+search_str+" Order By "+strSort+" )"+search_str+" Order By "+strSort;
			OleDbDataAdapter adapter = new OleDbDataAdapter(sqlAll, conn);
			DataSet ds = new DataSet();
			adapter.Fill(ds);
			lbTotalPage.Text=Convert.ToString (PageCount); 
			// Links carry the raw search text and category code rather than the SQL fragments, so
			// the next request rebuilds the filters itself.
			hlkFirstPage.NavigateUrl="?ToPage=1"+"&search_str="+HttpUtility.UrlEncode(search_str2)+"&lei="+lei2; 
			hlkLastPage.NavigateUrl="?ToPage="+PageCount+"&search_str="+HttpUtility.UrlEncode(search_str2)+"&lei="+lei2; 
			lbCurrentPage.Text = Convert.ToString (showpage); 
			// delete_id reads pagenum during Repeater1.DataBind, so it must be assigned before
			// binding.
			pagenum=Convert.ToString (showpage);
			if(showpage<=1)
			{hlkPrevPage.Enabled=false; 
				showpage=1;
			}
			else
			{
				hlkPrevPage.Enabled=true;  
				hlkPrevPage.NavigateUrl="?ToPage="+(ToPage-1)+"&search_str="+HttpUtility.UrlEncode(search_str2)+"&lei="+lei2; 
			}
			if(showpage>=PageCount) 
			{hlkNextPage.Enabled=false; 
				showpage=PageCount;
			}
			else
			{
				hlkNextPage.Enabled=true; 
				hlkNextPage.NavigateUrl="?ToPage="+(ToPage+1)+"&search_str="+HttpUtility.UrlEncode(search_str2)+"&lei="+lei2; 
			}
			Repeater1.DataSource=ds.Tables[0].DefaultView;
			Repeater1.DataBind();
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
		/// <summary>
		/// Builds the onclick script for a row's delete button. It passes the row id, the current
		/// page and the raw search and category values to gogo3, with the last two escaped for a
		/// JavaScript string.
		/// </summary>
		public string delete_id(string idStr)
		{
			return "gogo3('"+idStr+"','"+pagenum+"','"+HttpUtility.JavaScriptStringEncode(search_str2)+"','"+HttpUtility.JavaScriptStringEncode(lei2)+"');";

		}
		public string search_strFUN()
		{
			return "gogo2('"+HttpUtility.JavaScriptStringEncode(lei2)+"');";
		}
		/// <summary>
		/// Emits a gogo call carrying the current category code and search text, so client script
		/// can keep both filters.
		/// </summary>
		public string gogo_strFUN()
		{
			return "gogo('"+HttpUtility.JavaScriptStringEncode(lei2)+"','"+HttpUtility.JavaScriptStringEncode(search_str2)+"');";
		}
		
	}
}
