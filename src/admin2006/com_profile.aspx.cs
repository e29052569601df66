/*
 * Lets a logged-in admin edit one rich-text field of the set_all settings table. Page_Load runs a
 * fixed chain of gates: allowed host, login cookie, the permission mark in the admin_manage
 * cookie, then the test-version check. Each gate ends the response when it fails. On the first
 * request the page loads the stored text into FreeTextBox1. Button1_Click runs after Page_Load on
 * a postback and writes the editor's text back to com_content of the row with id 1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.OleDb;

namespace solneren.admin2006
{
	/// <summary>
	/// com_profile 的摘要说明。
	/// </summary>
	public class com_profile : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Button Button1;

		protected FreeTextBoxControls.FreeTextBox FreeTextBox1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			string web_url = HttpContext.Current.Request.Url.Host.ToString();
			// check_lei.check_web decides from the request's host name alone; when it returns
			// false, an alert is written and Response.End stops the page before any other check
			// runs.
			if(!check_lei.check_web(web_url))
			{
				Response.Write("<script language='javascript'>alert('此域名“"+web_url+"”不是合法域名！不能使用。请与我们联系QQ：123456789')</script>");
				Response.End();
			}
			//判断是否已登陆
			if(Request.Cookies["admin_user"]==null || Request.Cookies["admin_user"].Value=="no")
			{
				//写入cookies 准备一个验证值
				Response.Cookies["admin_user"].Value="no";
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			//判断栏目编号，查找是否有权限
			string mark="13";
			if(mark!="no")
			{
				if(Request.Cookies["admin_manage"]==null || Request.Cookies["admin_manage"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				string re=Request.Cookies["admin_manage"].Value;
				// The permission test is a substring search: the page opens when the admin_manage
				// cookie contains "13" anywhere, e.g. "12,13,16" passes and "12,16" does not.
				if(re.IndexOf(mark,0)<0)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");
					Response.End();
				}

			}

			//判断分店管理查看限制
			string rrt="no";
			if(rrt!="no")
			{
				if(Request.Cookies["admin_limit"]==null || Request.Cookies["admin_limit"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				string lei=Request.Cookies["admin_limit"].Value;
				if(lei==rrt)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
					Response.End();
				}

			}
			
			//是否为测试版
			if(!check_lei.v_test())
			{
				Response.Write("<script language='javascript'>alert('您现在使用的是测试版，用户或是订单数量超过10，请删除部分用户或订单后再测试功能');location.href='./allorders.aspx';</script>");
				Response.End();
			}
		
			
			// Loaded only on the first request; on postback the editor keeps the posted text, so
			// Button1_Click saves what the user typed rather than the stored value.
			if(!Page.IsPostBack)
			{
				OleDbConnection conn=db.CreateConnection();
				conn.Open();

				string sql="select * from set_all ";
		
				
		
				OleDbDataAdapter OleDaterLogin=new OleDbDataAdapter(sql,conn);//通过SQL语句和数据库连接得到OleDbDataAdapter对象
				DataSet ds=new DataSet();
				OleDaterLogin.Fill(ds,"rong");

				// Takes the first row of an unordered select and the value at position 13 in
				// column order, so the result depends on the table's column layout; an empty
				// set_all makes Rows[0] throw.
				FreeTextBox1.Text=ds.Tables["rong"].Rows[0].ItemArray[13].ToString();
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
			// Empty text is refused with an alert and history.back, and nothing is written.
			if(FreeTextBox1.Text!="")
			{
				OleDbConnection conn=db.CreateConnection();
				conn.Open();

				string sql="update set_all set com_content=? where id=1";
				OleDbCommand cmd=new OleDbCommand(sql,conn);
				// OleDb binds parameters by position, not by name, so this single value fills the
				// one ? in the update.
				cmd.Parameters.Add(new OleDbParameter("@com_content",FreeTextBox1.Text));
				cmd.ExecuteNonQuery();
				conn.Close();
				Response.Write("<script language='javascript'>alert('修改完成!');</script>");

			}
			else
				Response.Write("<script language='javascript'>alert('内容不能为空！');history.back()</script>");
		}
	}
}
