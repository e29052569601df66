/*
 * Edits the veg_tab row chosen by the id query value. Page_Load checks the host and the cookies,
 * ending the response on failure. On the first request with an id, it reads veg_tab with its
 * primary key, finds the row, and fills the text boxes and a category dropdown. Button2_Click
 * collects the box values, maps the dropdown text back to a stored category, and passes the field
 * names and values to db.updateRow keyed on id.
 */
namespace solneren.admin2006
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;
	using System.Collections;

	/// <summary>
	///		veg_edit 的摘要说明。
	///	</summary>
	public class veg_edit : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.TextBox TextBox5;
		/// <summary>
		/// id_str is set from the query string on every load, postbacks included, so Button2_Click
		/// updates the row that the URL names.
		/// </summary>
		string id_str;//编辑内容的ID
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			//***************host check*****************
			String host=HttpContext.Current.Request.Url.Host.ToString();
			if (check_lei.check_web(host)==false)
			{
				Response.Write("<script language='javascript'>alert('此域名“"+host+"”不是合法域名！不能使用。请与我们联系QQ：123456')</script>");
				Response.End();
			}
//***************host check*****************
			if(Request.Cookies["admin_user"] == null || Request.Cookies["admin_user"].Value == "no")
			{
				Response.Cookies["admin_user"].Value = "no";
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}

	//*****************管理权限********************
	string limit_num="";

	limit_num="no";
	if (limit_num!="no")
	{
		if(Request.Cookies["admin_manage"] == null || Request.Cookies["admin_manage"].Value == "no")
		{
			Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
			Response.End();
		}

	string temp1=Request.Cookies["admin_manage"].Value;
	if (temp1.IndexOf(limit_num, 0)<0)
		{
		Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");
		Response.End();
		}
	}
//*****************店长辖下权限********************
	string limit_lei="待分配";
	if (limit_lei!="no")
	{
		// An admin_limit of "待分配" is redirected to help.aspx; a missing or "no" value is sent to
		// login.
		if(Request.Cookies["admin_limit"] == null || Request.Cookies["admin_limit"].Value == "no")
		{
			Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
			Response.End();
		}

	string temp1=Request.Cookies["admin_limit"].Value;
	if (temp1==limit_lei)
		{
		Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
		Response.End();
		}
	}
//*****************管理权限结束********************
	
	id_str=Request.QueryString["id"];//编辑内容的ID
	if(!IsPostBack && id_str!=null)
		{
			OleDbConnection objConnection=db.CreateConnection();//连数据库
			objConnection.Open();
			string str_sql="Select * From veg_tab";
			OleDbDataAdapter ObjCommand = new OleDbDataAdapter(str_sql,objConnection);    // 创建命令集，filhis
			DataSet objDataSet=new DataSet();
			// AddWithKey loads the primary key schema so Rows.Find can look rows up by id. Without
			// it, Find throws because the table has no primary key.
			ObjCommand.MissingSchemaAction=MissingSchemaAction.AddWithKey;//取id主键，要包含主键才能用Rows.Find
				
			ObjCommand.Fill(objDataSet);  
			objConnection.Close();//关闭数据库
			DataTable	dtgrid= objDataSet.Tables[0];
			// The whole table is read, and the row is then found in memory by its key.
			DataRow dr= dtgrid.Rows.Find(id_str);//put primary key as parameter in Find
				Label2.Text=id_str.ToString();
				TextBox1.Text=dr["veg_name"].ToString();
				TextBox2.Text=dr["veg_price"].ToString();
				TextBox3.Text=dr["pic_url"].ToString();
				TextBox4.Text=dr["shuomin"].ToString();
				TextBox5.Text=dr["sort_num"].ToString();
				string temp_str=dr["veg_lei"].ToString();
				ArrayList myArray = new ArrayList();
				// The dropdown lists all four categories but puts the stored one first, so it is
				// selected by default; for example, a row with 小炒 lists 特色小炒 first. A veg_lei
				// outside the four cases leaves the dropdown unbound.
				switch(temp_str)
				{
				case "快餐":
					myArray.Add("快餐速订");
					myArray.Add("特色小炒");
					myArray.Add("饮料选购");
					myArray.Add("套餐");
					DropDownList1.DataSource=myArray;//填充控件数据
					DropDownList1.DataBind();
					break;
				case "小炒":
					myArray.Add("特色小炒");
					myArray.Add("快餐速订");
					myArray.Add("饮料选购");
					myArray.Add("套餐");
					DropDownList1.DataSource=myArray;//填充控件数据
					DropDownList1.DataBind();
					break;
				case "饮料":
					myArray.Add("饮料选购");
					myArray.Add("快餐速订");
					myArray.Add("特色小炒");
					myArray.Add("套餐");
					DropDownList1.DataSource=myArray;//填充控件数据
					DropDownList1.DataBind();
					break;
				case "套餐":
					myArray.Add("套餐");
					myArray.Add("饮料选购");
					myArray.Add("快餐速订");
					myArray.Add("特色小炒");
					
					DropDownList1.DataSource=myArray;//填充控件数据
					DropDownList1.DataBind();
					break;
					}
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
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button2_Click(object sender, System.EventArgs e)
		{
			// Only sort_num is checked, with isIdNum.IsID. When the check fails, nothing is
			// written.
			if (isIdNum.IsID(TextBox5.Text))
			{
			// requ and contentArray4 are parallel arrays: index i of requ names the column for the
			// value at index i of contentArray4, so both must keep the same order.
			string[] requ={"veg_name","veg_price","pic_url","shuomin","veg_lei","sort_num"};//需要修改的数据库数据；
		string[] contentArray4=new string[6];//修改的内容；
			contentArray4[0]=TextBox1.Text;
			contentArray4[1]=TextBox2.Text;
			// An empty picture box stores the default path pic/solneren.jpg.
			if (TextBox3.Text=="")
				contentArray4[2]="pic/solneren.jpg";
			else
			contentArray4[2]=TextBox3.Text;
			
			contentArray4[3]=TextBox4.Text;
			contentArray4[5]=TextBox5.Text;
			
			// Maps the display text back to the stored veg_lei value, reversing the lists built in
			// Page_Load; for example, 快餐速订 is stored as 快餐.
			switch(DropDownList1.SelectedItem.Text)
			{
				case "快餐速订":
					contentArray4[4]="快餐";
					break;
				case "饮料选购":
					contentArray4[4]="饮料";
					break;
				case "特色小炒":
					contentArray4[4]="小炒";
					break;
				case "套餐":
					contentArray4[4]="套餐";
					break;
			}
			// The success alert is written only when db.updateRow returns true. A false result
			// gives no message.
			if (db.updateRow(requ, contentArray4,"veg_tab","id",id_str))
				Response.Write("<script language='javascript'> window.alert('已修改完成！');</script>");
			}
			else
				Response.Write("<script language='javascript'> window.alert('排序内容必需是数字！');</script>");
		}
	}
}
