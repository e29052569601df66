/*
 * Admin page that lists orders from order_tab in a paged DataGrid and lets staff change an order's
 * sender and state, or delete it. Page_Load first checks the request host and the login cookies.
 * On the first load it builds a where clause and stores it in two cookies: sql_state keeps the
 * starting filter, and sql_strall keeps the filter currently in force. Every later handler
 * (search, store choice, paging, edit, cancel, update, delete) rebuilds the grid through
 * bound_data, either from sql_strall or from a filter rebuilt on top of sql_state. Updates and
 * deletes also adjust the user's balance columns in users_tab before the grid is rebound.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace solneren.admin2006
{
	public class allorders : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DropDownList DropDownList2;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.DropDownList DropDownList5;

		/// <summary>
		/// Base where clause; it is rebuilt on every request because a new page instance handles
		/// each request, so filters that must persist across postbacks live in cookies instead.
		/// </summary>
		private string sql_str=" where ord_state>0 ";
		/// <summary>
		/// Holds the admin_limit cookie value; "总店长" marks the head-store user who may see every
		/// store, and any other value is matched against shop_id.
		/// </summary>
		private String limit_name;//用于存放带分配权限的用户名

		#region 页装载
		/// <summary>
		/// Checks run in order: host, login, function permission, then area permission. Each
		/// failure writes a script and calls Response.End, which stops the request, so later code
		/// can assume the admin_limit cookie exists.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//取得此域名
			string strUrl = System.Web.HttpContext.Current.Request.Url.Host.ToString(); 
			//检查网站域名是否合法
			if (!check_lei.check_web(strUrl)) 
			{
				// If check_lei.check_web rejects the host, the page shows an alert and ends here.
				Response.Write("<script language='javascript'>alert('此域名“"+strUrl+"”不是合法域名！不能使用。请与我们联系QQ：10000001')</script>");
				Response.End();
			}


			#region 判断是否非法登陆
			//判断是否非法登陆
			if(Request.Cookies["admin_user"]==null||Request.Cookies["admin_user"].Value=="no") 
			{
				// Writing "no" resets the cookie for visitors who arrive without logging in
				// through the logout page.
				Response.Cookies["admin_user"].Value="no";//用于清空不从注销页面出来的无权限者
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			
			//判断是否非法登陆
			//页面功能权限
			string pagelimit="no";
			// The function-permission block runs only when pagelimit is set to something other
			// than "no".
			if(pagelimit!="no")
			{
				if(Request.Cookies["admin_manage"]==null || Request.Cookies["admin_manage"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				//功能权限str
				string managestr=Request.Cookies["admin_manage"].Value;
				// The permission is a substring test; for example, pagelimit "b" passes when
				// admin_manage is "a,b".
				if(managestr.IndexOf(pagelimit,0)<0)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");
					Response.End();
				}
			}
			//判断单位权限
			string locationlimit="待分配";
			// Users whose admin_limit equals "待分配" are sent to help.aspx because they have no
			// store to manage.
			if(locationlimit!="no")//此页面有区域权限控制
			{
				if(Request.Cookies["admin_limit"]==null || Request.Cookies["admin_limit"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				//区域操作权限验证
				string localstr=Request.Cookies["admin_limit"].Value;
				if(localstr==locationlimit)
				{ 
					Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
					Response.End();
				}
			}
			#endregion

			limit_name=Request.Cookies["admin_limit"].Value;//登陆用户名
			if(!IsPostBack )
			{
				// Only the head-store user gets Panel1 and the store drop-down, so the store
				// filter is offered only to that user.
				if(Request.Cookies["admin_limit"]!=null && Request.Cookies["admin_limit"].Value=="总店长")//如果为总店长
				{
					Panel1.Visible=true;//显示此列表框dropdownlist2  表示只有最高权限的人才能使用此功能列表
					//下拉分店列表
					OleDbConnection cn=db.CreateConnection();
					cn.Open();
					// The row count is capped by check_lei.store_num, and column index 1 of each
					// store_tab row supplies the listed name.
					string strSql="select top "+check_lei.store_num.ToString()+" * from store_tab ";//可以分配的分店
					OleDbDataAdapter myCmad=new OleDbDataAdapter(strSql,cn);
					DataSet ds=new DataSet();
					myCmad.Fill(ds,"rong");
					DataTable mye=ds.Tables["rong"];		
					System.Collections.ArrayList mye0=new System.Collections.ArrayList();
					// The first entry "所有订单" stands for no store filter;
					// DropDownList2_SelectedIndexChanged checks for this exact text.
					mye0.Add("所有订单");
					for(int i=0;i<mye.Rows.Count;i++)
						mye0.Add(mye.Rows[i].ItemArray[1]);
					DropDownList2.DataSource=mye0;
					DropDownList2.DataBind();
					cn.Close();
				}

				if(Request.Cookies["admin_limit"].Value=="总店长")
					bound_data(sql_str);//调用数据绑定函数
				else
				{
					// Other users see only their own store; for limit_name "A" the filter becomes
					// " where ord_state>0  and shop_id='A' ".
					sql_str=sql_str+" and shop_id='"+limit_name.Replace("'","''")+"' ";//只显示本分店的订单
					bound_data(sql_str);//调用函数填充表			
				}

				// Both cookies start equal; handlers restart from sql_state and save the result in
				// sql_strall, so paging or editing keeps the last search.
				Response.Cookies["sql_strall"].Value=sql_str;//将查询条件表达式存入cookie 
				Response.Cookies["sql_state"].Value=sql_str;//如果cookie("sql_strall")无值则用cookie("sql_state"),
				//这样将保持最初查询条件不会因为跳到别的页再返回本页所变化
				//有cookie("sql_strall")时不存入cookie("sql_state")
			}	
		
		}

		#endregion

		#region 邦定数据库函数
		//调用函数
		//用于绑定返回数据
		private void bound_data(string temp_fun1)//参数：where条件语句
		{

			// Runs the select with the given where clause and binds the rows sorted by id
			// descending through DefaultView. If the query fails, it shows an alert containing the
			// where clause and does not rebind the grid.
			try//可能查询出错，所以用try语句
			{
				OleDbConnection cn=db.CreateConnection();
				cn.Open();
				string strSql="Select  * From order_tab "+temp_fun1;		
				OleDbDataAdapter myCmd=new OleDbDataAdapter(strSql,cn);//与表建立联系适配器
				DataSet ds=new DataSet();
				myCmd.Fill(ds);//将数据填入缓存			

				DataTable dt=ds.Tables[0];
				dt.DefaultView.Sort=" id desc";//按id倒序排
				DataGrid1.DataSource=dt.DefaultView;
				DataGrid1.DataBind();
				cn.Close();
			}
			catch
			{
				Response.Write("<script language='javascript'>alert('222"+temp_fun1+"')</script>");
			}
		}
		#endregion
		/// <summary>
		/// For data and edit rows, the last cell's first control is the delete LinkButton; its
		/// onclick asks for confirmation, and returning false cancels the postback.
		/// </summary>
		protected void DataGrid1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			DropDownList dp=(DropDownList)e.Item.FindControl("DropDownList3");
			DropDownList dp2=(DropDownList)e.Item.FindControl("DropDownList4");
			if (e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem||e.Item.ItemType==ListItemType.SelectedItem||e.Item.ItemType==ListItemType.EditItem)
			{
				TableCell tc = e.Item.Cells[e.Item.Cells.Count - 1];
				LinkButton d1=(LinkButton)tc.Controls[0];
				d1.Attributes.Add("onclick", "return confirm('您真的要删除此行吗？');"); 
				d1.Text="删除";
			}
		}
		//用于得到分店下的配送员
		public ArrayList rong_fun1(string limit_str,string shop_id)
		{
			OleDbConnection cn=db.CreateConnection();
			cn.Open();
			string strSql="Select * From sender_tab where store_name='"+(shop_id==null?null:shop_id.Replace("'","''"))+"'";		
			System.Collections.ArrayList temp_al2=new System.Collections.ArrayList();
			OleDbDataAdapter myCmd=new OleDbDataAdapter(strSql,cn);//与表建立联系适配器
			DataSet ds=new DataSet();
			myCmd.Fill(ds);//将数据填入缓存			
			DataTable dt=ds.Tables[0];
		
			temp_al2.Add(limit_str);
			temp_al2.Add("未分配");

			for(int i=0;i<dt.Rows.Count;i++)
				temp_al2.Add(dt.Rows[i].ItemArray[1]);
			cn.Close();
			return temp_al2;
		}
		/// <summary>
		/// Builds a state drop-down list: the first item is the current state's label, followed by
		/// all four labels. For example, "2" gives 已安排, 排队中, 已安排, 完 成, 取 消. Codes outside 1–4 pass
		/// through unchanged.
		/// </summary>
		public ArrayList rong_fun2(string limit_str)
		{
			switch(limit_str)
			{
				case "1":
					limit_str="排队中";
					break;
				case "2":
					limit_str="已安排";
					break;
				case "3":
					limit_str="完 成";
					break;
				case "4":
					limit_str="取 消";
					break;
			}
			System.Collections.ArrayList temp_al2=new System.Collections.ArrayList();
			temp_al2.Add(limit_str);

			temp_al2.Add("排队中");
			temp_al2.Add("已安排");
			temp_al2.Add("完 成");
			temp_al2.Add("取 消");

			return temp_al2;
		}
		/// <summary>
		/// Rebinding after setting EditItemIndex makes the grid render that row in edit mode, using
		/// the saved filter.
		/// </summary>
		private void DataGrid1_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataGrid1.EditItemIndex=e.Item.ItemIndex;
			bound_data(Request.Cookies["sql_strall"].Value);
		}

		private void DataGrid1_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataGrid1.EditItemIndex=-1;
			bound_data(Request.Cookies["sql_strall"].Value);
		}
		/// <summary>
		/// Inverse of rong_fun4: converts a state label to its code "1"–"4"; any other text is
		/// returned unchanged.
		/// </summary>
		private string rong_fun3(string temp_fun1)
		{
			switch(temp_fun1)
			{
				case "排队中":
					temp_fun1="1";
					break;
				case "已安排":
					temp_fun1="2";
					break;
				case "完 成":
					temp_fun1="3";
					break;
				case "取 消":
					temp_fun1="4";
					break;
			}
			return temp_fun1;
		}
		public string rong_fun4(string limit_str)
		{
			switch(limit_str)
			{
				case "1":
					limit_str="排队中";
					break;
				case "2":
					limit_str="已安排";
					break;
				case "3":
					limit_str="完 成";
					break;
				case "4":
					limit_str="取 消";
					break;
			}
			return limit_str;
		}
		/// <summary>
		/// Reads the order's veg_price, userid and stored state, then compares the stored state
		/// with the newly chosen one. Moving into state 3 adds veg_price to the user's u_cent, and
		/// moving out of 3 subtracts it. For example, stored "2" and chosen "完 成" (code "3") give
		/// u_cent+veg_price. Each branch closes the reader before another command runs on the same
		/// connection.
		/// </summary>
		private void DataGrid1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string add0="";
			string all0="";
			OleDbConnection cn=db.CreateConnection();
			cn.Open();

			//修改余额
			string strSql="select veg_price,userid,ord_state from order_tab where id="+DataGrid1.DataKeys[e.Item.ItemIndex].ToString();
			OleDbCommand sqlUpdateCommand = new OleDbCommand(strSql, cn);
			OleDbDataReader objReader = sqlUpdateCommand.ExecuteReader();
			if(objReader.Read())
			{
				//原状态或现状态为完成时，要修改用户余额
				//得到现有状态
				string temp_001_z=((DropDownList)(e.Item.Cells[7].FindControl("DropDownList3"))).SelectedItem.Value;

				//将现有状态数字转换为字符串，与原现状态判别
				string temp_001=rong_fun3(temp_001_z);

				//原现状态
				string temp_002=objReader.GetValue(2).ToString();

				if(temp_002=="3" && temp_001=="3")
				{
					objReader.Close();
				}
				if(temp_002=="3" && temp_001!="3" )
				{
					all0="update users_tab set u_cent=(u_cent-"+
						objReader.GetValue(0)+")"+"  where username='"+objReader.GetValue(1).ToString().Replace("'","''")+"'";		
					objReader.Close();
					OleDbCommand myupdata_cent = new OleDbCommand(all0, cn);			
					myupdata_cent.ExecuteNonQuery();					
				}
				if(temp_002!="3" && temp_001!="3" )
				{
					objReader.Close();
				}
				if(temp_002!="3" && temp_001=="3" )//原来不是完成状态,现在状态为完成态，则要加余额
				{
					all0="update users_tab set u_cent=(u_cent+"+
						objReader.GetValue(0)+")"+"  where username='"+objReader.GetValue(1).ToString().Replace("'","''")+"'";		
					objReader.Close();
					OleDbCommand myupdata_cent = new OleDbCommand(all0, cn);		
					myupdata_cent.ExecuteNonQuery();					
				}
			}
			else
				objReader.Close();



			//当选中值不为空时才执行下面的条件
			if(((DropDownList)(e.Item.Cells[6].FindControl("DropDownList4"))).SelectedItem.Value!="")
			{
				add0=add0+"sender_name='"+((DropDownList)(e.Item.Cells[6].FindControl("DropDownList4"))).SelectedItem.Value.Replace("'","''")+"'";
				add0=add0+",ord_state="+rong_fun3(((DropDownList)(e.Item.Cells[7].FindControl("DropDownList3"))).SelectedItem.Value).Replace("'","''");
				all0="update order_tab set "+add0+
					" where id="+DataGrid1.DataKeys[e.Item.ItemIndex].ToString();//配送员、状态写入数据库	
				//执行这个sql语句
				OleDbCommand myupdata = new OleDbCommand(all0, cn);
				try
				{
					myupdata.ExecuteNonQuery();				
					// The row leaves edit mode only when the update succeeds; on failure it stays
					// in edit mode after the rebind.
					DataGrid1.EditItemIndex=-1;		
				}
				catch
				{
					Response.Write("<script language='javascript'>alert('出现异常，请与技术员联系！')</script>");
				}
			}

				cn.Close();
			bound_data(Request.Cookies["sql_strall"].Value);
		}

		/// <summary>
		/// The order number is taken from HyperLink1's text in the first cell. The alert is written
		/// before any database work. Only orders with state above 0 but not 3, paid with "餐币收费",
		/// refund cb_pay to the user's u_money. The order is then deleted by ord_num.
		/// </summary>
		private void DataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Response.Write("<script language='javascript'>alert('订单号为“"+
				((HyperLink)(e.Item.Cells[0].FindControl("HyperLink1"))).Text+				
				"”已被删除！')</script>");


			string strSql="";
			OleDbConnection cn=db.CreateConnection();
			cn.Open();

			//修改用户余额
			strSql="select cb_pay,userid from order_tab where ord_num='"+
				((HyperLink)(e.Item.Cells[0].FindControl("HyperLink1"))).Text.Replace("'","''")+
				"' and ord_state<>3 and ord_state>0 and pay_lei='餐币收费'";										

			OleDbCommand sqlUpdateCommand = new OleDbCommand(strSql, cn);
			OleDbDataReader objReader = sqlUpdateCommand.ExecuteReader();
			if(objReader.Read())
			{
				//修改用户余额语句
				strSql="update users_tab set u_money=(u_money+"+objReader.GetValue(0)+")"+
					"  where username='"+objReader.GetValue(1).ToString().Replace("'","''")+"'";	

				objReader.Close();
				OleDbCommand myupdata_s = new OleDbCommand(strSql, cn);			
				myupdata_s.ExecuteNonQuery();	
			}
			else
				objReader.Close();


			//删除当前记录
			strSql="delete from order_tab "+
				" where ord_num='"+
				((HyperLink)(e.Item.Cells[0].FindControl("HyperLink1"))).Text.Replace("'","''")+"'";

			OleDbCommand mydel = new OleDbCommand(strSql, cn);
			try
			{
				mydel.ExecuteNonQuery();	
				DataGrid1.EditItemIndex=-1;		
			}
			catch
			{
				// On a failed delete, the SQL text is written to the response instead of an alert.
				Response.Write(strSql);
			}
			cn.Close();

			bound_data(Request.Cookies["sql_strall"].Value);

		}

		/// <summary>
		/// Rebuilds the filter from sql_state and returns to page 0. For the head-store user it
		/// adds the chosen store, unless 所有订单 is selected. It then adds the text-search clause from
		/// rong_fun5 and, unless DropDownList5 is "0", a state clause. The result is saved to
		/// sql_strall for paging and editing.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			sql_str=Request.Cookies["sql_state"].Value;

			DataGrid1.CurrentPageIndex=0;

			// rong_fun3 leaves the store name unchanged unless it equals one of the four state
			// labels.
			if(limit_name=="总店长" && DropDownList2.SelectedItem.Text!="所有订单" )
				sql_str=sql_str+" and shop_id='"+rong_fun3(DropDownList2.SelectedItem.Text).Replace("'","''")+"' ";			


			string strtemp2=rong_fun5(DropDownList1.SelectedItem.Text);
			sql_str=sql_str+strtemp2;

			string tempstr2=DropDownList5.SelectedItem.Value;
			if(tempstr2!="0")
				sql_str=sql_str+" and ord_state="+tempstr2.Replace("'","''")+" ";
			Response.Cookies["sql_strall"].Value=sql_str;
			bound_data(sql_str);
		}
		/// <summary>
		/// Turns the chosen search field into a LIKE clause on TextBox1's text; for example, "订单号"
		/// with "12" gives " and ord_num like '%12%' ". Any other label is returned as is and
		/// appended to the filter.
		/// </summary>
		public string rong_fun5(string temp_str1)
		{
			switch(temp_str1)
			{
				case "用户名":
					temp_str1=" and userid like '%"+TextBox1.Text.Replace("'","''")+"%' ";
					break;
				case "订单号":
					temp_str1=" and ord_num like '%"+TextBox1.Text.Replace("'","''")+"%' ";
					break;
				case "配送员":
					temp_str1=" and sender_name like '%"+TextBox1.Text.Replace("'","''")+"%' ";
					break;
				case "街道":
					temp_str1=" and user_add like '%"+TextBox1.Text.Replace("'","''")+"%' ";
					break;

			}
			return temp_str1;
		}

		#region web 窗口初始化函数
		/// <summary>
		/// Handlers are wired before base.OnInit so they are attached before the page raises its
		/// later events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.DropDownList2.SelectedIndexChanged += new System.EventHandler(this.DropDownList2_SelectedIndexChanged);
			this.DataGrid1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemCreated);
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.DataGrid1.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_CancelCommand);
			this.DataGrid1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_EditCommand);
			this.DataGrid1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_UpdateCommand);
			this.DataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
			this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
			this.DataGrid1.SelectedIndexChanged += new System.EventHandler(this.DataGrid1_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion
	
		/// <summary>
		/// Starts again from sql_state, so choosing a store replaces any earlier search rather than
		/// adding to it.
		/// </summary>
		private void DropDownList2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataGrid1.CurrentPageIndex=0;
			sql_str=Request.Cookies["sql_state"].Value;//state 可以看做该查询语句前面不变部分 后面上变化部分就是where 条件 
			string temp_001=DropDownList2.SelectedItem.Text;

			if(temp_001=="所有订单")//此temp_001为跳到此页前选择的分店
			{		
				Response.Cookies["sql_strall"].Value=sql_str;//将查询条件表达式存入cookie 
				bound_data(sql_str);
				return;
			}

			sql_str=sql_str+" and shop_id='"+temp_001.Replace("'","''")+"' ";
			//将查询字符串存入cookie中为的是翻页时还保持sql表达式

			Response.Cookies["sql_strall"].Value=sql_str;//将查询条件表达式存入cookie 
			bound_data(sql_str);//调用函数填充表

		}

		/// <summary>
		/// The saved filter is reapplied so the new page shows the same result set.
		/// </summary>
		private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGrid1.CurrentPageIndex=e.NewPageIndex;

			bound_data(Request.Cookies["sql_strall"].Value);//还原查询条件
		}

		private void TextBox2_TextChanged(object sender, System.EventArgs e)
		{
	
		}

		private void DataGrid1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
	
		}

		private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{


		}

		public allorders()
		{
		}

	}
}
