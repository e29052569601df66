/*
 * Lets an administrator list, page, search, edit and delete users_tab rows in DataGrid1. On first
 * load Page_Load builds a filter: empty for "总店长", who also gets a store dropdown, or a store_name
 * clause taken from admin_limit for anyone else. The filter is saved in two cookies. sql_state
 * keeps the base filter, and sql_strall keeps the latest one, which every grid event reads back to
 * rebind through bound_data. The search buttons and the dropdown start again from sql_state, so a
 * new search replaces the last one instead of stacking on it.
 */
namespace solneren.admin2006
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		user_manage 的摘要说明。
	///	</summary>
	public class user_manage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		/// <summary>
		/// sql_str starts as a single space, so in the unfiltered case bound_data gets "Select *
		/// From users_tab " with nothing added.
		/// </summary>
		string sql_str=" ";
		/// <summary>
		/// limit_name is set from the admin_limit cookie on every load, postbacks included, so the
		/// button handlers can test it for "总店长".
		/// </summary>
		string limit_name="";

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL string literal; for
		/// example it's becomes it''s. A null value is returned as null.
		/// </summary>
		private static string sql_text(string value)
		{
			return value==null ? null : value.Replace("'","''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
//***************host check*****************
			String host=HttpContext.Current.Request.Url.Host.ToString();
			// check_lei.check_web decides from the request host whether the page may run. A false
			// result alerts and ends the response.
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
	if(Request.Cookies["admin_lei"] == null || Request.Cookies["admin_lei"].Value == "no")
	{
		Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
		Response.End();
	}
	string temp1_lei=Request.Cookies["admin_lei"].Value;
	if (temp1_lei!="0")
		{
		Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，只能管理订单！');history.back();</script>");
		Response.End();
		}
	//*****************管理权限********************
	string limit_num="no";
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
		if(Request.Cookies["admin_limit"] == null || Request.Cookies["admin_limit"].Value == "no")
		{
			Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
			Response.End();
		}

	string temp1=Request.Cookies["admin_limit"].Value;
	// An admin_limit equal to "待分配" is treated as having no store to manage and is redirected to
	// help.aspx.
	if (temp1==limit_lei)
		{
		Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
		Response.End();
		}
	}
//*****************管理权限结束********************

	
	limit_name=Request.Cookies["admin_limit"].Value;
	if (!IsPostBack)
	{
	if(Request.Cookies["admin_limit"]!=null && Request.Cookies["admin_limit"].Value == "总店长")
	{
		Panel1.Visible=true;//******如果是总店长则显示分店下拉菜单**
		
			OleDbConnection objConnection=db.CreateConnection();//先要打开连接数据库
			objConnection.Open();
			string str_sql="select top "+check_lei.store_num.ToString()+" * from store_tab ";
			OleDbDataAdapter ObjCommand = new OleDbDataAdapter(str_sql,objConnection);    // 创建命令集，filhis
			DataSet objDataSet= new DataSet();
			ObjCommand.Fill(objDataSet,"rong");
			DataTable objTable=objDataSet.Tables["rong"];

			System.Collections.ArrayList myArray = new System.Collections.ArrayList();
			myArray.Add("所有用户");
			for(int i=0;i<objTable.Rows.Count;i++)
			{
				// ItemArray[1] takes the second column of each store_tab row. It becomes the text
				// shown in the dropdown and is later matched against users_tab.store_name.
				myArray.Add(objTable.Rows[i].ItemArray[1]);
			}
			DropDownList1.DataSource=myArray;//填充控件数据
			DropDownList1.DataBind();
			objConnection.Close();
	}
	//*******如果是总店长则可管理到所有的数据************
	if (Request.Cookies["admin_limit"].Value=="总店长")
		bound_data(sql_str);
	else//*******如果不是总店长,则只能管理到相应分店数据************
		{
		// For example, an admin_limit of East gives " where store_name='East' ". Later searches
		// extend this clause with " and ...".
		sql_str=sql_str+" where store_name='"+sql_text(Request.Cookies["admin_limit"].Value)+"' ";
		bound_data(sql_str);
		}
		// Both cookies start out equal. Searches and the dropdown overwrite only sql_strall, so
		// sql_state keeps the filter that each new search starts from.
		Response.Cookies["sql_strall"].Value=sql_str ;//全部的显示内容，查找订单号或客户名时用
		Response.Cookies["sql_state"].Value=sql_str ;//送餐状态选择的查找内容
		
	}
		}
		/// <summary>
		/// Appends the given clause to the users_tab select, sorts the view by id descending, and
		/// binds it. The grid keeps its current EditItemIndex and CurrentPageIndex, so callers set
		/// those before calling.
		/// </summary>
		private void bound_data(string temp_fun1)
		{
			OleDbConnection objConnection=db.CreateConnection();//先要打开连接数据库
			objConnection.Open();
			string str;
				str="Select * From users_tab "+temp_fun1;
			OleDbDataAdapter myCommand = new OleDbDataAdapter(str, objConnection);
			DataSet ds = new DataSet();
			myCommand.Fill(ds);
			DataTable objTable= ds.Tables[0];
			objTable.DefaultView.Sort = " id desc";
			DataGrid1.DataSource =objTable.DefaultView;
			DataGrid1.DataBind();
			objConnection.Close();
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
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.DropDownList1.SelectedIndexChanged += new System.EventHandler(this.DropDownList1_SelectedIndexChanged);
			this.DataGrid1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemCreated);
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.DataGrid1.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_CancelCommand);
			this.DataGrid1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_EditCommand);
			this.DataGrid1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_UpdateCommand);
			this.DataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
	#endregion

		/// <summary>
		/// Edit, cancel, page, update and delete all rebind with sql_strall, so the grid keeps the
		/// latest search or store filter across postbacks.
		/// </summary>
		private void DataGrid1_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataGrid1.EditItemIndex = e.Item.ItemIndex;
			bound_data(Request.Cookies["sql_strall"].Value);
		}
		private void DataGrid1_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataGrid1.EditItemIndex = -1;
			bound_data(Request.Cookies["sql_strall"].Value);
		}
		private void DataGrid1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string str="";
			string sql="";

			// TextBox3 and TextBox4 are found in cells 5 and 6 of the edited row. Both must be
			// non-empty and pass isIdNum.IsID before the update runs.
			if (((TextBox)e.Item.Cells[5].FindControl("TextBox3")).Text == "" || ((TextBox)e.Item.Cells[6].FindControl("TextBox4")).Text == "")
				Response.Write("<script language='javascript'>alert('输入的内容不能为空！')</script>");
			else
			if (isIdNum.IsID(((TextBox)e.Item.Cells[5].FindControl("TextBox3")).Text)&&isIdNum.IsID(((TextBox)e.Item.Cells[6].FindControl("TextBox4")).Text))
	{
		OleDbConnection objConnection=db.CreateConnection();//先要打开连接数据库
		objConnection.Open();
		str+="u_money="+((TextBox)e.Item.Cells[5].FindControl("TextBox3")).Text;
		str+=",u_cent="+((TextBox)e.Item.Cells[6].FindControl("TextBox4")).Text;
		// DataKeys holds the id of each bound row, and ItemIndex picks the edited row's key. For
		// example, values 100 and 20 on key 7 give "update users_tab set u_money=100,u_cent=20
		// where id=7".
		sql = "update users_tab set "+str+" where id="+DataGrid1.DataKeys[e.Item.ItemIndex].ToString();

		OleDbCommand cmd = new OleDbCommand(sql, objConnection);
		cmd.ExecuteNonQuery();
//显示修改后的结果
		DataGrid1.EditItemIndex = -1;
		objConnection.Close();
		bound_data(Request.Cookies["sql_strall"].Value);
		}
 else Response.Write("<script language='javascript'>alert('输入的内容必需是数字！')</script>");
	}

		private void DataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The alert is written before the delete runs. The name it shows is the HyperLink1
			// text in cell 0.
			Response.Write("<script language='javascript'>alert('用户名为“"+((HyperLink)e.Item.Cells[0].FindControl("HyperLink1")).Text+"”已被删除！')</script>");
				string sql = "delete from users_tab  where id=" + DataGrid1.DataKeys[e.Item.ItemIndex].ToString();
				OleDbConnection objConnection=db.CreateConnection();//先要打开连接数据库
				objConnection.Open();
				OleDbCommand cmd = new OleDbCommand(sql, objConnection);
				cmd.ExecuteNonQuery();
				//显示修改后的结果
				DataGrid1.EditItemIndex = -1;
				objConnection.Close();
				//***********显示刷新当前页面开始******		
					bound_data(Request.Cookies["sql_strall"].Value);
				//***********显示刷新当前页面结束******
		}

		private void DataGrid1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only item, alternating, selected and edit rows are handled. The first control in the
			// last cell is cast to LinkButton, which requires the delete column to be the last
			// column.
			if (e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.SelectedItem ||e.Item.ItemType==ListItemType.EditItem)
				{
				//绑定删除确认框
				TableCell tableCell = e.Item.Cells[e.Item.Cells.Count - 1];
				LinkButton LinkButton1 = (LinkButton)tableCell.Controls[0];
				// Returning the confirm result lets a cancelled dialog stop the click before the
				// postback raises DeleteCommand.
				LinkButton1.Attributes.Add("onclick", "return confirm('您真的要删除此用户吗？');");
				LinkButton1.Text="删除";
			}
	}
	
		private void DataGrid1_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}


		private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index is set before rebinding because bound_data does not change it.
			DataGrid1.CurrentPageIndex = e.NewPageIndex;
			bound_data(Request.Cookies["sql_strall"].Value);
		}

		//查找用户名
		private void Button1_Click(object sender, System.EventArgs e)
		{
		if (TextBox1.Text=="")
			Response.Write("<script language='javascript'>alert('查找内容不能为空！')</script>");
		else
		{
			DataGrid1.CurrentPageIndex = 0;
			sql_str=Request.Cookies["sql_state"].Value;
			// Only "总店长" starts from an empty filter and needs its own where. For other users,
			// sql_state already holds the store_name where, so the name test is joined with "and".
			// For example, store East with text li gives " where store_name='East'  and username
			// like '%li%'".
			if (limit_name=="总店长")//*******如果是总店长则可管理到所有的数据************
			{
			if (DropDownList1.SelectedItem.Text!="所有用户")
			{
			sql_str=sql_str+" where store_name='"+sql_text(DropDownList1.SelectedItem.Text)+"' ";
			sql_str=sql_str+" and username like '%"+sql_text(TextBox1.Text)+"%'";
				}
				else
			sql_str=sql_str+" where username like '%"+sql_text(TextBox1.Text)+"%'";
			}
			else
				sql_str=sql_str+" and username like '%"+sql_text(TextBox1.Text)+"%'";
			Response.Cookies["sql_strall"].Value=sql_str ;
			bound_data(sql_str);
			}
		}

		/// <summary>
		/// Works the same way as Button1_Click, but matches the text against u_intrue instead of
		/// username.
		/// </summary>
		private void Button2_Click(object sender, System.EventArgs e)
		{
		if (TextBox2.Text=="")
			Response.Write("<script language='javascript'>alert('查找内容不能为空！')</script>");
		else
		{
			DataGrid1.CurrentPageIndex = 0;
			sql_str=Request.Cookies["sql_state"].Value;
			if (limit_name=="总店长")//*******如果是总店长则可管理到所有的数据************
			{
			if (DropDownList1.SelectedItem.Text!="所有用户")
			{
			sql_str=sql_str+" where store_name='"+sql_text(DropDownList1.SelectedItem.Text)+"' ";
			sql_str=sql_str+" and u_intrue like '%"+sql_text(TextBox2.Text)+"%'";
				}
				else
			sql_str=sql_str+" where u_intrue like '%"+sql_text(TextBox2.Text)+"%'";
			}
			else
				sql_str=sql_str+" and u_intrue like '%"+sql_text(TextBox2.Text)+"%'";
			Response.Cookies["sql_strall"].Value=sql_str ;
			bound_data(sql_str);
			}
		}

		private void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Starts again from sql_state, dropping any earlier search text, then adds the chosen
			// store.
			sql_str=Request.Cookies["sql_state"].Value;//但是有前面的状态查找字符串
			DataGrid1.CurrentPageIndex = 0;
			string temp1=DropDownList1.SelectedItem.Text;
			if (temp1=="所有用户")
			{
			Response.Cookies["sql_strall"].Value=sql_str ;
			bound_data(sql_str);
			}
			else
				{
				sql_str=sql_str+" where store_name='"+sql_text(temp1)+"' ";
				Response.Cookies["sql_strall"].Value=sql_str ;
				bound_data(sql_str);
				}
		}

	}
}
