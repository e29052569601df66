/*
 * Admin editor for the tiao text stored in set_all. Page_Load runs the same guard chain as the
 * other admin pages and requires permission "15". On first load it copies tiao from the first
 * set_all row into FreeTextBox2. Button1 writes the edited text back to the row with id 1 and
 * refuses empty text.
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
	public class tiao : System.Web.UI.Page
	{
		protected FreeTextBoxControls.FreeTextBox FreeTextBox2;
		protected System.Web.UI.WebControls.Button Button1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			//检查域名是否合法。
			String web_host=System.Web.HttpContext.Current.Request.Url.Host.ToString();
			// Each failed guard writes an alert script and calls Response.End, which stops the
			// request before any data is read.
			if(!check_lei.check_web(web_host))
			{
				Response.Write("<script language='javascript'>alert('此域名“"+web_host+"”不是合法域名！不能使用。请与我们联系QQ：123456')</script>");
				Response.End();
				return;
			}
			//检查是否登录
			if(Request.Cookies["admin_user"]==null||Request.Cookies["admin_user"].Value=="no")
			{
				// The "no" value is written back so later requests fail the login test too.
				Response.Cookies["admin_user"].Value="no";
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
				return;
			}
			//对权限进行限制.
			string limit="15";//用户访问这个页面，需要有“网站参数”权限
			// The admin_manage cookie passes if "15" appears anywhere in it.
			if(limit!="no")
			{
				if(Request.Cookies["admin_manage"]==null ||Request.Cookies["admin_manage"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
					return;
				}
				string admin_manage=Request.Cookies["admin_manage"].Value;
				if(admin_manage.IndexOf(limit,0)<0)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");
					Response.End();
					return;
				}
			}
			//对辖下有哪个店铺进行限制。
			string limit_limit="no";//是否对“门店辖权限进行限制”。
			// limit_limit is the constant "no", so this block never runs here.
			if(limit_limit!="no")
			{
				if(Request.Cookies["admin_limit"]==null ||Request.Cookies["admin_limit"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
					return;
				}
				string admin_limit=Request.Cookies["admin_limit"].Value;
				if(admin_limit==limit_limit)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
					Response.End();
					return;
				}
			}
			if(!check_lei.v_test())
			{
				Response.Write("<script language='javascript'>alert('您现在使用的是测试版，用户或是订单数量超过10，请删除部分用户或订单后再测试功能');location.href='./allorders.aspx';</script>");
				Response.End();
				return;
			}


			// The text is loaded only on the first request, so a postback keeps the user's edits
			// instead of overwriting them.
			if(!IsPostBack)
			{
				OleDbConnection conn=db.CreateConnection();
				conn.Open();
				string str="select tiao from set_all ";
				OleDbDataAdapter myCommand=new OleDbDataAdapter(str,conn);
				DataSet ds=new DataSet();
				myCommand.Fill(ds,"rong");
				// This reads the first returned row, while Button1 updates id=1. The two match
				// only if that row comes first. An empty table makes Rows[0] throw.
				FreeTextBox2.Text=ds.Tables["rong"].Rows[0]["tiao"].ToString();
				conn.Close();
			}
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// Empty text is refused with history.back() and nothing is written.
			if(FreeTextBox2.Text!="")
			{
				OleDbConnection conn=db.CreateConnection();
				conn.Open();
				string str="update set_all set tiao=? where id=1";
				OleDbCommand objCmd = new OleDbCommand(str,conn);
				// The single "?" takes this value by position, so HTML from the editor is stored
				// without any SQL quoting.
				objCmd.Parameters.Add(new OleDbParameter("@tiao",FreeTextBox2.Text));
				objCmd.ExecuteNonQuery();
				conn.Close();
				Response.Write("<script language='javascript'>alert('修改完成!');</script>");
			}
			else
				Response.Write("<script language='javascript'>alert('内容不能为空！');history.back()</script>");
		}
	}
}
