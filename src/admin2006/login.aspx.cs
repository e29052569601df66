/*
 * Checks an admin's name and password and, on success, stores the admin's record in cookies that
 * the other admin pages read. On the first request Page_Load shows a random code in Label1.
 * Submit1_ServerClick compares the typed code with it and rejects empty fields and the characters
 * ', & and +. It then looks the admin up in admin_tab by name and by the MD5 hash of the password.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Data.OleDb;
namespace solneren.admin2006
{
	/// <summary>
	/// login 的摘要说明。
	/// </summary>
	public class login : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.HtmlControls.HtmlInputText admin;
		protected System.Web.UI.HtmlControls.HtmlInputText Password1;
		protected System.Web.UI.HtmlControls.HtmlInputText verifycode;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;

		private static Random rnd=new Random();
		/// <summary>
		/// Next(10000,99999) gives 10000 to 99998. The code is drawn only on the first request; on
		/// postback Label1.Text comes back from view state, so Submit1_ServerClick compares against
		/// the code the user saw.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
					Label1.Text=rnd.Next(10000,99999).ToString();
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
			this.Submit1.ServerClick += new System.EventHandler(this.Submit1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Submit1_ServerClick(object sender, System.EventArgs e)
		{
			// A wrong code ends the request with Response.End before the fields are checked.
			if(this.verifycode.Value.ToString()!=Label1.Text)
			{
				Response.Write("<script language='javascript'>alert('验证码不正确!');location.href='./login.aspx';</script>");
				Response.End();

			}
			if(this.admin.Value.ToString()==""||this.Password1.Value.ToString()=="")
				Response.Write("<script language='javascript'>alert('请填写完整!!');location.href='./login.aspx';</script>");
			else
			{
				if(this.admin.Value.ToString().IndexOf("'")>=0||this.admin.Value.ToString().IndexOf("&")>=0||this.admin.Value.ToString().IndexOf("+")>=0||this.Password1.Value.ToString().IndexOf("'")>=0||this.Password1.Value.ToString().IndexOf("&")>=0||this.Password1.Value.ToString().IndexOf("+")>=0)
				{
					Response.Write("<script language='javascript'>alert('很抱歉！有非法字符！!');location.href='./login.aspx';</script>");
					Response.End();
				}

				//创建SQL链接
				OleDbConnection conn=db.CreateConnection();
				conn.Open();
				//创建查询语句
				string strRelationship="select * from admin_tab where admin_name=? and admin_pwd=?";
				//创建OleDbCommand对象，该对象执行sql命令
				OleDbCommand mycom=new OleDbCommand(strRelationship,conn);
				mycom.Parameters.Add(new OleDbParameter("@admin_name",this.admin.Value));
				// admin_pwd is compared with the upper-case hex MD5 hash from
				// HashPasswordForStoringInConfigFile, so stored passwords must be kept in the same
				// form.
				mycom.Parameters.Add(new OleDbParameter("@admin_pwd",System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(this.Password1.Value,"md5")));

				//创建OleDbDataReader对象
				OleDbDataReader OleDaterLogin=mycom.ExecuteReader();//执行语句
				if(!OleDaterLogin.Read())//没有找到记录
				{
					OleDaterLogin.Close();
					Response.Write("<script language='javascript'>alert('用户名或密码错误!!');location.href='./login.aspx';</script>");
				}
				else//找到记录
				{
					// Cookies take columns by position: 5 to admin_lei, 1 to admin_name, 3 to
					// admin_limit and 4 to admin_manage. Column 3 is read with GetString, so it
					// must be text. No expiry is set, so the cookies last for the browser session.
					Response.Cookies["admin_user"].Value="yes";
					Response.Cookies["admin_lei"].Value=OleDaterLogin.GetValue(5).ToString();
					Response.Cookies["admin_name"].Value=OleDaterLogin.GetValue(1).ToString();
					Response.Cookies["admin_limit"].Value=OleDaterLogin.GetString(3).ToString();
					Response.Cookies["admin_manage"].Value=OleDaterLogin.GetValue(4).ToString();
					Response.Write("<script language='javascript'>alert('登陆成功!!');location.href='./index.aspx';</script>");
					
					OleDaterLogin.Close();
				}

				conn.Close();
			}
		}
	}
}
