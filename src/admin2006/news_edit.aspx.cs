/*
 * Edits one news_tab article chosen by the id query-string value. On first load Page_Load sets the
 * heading from lei and loads the table with its primary key so Rows.Find can locate the row, then
 * copies its fields into the form. On postback only id_str is reread, so Button1_ServerClick
 * targets the same row. The update runs when validators pass, the body is non-empty and the sort
 * box holds text that isIdNum.IsID accepts.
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
	/// news_edit 的摘要说明。
	/// </summary>
	public class news_edit : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
		protected FreeTextBoxControls.FreeTextBox FreeTextBox1;
		string id_str;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		private void Page_Load(object sender, System.EventArgs e)
		{
string domainstr_again=System.Web.HttpContext.Current.Request.Url.Host.ToString();//验证域名
if(check_lei.check_web(domainstr_again)==false)
{
Response.Write("<script language='javascript'>alert('此域名“"+domainstr_again+"”不是合法域名！不能使用。请与我们联系QQ：100001')</script>");
Response.End();
}


			if(Request.Cookies["admin_user"]==null || Request.Cookies["admin_user"].Value=="no"){
				Response.Cookies["admin_user"].Value="no";
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			// Access requires the admin_manage cookie to contain "02" somewhere in its value.
			string xx="02";
			if(xx!="no"){
				if(Request.Cookies["admin_manage"]==null || Request.Cookies["admin_manage"].Value=="no"){	
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				else
				{
					string f=Request.Cookies["admin_manage"].Value;
					if(f.IndexOf(xx,0)<0)
					{
						Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");
						Response.End();
					}
				}
			}
			string yy="no";
			if(yy!="no"){
				if(Request.Cookies["admin_limit"]==null || Request.Cookies["admin_limit"].Value=="no"){	
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				else
				{
					string f=Request.Cookies["admin_limit"].Value;
					if(f==yy)
					{
						Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
						Response.End();
					}
				}
			}

			string lei=Request.QueryString["lei"];
			// id_str is set outside the IsPostBack check because the update handler needs it on
			// the postback.
			id_str=Request.QueryString["id"];
			// Fields are filled only on first load, so the user's edits are not overwritten before
			// the click handler reads them.
			if(!IsPostBack)
			{
				switch(lei)
			{
				case "news":	lei="新闻";Label1.Text="添加新闻";break;
				case "zn":		lei="指南";Label1.Text="订餐指南添加";break;
				default:		Label1.Text="修改文章";break;
			}
			OleDbConnection conn=db.CreateConnection();
			conn.Open();
			string sqlstr="Select * From news_tab";
			OleDbDataAdapter adapter = new OleDbDataAdapter(sqlstr, conn);
			DataSet ds = new DataSet();
			// AddWithKey loads the primary key into the table schema. Without it, Rows.Find throws
			// because the table has no key.
			adapter.MissingSchemaAction=MissingSchemaAction.AddWithKey;
			adapter.Fill(ds);
			conn.Close();
			DataTable table = ds.Tables[0];
			// Find matches id_str against the primary key column of the loaded table.
			DataRow row=table.Rows.Find(id_str);
			TextBox1.Text=row["news_name"].ToString();
			TextBox2.Text=row["news_zz"].ToString();
			FreeTextBox1.Text=row["news_content"].ToString();
			TextBox3.Text=row["news_pic"].ToString();
			TextBox4.Text=row["sort_num"].ToString();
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
			this.Button1.ServerClick += new System.EventHandler(this.Button1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button1_ServerClick(object sender, System.EventArgs e)
		{
			// Returns at once if any validator on the page, such as the required-field ones,
			// failed.
			if(!Page.IsValid) return;
			// The sort value must pass isIdNum.IsID because it is placed directly into the SQL as
			// a number rather than passed as a parameter.
			if(FreeTextBox1.Text!="" && isIdNum.IsID(TextBox4.Text))
			{
				OleDbConnection conn = db.CreateConnection();
				conn.Open();	
				string sqlstr;
				string pic_str;
				if(TextBox3.Text=="")
					pic_str="pic/news.jpg";
				else
					pic_str=TextBox3.Text;
				// The ? markers bind by position as name, content, picture and author, then id for
				// the where clause. The AddWithValue calls below follow that order.
				sqlstr="update news_tab set news_name=?,news_time='"+DateTime.Now+"',news_content=?"+
					",news_pic=?,news_zz=?,sort_num="+TextBox4.Text+"  where id=?";				
				OleDbCommand myCommand=new OleDbCommand(sqlstr,conn);
				myCommand.Parameters.AddWithValue("@news_name",TextBox1.Text);
				myCommand.Parameters.AddWithValue("@news_content",FreeTextBox1.Text);
				myCommand.Parameters.AddWithValue("@news_pic",pic_str);
				myCommand.Parameters.AddWithValue("@news_zz",TextBox2.Text);
				myCommand.Parameters.AddWithValue("@id",id_str);
				myCommand.ExecuteNonQuery();
				conn.Close();

				Response.Write ("<script language='javascript'>alert('修改完成!');</script>");
			}
			else
			{
				// A single alert covers both failures, an empty body or a sort value that IsID
				// rejects.
				Response.Write ("<script language='javascript'>alert('内容不能为空或排序不是数字！');history.back()</script>");
			}
		}
	}
}
