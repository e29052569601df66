/*
 * Manages copies of a database file kept in the ../database folder and lists them from base_tab.
 * The page first passes the same host, login, permission ("16") and test-version gates as the
 * other admin pages. Each request then handles query-string commands in order. delete_id removes a
 * listed copy and its file. action=base copies the file solneren.aspx to a new random .mdb name
 * and records it. action=upbase copies a named copy back over solneren.aspx. Only then is base_tab
 * read and bound to Repeater1, so the list already reflects a change made in the same request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using System.IO;
namespace solneren.admin2006
{
	/// <summary>
	/// database 的摘要说明。
	/// </summary>
	public class database : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Repeater Repeater1;


		private void Page_Load(object sender, System.EventArgs e)
		{
			string web_url = HttpContext.Current.Request.Url.Host.ToString();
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
			string mark="16";
			if(mark!="no")
			{
				if(Request.Cookies["admin_manage"]==null || Request.Cookies["admin_manage"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				string re=Request.Cookies["admin_manage"].Value;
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
		

			string delete_id=Request.QueryString["delete_id"];
			string delete_name=Request.QueryString["delete_name"];
			string base_path=HttpContext.Current.Server.MapPath("../database/");
			if(delete_id!=null)
			{
				// Path.GetFileName drops any directory part of delete_name, so the file is looked
				// up inside the database folder; the base_tab row is removed by delete_id before
				// the file is deleted.
				delete_name=base_path+Path.GetFileName(delete_name);
				db3.delectRow("base_tab","id",delete_id);
				File.Delete(delete_name);
			}
			string action=Request.QueryString["action"];
			if(action!=null)
			{
				
				if(action=="base")//产生
				{
					string name="solneren.aspx";
					// The loop starts from the source file's own name, so while that file exists
					// at least one random name is drawn; drawing repeats until the name is not yet
					// in the folder.
					while(File.Exists(base_path+name))
					{
						Random rnd=new Random(System.DateTime.Now.Millisecond);
						name="";
						for(int i=0;i<19;i++)
						{

							// Next(97,122) returns 97 to 121, so each of the 19 characters is a
							// lowercase letter from a to y; with ".mdb" added, a name is 23
							// characters long.
							name=name+Convert.ToChar(rnd.Next(97,122));
						}
						name=name+".mdb";
					}
					string name1=base_path+"solneren.aspx";
					File.Copy(name1,base_path+name);
					string[] strRows={"base_name","base_time"};
					DateTime back_time=System.DateTime.Now;
					// The {0:F} format gives the full date and long time of the current culture;
					// the same string is stored in base_time and shown in the alert.
					string[] strRowValues={name.ToString(),string.Format("{0:F}",back_time)};
					if(db3.AddRow(strRows,strRowValues,"base_tab","id"))
					{
						Response.Write("<script language='javascript'> window.alert('数据库"+string.Format("{0:F}",back_time)+"备份"+name.ToString()+"完成！');</script>");
					}
				}
				if(action=="upbase")//还原
				{
					// The copy's name also goes through Path.GetFileName; solneren.aspx is deleted
					// and replaced only when that copy exists.
					string name=Path.GetFileName(Request.QueryString["up_name"]);
					if(File.Exists(base_path+name))
					{
						File.Delete(base_path+"solneren.aspx");
						File.Copy(base_path+name,base_path+"solneren.aspx");
						Response.Write("<script language='javascript'> window.alert('数据库还原成功！');</script>");
					}
					else
						Response.Write("<script language='javascript'> window.alert('原备份文件已不存在！');</script>");
				}
			}

			OleDbConnection conn=db3.CreateConnection();
			conn.Open();

		
			string strSql="Select * From base_tab order by id desc";
		
					OleDbDataAdapter OleDaterLogin=new OleDbDataAdapter(strSql,conn);//通过SQL语句和数据库连接得到OleDbDataAdapter对象
					DataSet ds=new DataSet();
					OleDaterLogin.Fill(ds);

			DataTable tabs;
			tabs=ds.Tables[0];
			Repeater1.DataSource=tabs.DefaultView;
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
	}
}
