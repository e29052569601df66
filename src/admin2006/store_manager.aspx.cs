/*
 * Lists, searches, edits, deletes and adds rows of admin_tab whose admin_lei is 1, and only users
 * whose admin_lei cookie is "0" get past the checks in Page_Load. On first load Page_Load builds a
 * WHERE clause, limited to the caller's admin_limit unless that value is "总店长" (who also gets a
 * store picker filled from store_tab), binds the grid and saves the clause in two cookies. The
 * sql_state cookie keeps the base clause and sql_strall the current filter. Each grid command,
 * page change and add rebinds from sql_strall, so a search survives paging and editing, while
 * search and store changes rebuild from sql_state and overwrite sql_strall.
 */
namespace solneren.admin2006
{
	using System;
	using System.Web.UI.WebControls;
	using System.Collections;
	using System.Data.OleDb;
    using System.Drawing.Printing;
	using System.Data;
	using System.Web.Security;


	public class store_manager : System.Web.UI.Page
	{
		 /// <summary>
		 /// Base filter that every query starts from; it holds its initial value only until a
		 /// handler reloads it from the sql_state cookie, because a new page instance is created
		 /// for each request.
		 /// </summary>
		 string sql_str=" where admin_lei=1 ";
		 /// <summary>
		 /// Filled from the admin_limit cookie in Page_Load on every request, postbacks included,
		 /// so Button2_Click can test for "总店长" without reading the cookie again.
		 /// </summary>
		 string limit_name="";
		 
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.Button Button1;
		
		

		private void Page_Load(object sender, System.EventArgs e)
		{
            // 域名校验
            string temp_fun_url = System.Web.HttpContext.Current.Request.Url.Host.ToString();
            // Each failed check below writes an alert script and calls Response.End, which stops
            // the request, so later checks and the binding code never run for that request.
            if (!check_lei.check_web(temp_fun_url))
            {
                Response.Write("<script language='javascript'>alert('此域名“" + temp_fun_url + "”不是合法域名！不能使用。请与我们联系QQ：10000')</script>");
                Response.End();
            }

			//验证权限
			if(Request.Cookies["admin_user"]==null||Request.Cookies["admin_user"].Value=="no")
			{
				// Setting the cookie to "no" makes later requests fail this same test until a new
				// login replaces it.
				Response.Cookies["admin_user"].Value="no";
				Response.Write ("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			if(Request.Cookies["admin_lei"]==null || Request.Cookies["admin_lei"].Value=="no")
			{
				Response.Write ("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
		
			string temp_lei=Request.Cookies["admin_lei"].Value;
			// Only admin_lei "0" may manage store staff; any other value is sent back to the
			// previous page.
			if(temp_lei!="0")
			{  
				Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，只能管理订单！');history.back();</script>");
				Response.End();   
			}
      
			string temp_fun="no";
			if(temp_fun!="no")
			{
				if(Request.Cookies["admin_manage"]==null || Request.Cookies["admin_manage"].Value=="no")
				{
					Response.Write ("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
		  
				string temp_read=Request.Cookies["admin_manage"].Value;
				if(temp_read.IndexOf(temp_fun,0)<0)
				{  
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");
					Response.End();   
				}
			}

			string temp_limit="待分配";
			// temp_limit is a fixed non-"no" value, so this block always runs: admin_limit must
			// exist and not be "no", and a value equal to "待分配" sends the user to help.aspx.
			if(temp_limit!="no")
			{
				if(Request.Cookies["admin_limit"]==null || Request.Cookies["admin_limit"].Value=="no")
				{
					Response.Write ("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
		  
				string temp_read=Request.Cookies["admin_limit"].Value;
				if(temp_read==temp_limit)
				{  
					Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
					Response.End();   
				}
			}
	
            // 判断是不是测试版
            if (!check_lei.v_test())
            {
                Response.Write("<script language='javascript'>alert('您现在使用的是测试版，用户或是订单数量超过10，请删除部分用户或订单后再测试功能');location.href='./allorders.aspx';</script>");
                Response.End();
            }

			// By this point the check above has guaranteed the admin_limit cookie exists.
			limit_name=Request.Cookies["admin_limit"].Value;

			if(!IsPostBack)
			{
              
				// The store picker panel is shown only to "总店长"; its list starts with "所有用户" and
				// then takes column 1 of up to check_lei.store_num store_tab rows, e.g. stores A
				// and B give "所有用户", A, B.
				if(Request.Cookies["admin_limit"]!=null  && Request.Cookies["admin_limit"].Value=="总店长")
				{       
					Panel1.Visible=true;
					OleDbConnection temp_my_connection=db.CreateConnection();
					temp_my_connection.Open();
					string temp_string="select top "+check_lei.store_num.ToString()+" * from store_tab ";
	                    
					OleDbDataAdapter temp_my_command=new OleDbDataAdapter(temp_string,temp_my_connection);
					DataSet temp_data=new DataSet(); 
					temp_my_command.Fill(temp_data,"rong");
					DataTable temp_my_table=temp_data.Tables["rong"];
                    
					ArrayList temp_arraylist=new ArrayList();//创建一个数组列表对象	 
					temp_arraylist.Add("所有用户");
					for(int i=0;i<temp_my_table.Rows.Count;i++)
						temp_arraylist.Add(temp_my_table.Rows[i].ItemArray[1]);//为数组列表添加新的元素	
					DropDownList1.DataSource = temp_arraylist;//绑定数组列表数据源   
					DropDownList1.DataBind();//绑定数据
					temp_my_connection.Close();
				}
				
				// "总店长" sees every admin_lei=1 row; anyone else gets admin_limit appended with
				// single quotes doubled, so a value O'K becomes 'O''K' inside the SQL literal.
				if(Request.Cookies["admin_limit"].Value=="总店长")//若为总店长，则可管理所有分店的订单
					bound_data(sql_str);
			
				else
				{
					sql_str=sql_str+" and admin_limit='"+Request.Cookies["admin_limit"].Value.Replace("'","''")+"' ";
					bound_data(sql_str);//店铺管理员，取得自已辖下分店的数据

				}
				// Both cookies start equal; sql_state is never changed by the handlers, so it
				// stays the base that search and store filters rebuild from.
				Response.Cookies["sql_strall"].Value=sql_str;
                Response.Cookies["sql_state"].Value = sql_str;
			}   
		}


		/// <summary>
		/// Appends the given clause to "Select * From admin_tab", so the clause must be empty or
		/// start with a where; the rows are sorted by id descending in the view, not in SQL, before
		/// binding.
		/// </summary>
		private void bound_data(string temp_fun1)
		{
			OleDbConnection myConnection=db.CreateConnection();
			myConnection.Open();
        
			string temp_str="Select * From admin_tab "+temp_fun1;
			OleDbDataAdapter myCommand=new OleDbDataAdapter(temp_str,myConnection);
			DataSet temp_data=new DataSet();   //temp_data对象包含表由Fill方法返回
			myCommand.Fill(temp_data); 
			DataTable temp_my_table=temp_data.Tables[0];//取得temp_data对象的第一个表
			temp_my_table.DefaultView.Sort=  " id desc";
			DataGrid1.DataSource=temp_my_table.DefaultView;//创建表备份视图实例,以进行数据绑定,
			DataGrid1.DataBind();//绑定数据
			myConnection.Close();
		}
        
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the handlers, Page_Load included, are
			// attached before the Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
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

		private void DataGrid1_EditCommand(Object sender,System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{	
			// The grid does not keep its data across postbacks, so each edit-state change is
			// followed by a rebind with the current filter for the new state to render.
			DataGrid1.EditItemIndex=e.Item.ItemIndex;
			bound_data(Request.Cookies["sql_strall"].Value);
		}

		private void DataGrid1_CancelCommand(Object sender,System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{	
			DataGrid1.EditItemIndex=-1;
			bound_data(Request.Cookies["sql_strall"].Value);
		}
		
		private void DataGrid1_UpdateCommand(Object sender,System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{	
		
			string str_para="";			
			string str_where="";
			// Only the password can be changed here; an empty TextBox1 in cell 2 skips the
			// database update and just leaves edit mode.
			if(((TextBox)e.Item.Cells[2].FindControl("TextBox1")).Text!="")
			{
				OleDbConnection myConnection=db.CreateConnection();
				myConnection.Open();
				// The new password is stored as FormsAuthentication's MD5 hex hash, the same form
				// Button1_Click uses when it adds a user.
				str_para=str_para+"admin_pwd='"+ FormsAuthentication.HashPasswordForStoringInConfigFile(((TextBox)e.Item.Cells[2].FindControl("TextBox1")).Text,"md5") +"'" ;	
				// The row id comes from the grid's DataKeys entry for the edited item, not from
				// any visible cell.
				str_where="update admin_tab set "+str_para+" where id="+DataGrid1.DataKeys[e.Item.ItemIndex].ToString();
				OleDbCommand command=new OleDbCommand(str_where,myConnection);
				command.ExecuteNonQuery();
				myConnection.Close();
			}
			DataGrid1.EditItemIndex=-1;
			bound_data(Request.Cookies["sql_strall"].Value);
		}	
		
		
		private void DataGrid1_DeleteCommand(Object sender,System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{	
			// Deletes by the row's DataKeys id; the rebind afterwards uses sql_strall so the
			// current search stays applied.
			string str_fun="delete from admin_tab  where id="+DataGrid1.DataKeys[e.Item.ItemIndex].ToString();
			OleDbConnection myConnection=db.CreateConnection();
			myConnection.Open();
			OleDbCommand command=new OleDbCommand(str_fun,myConnection);
			command.ExecuteNonQuery();
			DataGrid1.EditItemIndex=-1;
			myConnection.Close();
			bound_data(Request.Cookies["sql_strall"].Value);
		}	

	
		private void DataGrid1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items are skipped because only data rows carry the delete
			// button in their last cell.
			if (e.Item.ItemType== ListItemType.Item || e.Item.ItemType== ListItemType.EditItem || e.Item.ItemType== ListItemType.AlternatingItem || e.Item.ItemType== ListItemType.SelectedItem)
			{ 
				TableCell tc=e.Item.Cells[e.Item.Cells.Count-1];
				// Assumes the first control in the last cell is the delete LinkButton; the confirm
				// returning false cancels the postback, so DeleteCommand never fires.
				LinkButton lb=(LinkButton)tc.Controls[0]; 
				lb.Attributes.Add("onclick","return confirm('您确定要删除这位送餐者吗？');");
                lb.Text = "删除"; 
			}
		}

 
		private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{			
			// Setting the page index alone shows nothing new; the rebind must follow, using
			// sql_strall so the active search is paged.
			DataGrid1.CurrentPageIndex = e.NewPageIndex;
			bound_data(Request.Cookies["sql_strall"].Value);
		}
	
		private void Button2_Click(object sender, System.EventArgs e)
		{
			// An empty search box only shows an alert and leaves the grid as it is.
			if(TextBox2.Text=="")
				Response.Write("<script language='javascript'>alert('查找内容不能为空！')</script>");
			else
			{
				// Reset to the first page so a shorter result cannot leave CurrentPageIndex past
				// the last page.
				DataGrid1.CurrentPageIndex=0;
                // Rebuilding from sql_state keeps repeated searches from stacking conditions, e.g.
                // base " where admin_lei=1 ", store A and text li give " where admin_lei=1   and
                // admin_limit='A'  and admin_name like '%li%'".
                sql_str = Request.Cookies["sql_state"].Value;

                if (limit_name == "总店长")
                {
                    if (DropDownList1.SelectedItem.Text != "所有用户")
                    {
                        sql_str = sql_str + "  and admin_limit='" + DropDownList1.SelectedItem.Text.Replace("'", "''")+"' ";
                        sql_str = sql_str + " and admin_name like '%" + TextBox2.Text.Replace("'", "''") + "%'";

                      
                    }
                    else
                    {
                        sql_str = sql_str + "  and admin_name  like '%" + TextBox2.Text.Replace("'", "''") + "%'";
                    }
                }
                else
                {
                    sql_str = sql_str + "  and admin_name like '%" + TextBox2.Text.Replace("'", "''") + "%'";
                }
                // Saving the built clause in sql_strall lets later paging, editing and deleting
                // keep this search.
                Response.Cookies["sql_strall"].Value = sql_str;
				bound_data(sql_str);
			}
		}

		private void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Starts from the base clause, so choosing a store drops any name search made earlier.
            sql_str = Request.Cookies["sql_state"].Value;
            DataGrid1.CurrentPageIndex = 0;
			string str_fun=DropDownList1.SelectedItem.Text;
			if(str_fun =="所有用户")
			{
                Response.Cookies["sql_strall"].Value = sql_str;
				bound_data(sql_str);
			}
			else
			{
				sql_str=sql_str+" and admin_limit='"+ str_fun.Replace("'","''") +"' ";
                Response.Cookies["sql_strall"].Value = sql_str;
				bound_data(sql_str);
			}
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
		
			// Both the name and password fields are required; Response.End stops the request
			// before any database work.
			if(TextBox3.Text==""||TextBox4.Text=="")
			{
				Response.Write("<script language='javascript'>alert('必需填写内容，“不能为空”!');history.back();</script>");
				Response.End();
			}
			OleDbConnection myConnection=db.CreateConnection();
			myConnection.Open();
			if(Request.Cookies["admin_limit"].Value=="总店长")
			{
				// "所有用户" is a filter choice, not a store, so it cannot be the new user's
				// admin_limit.
				if (DropDownList1.SelectedItem.Text =="所有用户")
				{
					Response.Write("<script language='javascript'>alert('请选择要添加订单管理员的分店,不能选择“所有用户”!');history.back();</script>");
					myConnection.Close();
					Response.End();
				}
				else
				{
					// The name is checked against all of admin_tab, not just the chosen store, so
					// admin names stay unique across the table.
					string  str_fun="select * from admin_tab where admin_name=?";
					OleDbCommand command=new OleDbCommand(str_fun,myConnection);
					command.Parameters.Add(new OleDbParameter("@admin_name",TextBox3.Text));
					OleDbDataReader myreader=command.ExecuteReader();
					if ( myreader.Read() )          
					{
						myreader.Close();
						Response.Write("<script language='javascript'>alert('该用户名可能与别的分店或管理员名字相同“已存在！”，请另选名字');history.go(-1);</script>");
                
					}
					else
					{			
						myreader.Close();
            

						// admin_lei "1" puts the new row in this page's list; admin_limit is the
						// chosen store here and the caller's own admin_limit in the branch below.
						string[] fie1={"admin_name","admin_pwd","admin_limit","admin_lei"};
						string[] fie_value1={TextBox3.Text,FormsAuthentication.HashPasswordForStoringInConfigFile(TextBox4.Text,"md5"),DropDownList1.SelectedItem.Text,"1"};

						if (db.AddRow(fie1,fie_value1,"admin_tab","id"))
							Response.Write("<script language='javascript'> window.alert('添加已完成！');</script>");

					}   
				}
			}
			else
			{
				string  str_fun="select * from admin_tab where admin_name=?";
				OleDbCommand command=new OleDbCommand(str_fun,myConnection);
				command.Parameters.Add(new OleDbParameter("@admin_name",TextBox3.Text));
				OleDbDataReader myreader=command.ExecuteReader();
				if ( myreader.Read() )          
				{
					myreader.Close();
					Response.Write("<script language='javascript'>alert('该用户名可能与别的分店或管理员名字相同“已存在！”，请另选名字');history.go(-1);</script>");
                
				}
				else
				{			
					myreader.Close();
                

					string[] fie1={"admin_name","admin_pwd","admin_limit","admin_lei"};
					string[] fie_value1={TextBox3.Text,FormsAuthentication.HashPasswordForStoringInConfigFile(TextBox4.Text,"md5"),Request.Cookies["admin_limit"].Value,"1"};
				
					if (db.AddRow(fie1,fie_value1,"admin_tab","id"))
						Response.Write("<script language='javascript'> window.alert('添加已完成！');</script>");
				}   
			}

			myConnection.Close();
			// Rebinding with sql_strall shows the new row only if it matches the filter currently
			// in effect.
			bound_data(Request.Cookies["sql_strall"].Value);
		}
	}
}
