/*
 * Edits three values in the set_all settings row: u_cent, u_money and the flag
 * cent_to_money_state. Page_Load runs the same domain, login, permission-code "11" and trial
 * checks as the other admin pages, then on a first request fills the two boxes and the check box
 * from the first row. Button1 saves them by column name through an OleDbCommandBuilder after both
 * numbers pass isIdNum.IsID.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace solneren.admin2006
{
	/// <summary>
	/// centToMoney 的摘要说明。
	/// </summary>
	public class centToMoney : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.Button Button1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			//写入安装时安验证的域名
			string host_url =System.Web.HttpContext.Current.Request.Url.Host.ToString();
			if(!(solneren.admin2006.check_lei.check_web(host_url)))
			{
				Response.Write("<script language='javascript'>alert('此域名“"+host_url+"”不是合法域名！不能使用。请与我们联系QQ：123456')</script>");   
				Response.End();
			}
			
			//写入防止用户非法登陆的验证代码
			if(Request.Cookies["admin_user"]==null || Request.Cookies["admin_user"].Value=="no" ) 
			{
				// Sets admin_user to "no" so later requests are treated as logged out too.
				Response.Cookies["admin_user"].Value = "no"; 
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
	
			//控制管理员的权限部份:如果当前页面不允许当前浏览则输出错误信息！
			//********************替换这里的管理范围数代码：1数据库管理，2管理员管理，3用户管理，4硬件信息，5转帐单，6管理设置，7漫游设置，8常用转帐单，9消费类型，10消费分类，11参数设置，12系统公告**************
			string str="11";
			//********************替换这里的管理范围数代码**************

			if(str!="no")
			{

				if(Request.Cookies["admin_manage"]==null || Request.Cookies["admin_manage"].Value=="no" ) 
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}

				string str_manage;
				str_manage=Request.Cookies["admin_manage"].Value;

				// Passes when "11" occurs anywhere in admin_manage, so a longer code that contains
				// "11" in the cookie also satisfies it.
				if(str_manage.IndexOf(str,0)<0)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");
					Response.End();
				}
			} 

			//控制管理员的权限部份:如果当前页面不允许当前浏览则输出错误信息！
			//********************替换这里的辖下管理员代码:这两行设置是为了：分配管理员的辖下客户时有用：替换上面替换这里的权限设置：str值="no"需要替换为：不能修改自身数据的页面如：修改管理的文件str值="本人ID"**************				
			string str1="no";
			//********************替换这里的管理范围数代码:最后的值为本人的ID**************
			
			if(str1!="no")
			{


				// Reached only when str1 is changed from "no".
				if(Request.Cookies["admin_limit"]==null || Request.Cookies["admin_limit"].Value=="no" ) 
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
                
				
				String str_limit;
				str_limit=Request.Cookies["admin_limit"].Value;


				if(str_limit==str1)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
					Response.End();
				}
			} 
			if(!(solneren.admin2006.check_lei.v_test()))
			{
				Response.Write("<script language='javascript'>alert('您现在使用的是测试版，用户或是订单数量超过10，请删除部分用户或订单后再测试功能');location.href='./allorders.aspx';</script>");   
				Response.End();
			}

			if(!IsPostBack)
			{

				OleDbConnection myConnection;
				//连接数据库
				myConnection=db.CreateConnection();
				myConnection.Open();

				string StrSql;//定义SQL语句
				StrSql="select * from set_all ";//定义SQL语句
			
				OleDbDataAdapter myDataAdapter=new OleDbDataAdapter(StrSql, myConnection);//定义数据库连接
				DataSet myDS = new DataSet();
				myDataAdapter.Fill(myDS,"rong");//读出数据
				
				// Columns 17, 18 and 19 are read by position and must line up with u_cent, u_money
				// and cent_to_money_state, which Button1_Click writes by name.
				TextBox1.Text=myDS.Tables["rong"].Rows[0].ItemArray[17].ToString();
				TextBox2.Text=myDS.Tables["rong"].Rows[0].ItemArray[18].ToString();

				// Only the text "1" checks the box; any other value leaves it as the markup set
				// it.
				if(myDS.Tables["rong"].Rows[0].ItemArray[19].ToString()=="1")
					CheckBox1.Checked=true;
				

				myConnection.Close();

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
			// Both entries must pass isIdNum.IsID; otherwise nothing is saved and the browser goes
			// back after an alert.
			if(isIdNum.IsID(TextBox1.Text) && isIdNum.IsID(TextBox2.Text))
			{

				OleDbConnection myConnection;
				//连接数据库
				myConnection=db.CreateConnection();
				myConnection.Open();

				string StrSql;//定义SQL语句
				StrSql="select * from set_all ";//定义SQL语句

				OleDbDataAdapter myDataAdapter=new OleDbDataAdapter(StrSql, myConnection);//定义数据库连接
				OleDbCommandBuilder myCB = new OleDbCommandBuilder(myDataAdapter);

				DataSet myDS = new DataSet();
				// AddWithKey loads the primary key so Rows.Find can locate the row whose key is 1;
				// the command builder also needs the key to build its UPDATE.
				myDataAdapter.MissingSchemaAction=System.Data.MissingSchemaAction.AddWithKey;
				myDataAdapter.Fill(myDS,"rong");//读出数据

				DataTable dt=myDS.Tables["rong"];
				DataRow dr=dt.Rows.Find("1");

				dr["u_cent"]=TextBox1.Text;
				dr["u_money"]=TextBox2.Text;

				// The flag is stored as the text "1" or "0", the same form Page_Load tests.
				if(this.CheckBox1.Checked)
					dr["cent_to_money_state"]="1";
				else
					dr["cent_to_money_state"]="0";

				// Writes the changed row back to set_all.
				myDataAdapter.Update(myDS,"rong");				
				
				myConnection.Close();


				Response.Write("<script language='javascript'>alert('修改完成!');</script>");

			}
			else
			{
				Response.Write("<script language='javascript'>alert('参数不正确，可能是非负数！');history.back()</script>");
			}
		}
	}
}
