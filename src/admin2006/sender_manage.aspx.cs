/*
 * Serves an admin page that lists, searches, edits, deletes and adds delivery staff rows in
 * sender_tab. Page_Load first runs the host, login and role cookie checks, and each failure ends
 * the response. On the first request it builds a base WHERE fragment from the admin_limit cookie
 * and binds the grid through bound_data. ViewState keeps that base fragment as sql_state and the
 * filter currently applied as sql_strall. The search and store-selection handlers rebuild
 * sql_strall from sql_state, and the grid's edit, cancel, update, delete and paging handlers
 * rebind with sql_strall so the filter survives postbacks.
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
	///	sender_manage 的摘要说明。
	/// </summary>
	public class sender_manage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Button Button1;
		/// <summary>
		/// Starts as a single space, so with no filter bound_data queries the whole table. Page
		/// fields do not survive postbacks, so handlers reload this value from ViewState.
		/// </summary>
		private string sql_str=" ";	
		/// <summary>
		/// Copy of the admin_limit cookie, set in Page_Load before any event handler runs. The
		/// value 总店长 selects the all-stores behaviour.
		/// </summary>
		private string limit_name="";
		private void Page_Load(object sender, System.EventArgs e)
		{
            //权限设置------------------------------------------------------
            string host_name=HttpContext.Current.Request.Url.Host.ToString();
			// When check_web rejects the request host, the alert is written and Response.End stops
			// the request, so nothing below runs.
			if(!check_lei.check_web(host_name))
			{
				Response.Write("<script language='javascript'>alert('此域名“"+host_name+"”不是合法域名！不能使用。请与我们联系QQ：123456')</script>");
				Response.End();
			}
			// A missing cookie and the value no both count as logged out. Setting the response
			// cookie to no keeps the browser in the logged-out state.
			if(Request.Cookies["admin_user"]==null||Request.Cookies["admin_user"].Value=="no")
			{   
				Response.Cookies["admin_user"].Value="no";
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			if(Request.Cookies["admin_lei"]==null||Request.Cookies["admin_lei"].Value=="no")
			{
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			string tempStr=Request.Cookies["admin_lei"].Value;
			// Only an admin_lei value of exactly 0 may open this page; any other value is sent
			// back.
			if(tempStr!="0")             
			{
				Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，只能管理订单！');history.back();</script>");
				Response.End();
			}
			// Because this value is fixed, the block always runs. It requires an admin_limit
			// cookie and turns away an admin whose limit equals 待分配.
			string temp_str1="待分配";  ///禁止使用
			if(temp_str1!="no")
			{
				if(Request.Cookies["admin_limit"]==null||Request.Cookies["admin_limit"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				string tempLimit=Request.Cookies["admin_limit"].Value;
				if(tempLimit==temp_str1)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
					Response.End();
				}
			}
			//公司专用函数--------------------------------------------------
			if(check_lei.v_test()==false)
			{
				Response.Write("<script language='javascript'>alert('您现在使用的是测试版，用户或是订单数量超过10，请删除部分用户或订单后再测试功能');location.href='./allorders.aspx';</script>");
				Response.End();
			}
			// The cookie is known to exist here, because the check above ends the response when it
			// is missing.
			limit_name=Request.Cookies["admin_limit"].Value;
			if(!IsPostBack)
			{
                // Only the 总店长 role gets the store panel. Its list starts with 所有用户 and then takes
                // column 1 of each store_tab row, capped at check_lei.store_num rows by the TOP
                // clause.
                if(Request.Cookies["admin_limit"]!=null&&Request.Cookies["admin_limit"].Value=="总店长")
				{
					Panel1.Visible=true;
					OleDbConnection MyConn=db.CreateConnection();
					MyConn.Open();
					string user="select top "+check_lei.store_num.ToString()+" * from store_tab ";  
					OleDbDataAdapter MyAda1=new OleDbDataAdapter(user,MyConn);
					DataSet MySet1=new DataSet();
					MyAda1.Fill(MySet1,"rong");
					DataTable Table1=MySet1.Tables["rong"];
					System.Collections.ArrayList MyList=new System.Collections.ArrayList();
					MyList.Add("所有用户");
					for(int i=0;i<Table1.Rows.Count;i++)
					{
						MyList.Add(Table1.Rows[i].ItemArray[1]);
					}
					DropDownList1.DataSource=MyList;
					DropDownList1.DataBind();
					MyConn.Close();
				}
				if(Request.Cookies["admin_limit"].Value=="总店长")
					bound_data(sql_str);
				else
				{
                    // Other roles are limited to their own store, so their base fragment already
                    // holds a WHERE clause, and later searches therefore append with AND. Example:
                    // cookie value A gives where store_name='A'.
                    sql_str=sql_str+" where store_name='"+sql_safe(Request.Cookies["admin_limit"].Value)+"' ";					
					bound_data(sql_str);
				}
				// Both keys start equal. sql_state stays as the role's base filter, while
				// sql_strall tracks the filter last applied.
				ViewState["sql_strall"]=sql_str;
				ViewState["sql_state"]=sql_str;
			}
		}
		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. a'b becomes
		/// a''b. A null value becomes an empty string.
		/// </summary>
		private string sql_safe(string temp_value)
		{
			if(temp_value==null)
				return "";
			return temp_value.Replace("'","''");
		}
		/// <summary>
		/// Appends the given fragment to a select on sender_tab, fills a table and binds the grid
		/// to its view sorted by id descending, so the highest ids come first. The grid's current
		/// page and edit row apply to this binding.
		/// </summary>
		private void bound_data(string temp_fun1)
		{
			OleDbConnection MyConn=db.CreateConnection();
			MyConn.Open();
			string sqlstr="Select * From sender_tab "+temp_fun1;     
			OleDbDataAdapter MyAda=new OleDbDataAdapter(sqlstr,MyConn);
			DataSet MySet=new DataSet();
			MyAda.Fill(MySet);
			DataTable MyTable=MySet.Tables[0];
			MyTable.DefaultView.Sort=" id desc";
			DataGrid1.DataSource=MyTable.DefaultView;
			DataGrid1.DataBind();
			MyConn.Close();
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
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.DropDownList1.SelectedIndexChanged += new System.EventHandler(this.DropDownList1_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.DataGrid1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemCreated);
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.DataGrid1.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_CancelCommand);
			this.DataGrid1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_EditCommand);
			this.DataGrid1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_UpdateCommand);
			this.DataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void DataGrid1_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Marks the clicked row for editing. The rebind is needed for the grid to render that
			// row with its edit controls.
			DataGrid1.EditItemIndex=e.Item.ItemIndex;
			bound_data((string)ViewState["sql_strall"]);
		}

		private void DataGrid1_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// An index of -1 leaves edit mode, and the rebind redraws the row as a normal item.
			DataGrid1.EditItemIndex=-1;
			bound_data((string)ViewState["sql_strall"]);
		}

		private void DataGrid1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string temp_fun1="";
			string sqldata="";
			// In edit mode, cells 1 and 2 hold TextBoxes for the sender name and the real name. If
			// either is empty, only an alert is written and the grid stays in edit mode.
			if(((TextBox)(e.Item.Cells[1].Controls[0])).Text==""||((TextBox)(e.Item.Cells[2].Controls[0])).Text=="")
				Response.Write("<script language='javascript'>alert('输入的内容不能为空！')</script>");
			else
			{
				OleDbConnection MyConn=db.CreateConnection();
				MyConn.Open();
				// OleDb binds ? markers by position, so the two parameters below must be added in
				// the same order as these markers; their names play no part in matching.
				temp_fun1=temp_fun1+"sender_name=?";
				temp_fun1=temp_fun1+",true_name=?";
				// The row to change is chosen by the DataKeys value of the edited item.
				sqldata="update sender_tab set "+temp_fun1+" where id="+DataGrid1.DataKeys[e.Item.ItemIndex].ToString(); 
				OleDbCommand MyCommand=new OleDbCommand(sqldata,MyConn);
				MyCommand.Parameters.Add(new OleDbParameter("@sender_name",((TextBox)(e.Item.Cells[1].Controls[0])).Text));
				MyCommand.Parameters.Add(new OleDbParameter("@true_name",((TextBox)(e.Item.Cells[2].Controls[0])).Text));
				MyCommand.ExecuteNonQuery();
				// Leaving edit mode before rebinding shows the updated row as a normal item.
				DataGrid1.EditItemIndex=-1;
				MyConn.Close();
				bound_data((string)ViewState["sql_strall"]);
			}
		}

		private void DataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Deletes by the DataKeys value of the clicked row. The browser confirm added in
			// DataGrid1_ItemCreated runs before this postback is sent.
			string temp_fun="delete from sender_tab  where id="+DataGrid1.DataKeys[e.Item.ItemIndex].ToString();  
			OleDbConnection MyConn=db.CreateConnection();
			MyConn.Open();
			OleDbCommand MyCommand=new OleDbCommand(temp_fun,MyConn);
			MyCommand.ExecuteNonQuery();				
			DataGrid1.EditItemIndex=-1;
			MyConn.Close();
			bound_data((string)ViewState["sql_strall"]);
		}

		private void DataGrid1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows are handled. The last cell of each is expected to hold the delete
			// LinkButton as its first control, and the cast throws otherwise.
			if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem||e.Item.ItemType==ListItemType.EditItem||e.Item.ItemType==ListItemType.SelectedItem)
			{
				TableCell MyCell=e.Item.Cells[e.Item.Cells.Count-1];
				LinkButton MyBtn=(LinkButton)(MyCell.Controls[0]);
				// When the user cancels the confirm dialog, the handler returns false and the
				// delete postback is not sent.
				MyBtn.Attributes.Add("onclick","return confirm('您确定要删除这位送餐者吗？');");
				MyBtn.Text="删除";
			}
		}

		private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Rebinding with sql_strall keeps the current filter while moving to the new page.
			DataGrid1.CurrentPageIndex=e.NewPageIndex;
			bound_data((string)ViewState["sql_strall"]);
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			// 查找用户
			if(TextBox2.Text=="")
				Response.Write("<script language='javascript'>alert('查找内容不能为空！')</script>");
			else
			{
				// Returns to the first page, since the filtered result may have fewer pages than
				// the current index.
				DataGrid1.CurrentPageIndex=0;
				// Starting from the role's base filter keeps earlier searches from stacking.
				// Example: for 总店长 with store A and text x, the filter becomes where
				// store_name='A' and sender_name like '%x%'.
				sql_str=(string)ViewState["sql_state"];
                if(limit_name=="总店长")   //只有总店
				{
					if(DropDownList1.SelectedItem.Text!="所有用户")
					{
						sql_str=sql_str+" where store_name='"+sql_safe(DropDownList1.SelectedItem.Text)+"' ";
						sql_str=sql_str+" and sender_name like '%"+sql_safe(TextBox2.Text)+"%'";
					}
					else
					   sql_str=sql_str+" where sender_name like '%"+sql_safe(TextBox2.Text)+"%'";
				}
				else
				{ 
					// For other roles the base filter already contains WHERE, so the search joins
					// with AND.
					sql_str=sql_str+" and sender_name like '%"+sql_safe(TextBox2.Text)+"%'";
				}
				ViewState["sql_strall"]=sql_str;
				bound_data(sql_str);
			}
		}

		private void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebuilding from sql_state drops any search text applied earlier.
			sql_str=(string)ViewState["sql_state"];  //状态值，只有站点处理
			DataGrid1.CurrentPageIndex=0;
			string tempSel=DropDownList1.SelectedItem.Text;
			if(tempSel=="所有用户")
			{
				ViewState["sql_strall"]=sql_str;
				bound_data(sql_str);
			}
			else
			{
				sql_str=sql_str+" where store_name='"+sql_safe(tempSel)+"' ";
                ViewState["sql_strall"]=sql_str;
				bound_data(sql_str);
			}
            
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// On empty input, Response.End stops the request before any connection is opened.
			if(TextBox1.Text==""||TextBox3.Text=="")
			{
				Response.Write("<script language='javascript'>alert('必需填写内容，“不能为空”!');history.back();</script>");
				Response.End();
			}
			OleDbConnection MyConn=db.CreateConnection();
			MyConn.Open();
			// The store for the new row is the selected dropdown entry for 总店长, and the
			// admin_limit cookie for everyone else.
			if(Request.Cookies["admin_limit"].Value=="总店长")
			{
				if(DropDownList1.SelectedItem.Text=="所有用户")
				{
					// The connection is closed here because Response.End stops the method before
					// the close at the end.
					Response.Write("<script language='javascript'>alert('请选择要添加配送员的分店,不能选择“所有用户”!');history.back();</script>");
					MyConn.Close();
					Response.End();
				}
				//*************防止输入相同************
				string sqlreco="select * from sender_tab where sender_name=? and store_name=?";
				// A row with the same sender name in the same store blocks the insert; the same
				// name in another store is allowed.
				OleDbCommand login_command=new OleDbCommand(sqlreco,MyConn);        
				login_command.Parameters.Add(new OleDbParameter("@sender_name",TextBox1.Text));
				login_command.Parameters.Add(new OleDbParameter("@store_name",DropDownList1.SelectedItem.Text));
				OleDbDataReader login_result=login_command.ExecuteReader();
				if(login_result.Read())
				{
					// The reader is closed in both branches before the connection is used again.
					login_result.Close();
					Response.Write("<script language='javascript'>alert('该用户名“已存在！”，请另选名字');history.go(-1);</script>");
				}
				else
				{
					login_result.Close();
					// Field names and values are paired by index, so the two arrays must keep the
					// same order.
					string[] field1={"sender_name","store_name","true_name"};
					string[] data1={TextBox1.Text,DropDownList1.SelectedItem.Text,TextBox3.Text};
					if(db.AddRow(field1,data1,"sender_tab","id"))
						Response.Write("<script language='javascript'> window.alert('添加已完成！');</script>");
				}//*******显示结果
			}
			else
			{
				//*************防止输入相同************
				string sqlreco="select * from sender_tab where sender_name=? and store_name=?";
				OleDbCommand login_command=new OleDbCommand(sqlreco,MyConn);        
				login_command.Parameters.Add(new OleDbParameter("@sender_name",TextBox1.Text));
				login_command.Parameters.Add(new OleDbParameter("@store_name",Request.Cookies["admin_limit"].Value));
				OleDbDataReader login_result=login_command.ExecuteReader();
				if(login_result.Read())
				{
					login_result.Close();
					Response.Write("<script language='javascript'>alert('该用户名“已存在！”，请另选名字');history.go(-1);</script>");
				}
				else
				{
					login_result.Close();
					string[] field1={"sender_name","store_name","true_name"};
					string[] data1={TextBox1.Text,Request.Cookies["admin_limit"].Value,TextBox3.Text};
					if(db.AddRow(field1,data1,"sender_tab","id"))
						Response.Write("<script language='javascript'> window.alert('添加已完成！');</script>");
				}//*******显示结果
			}
			MyConn.Close();
			// Rebinding with sql_strall shows the grid under the current filter after an add.
			bound_data((string)ViewState["sql_strall"]);
		}
	}
}
