/*
 * Serves a settings form for the configuration row of the set_all table. Page_Load runs the host
 * check, the login cookie check and a permission check on the admin_manage cookie. On the first
 * request it fills the text boxes and two hour dropdowns from the first row. Button1_Click checks
 * that the start hour is not after the end hour, reloads the table with its key, writes the form
 * values into the row whose key is 1 and saves it through a command builder.
 */
namespace solneren.admin2006
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;
	/// <summary>
	///	set_all 的摘要说明。
	/// </summary>
	public class set_all : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.TextBox TextBox5;
		protected System.Web.UI.WebControls.TextBox TextBox6;
		protected System.Web.UI.WebControls.TextBox TextBox8;
		protected System.Web.UI.WebControls.TextBox TextBox7;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox TextBox9;
		protected System.Web.UI.WebControls.TextBox TextBox10;
		protected System.Web.UI.WebControls.DropDownList DropDownList2;

		private void Page_Load(object sender, System.EventArgs e)
		{
			///公司专用函数--------------------------------------------------
			string host_name=HttpContext.Current.Request.Url.Host.ToString();
			if(!check_lei.check_web(host_name))
			{
				Response.Write("<script language='javascript'>alert('此域名“"+host_name+"”不是合法域名！不能使用。请与我们联系QQ：123456')</script>");
				Response.End();
			}
			//权限设置------------------------------------------------------
			if(Request.Cookies["admin_user"]==null||Request.Cookies["admin_user"].Value=="no")
			{   
				Response.Cookies["admin_user"].Value="no";
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			// Fixed permission code, so the block below always runs. It passes only when the
			// admin_manage cookie contains this text, e.g. 3,10,12.
			string temp_str="10";
			//***********权限******************
			if(temp_str!="no")
			{
				if(Request.Cookies["admin_manage"]==null||Request.Cookies["admin_manage"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				string manageStr=Request.Cookies["admin_manage"].Value;
				if(manageStr.IndexOf(temp_str,0)<0)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");
					Response.End();
				}
			}
			if(check_lei.v_test()==false)
			{
				Response.Write("<script language='javascript'>alert('您现在使用的是测试版，用户或是订单数量超过10，请删除部分用户或订单后再测试功能');location.href='./allorders.aspx';</script>");
				Response.End();
			}
			if(!IsPostBack)
			{
				OleDbConnection MyConn=db.CreateConnection();
				MyConn.Open();
				string user="select * from set_all ";  
				OleDbDataAdapter MyAda1=new OleDbDataAdapter(user,MyConn);
				DataSet MySet1=new DataSet();
				MyAda1.Fill(MySet1,"rong");
				DataTable Table1=MySet1.Tables["rong"];				
				// The connection is closed right after the fill; the filled table stays in memory
				// for the reads below.
				MyConn.Close();
				// An empty table makes Rows[0] throw. Values are read here by column position but
				// saved by column name in Button1_Click, so the table's column order must match
				// these indexes.
				TextBox1.Text=Table1.Rows[0].ItemArray[4].ToString();
				TextBox2.Text=Table1.Rows[0].ItemArray[5].ToString();
				TextBox3.Text=Table1.Rows[0].ItemArray[8].ToString();
				TextBox4.Text=Table1.Rows[0].ItemArray[9].ToString();
				TextBox5.Text=Table1.Rows[0].ItemArray[10].ToString();
				TextBox6.Text=Table1.Rows[0].ItemArray[11].ToString();
				TextBox7.Text=Table1.Rows[0].ItemArray[12].ToString();
				TextBox8.Text=Table1.Rows[0].ItemArray[14].ToString();
				TextBox9.Text=Table1.Rows[0]["less_price"].ToString();
				TextBox10.Text=Table1.Rows[0]["discont"].ToString();
				System.Collections.ArrayList MyList=new System.Collections.ArrayList();
				// The stored hour is added first, so it is the initially selected item, followed
				// by 0 to 23; the stored value therefore appears twice in the list.
				MyList.Add(Table1.Rows[0].ItemArray[6]);
				for(int i=0;i<24;i++)
				MyList.Add(i);
				DropDownList1.DataSource=MyList;
				DropDownList1.DataBind();
				// DataBind has already created the first list's items. Clearing keeps the first
				// list's entries out of the second dropdown.
				MyList.Clear();
				MyList.Add(Table1.Rows[0].ItemArray[7]);
				for(int i=0;i<24;i++)
					MyList.Add(i);
				DropDownList2.DataSource=MyList;
				DropDownList2.DataBind();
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			///时间差
			if(System.Convert.ToInt32(DropDownList1.SelectedItem.Text)>System.Convert.ToInt32(DropDownList2.SelectedItem.Text))
				Response.Write("<script language='javascript'>alert('开始时间不能比结束时间小!');history.back()</script>");
			else
			{
				OleDbConnection MyConn=db.CreateConnection();
				MyConn.Open();
				string user="select * from set_all ";  
				OleDbDataAdapter MyAda1=new OleDbDataAdapter(user,MyConn);
				// The builder derives the UPDATE command from this select, which needs the primary
				// key that AddWithKey loads.
				OleDbCommandBuilder MyBuilder=new OleDbCommandBuilder(MyAda1); ///自动生成sql语句
				DataSet MySet1=new DataSet();
				MyAda1.MissingSchemaAction=MissingSchemaAction.AddWithKey;   //ID自动累加
				MyAda1.Fill(MySet1,"rong");
				DataTable Table1=MySet1.Tables["rong"];
				// Find relies on the loaded primary key; the string 1 is converted to the key
				// column's type. If no row has key 1, finrow is null and the next line throws.
				DataRow finrow=Table1.Rows.Find("1");
				finrow["web_name"]=TextBox1.Text;
				finrow["web_url"]=TextBox2.Text;
				finrow["beign_time"]=DropDownList1.SelectedItem.Text;
				finrow["end_time"]=DropDownList2.SelectedItem.Text;
				finrow["am_time"]=TextBox3.Text;
				finrow["pm_time"]=TextBox4.Text;
				finrow["deliver_time_am"]=TextBox5.Text;
				finrow["deliver_time_pm"]=TextBox6.Text;
				finrow["deliver_tel1"]=TextBox7.Text;
				finrow["deliver_tel2"]=TextBox8.Text;
				finrow["less_price"]=TextBox9.Text;
				finrow["discont"]=TextBox10.Text;
				// Only the changed row is written back, using the command generated by MyBuilder.
				MyAda1.Update(MySet1,"rong");
				MyConn.Close();
				Response.Write("<script language='javascript'>alert('修改完成!');</script>");
			}
		}
	}
}
