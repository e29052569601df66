/*
 * Shows a shop administrator the orders placed on the current day of the month, and handles order
 * actions passed in the query string before the list is drawn. Page_Load checks the host name and
 * the admin cookies, then may delete an order with a refund, change an order's state with a points
 * adjustment, or assign a sender. It then sets the shared filter fields and pages the list into
 * Repeater1 through Bind_rptList. The repeater template then calls the public helpers, which read
 * the shop_id and topages fields that Page_Load filled in, to build each row's links.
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
	/// order 的摘要说明。
	/// </summary>
	public class order : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		/// <summary>
		/// Requested page number, set near the end of Page_Load so that orderState, del_fun and
		/// sender_fun keep the current page in the links they build. Bind_rptList may show a lower
		/// page than this when the request is past the last page.
		/// </summary>
		public int topages;
		//供所有函数使用
		string shop_sql_str="";
		/// <summary>
		/// Shop value used only inside links: either the literal 所有订单 or the URL-encoded shop_id
		/// from the query string.
		/// </summary>
		string shop_id="";
		/// <summary>
		/// Raw shop_id bound to the ? in shop_sql_str; it stays null when every shop is listed, and
		/// then no parameter is added.
		/// </summary>
		string shop_param=null;
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			string host=HttpContext.Current.Request.Url.Host.ToString();
			// Domain check; any host that check_lei.check_web rejects gets an alert and the
			// response ends before any cookie is read.
			if(check_lei.check_web(host)==false)
			{
				Response.Write("<script language='javascript'>alert('此域名“"+host+"”不是合法域名！不能使用。请与我们联系QQ：100000')</script>");
				Response.End();
			}

			//判断是否是管理员
			if(Request.Cookies["admin_user"]==null||Request.Cookies["admin_user"].Value=="no")
			{
				// An absent or "no" admin_user cookie is set to "no" and the browser is sent to
				// login.aspx.
				Response.Cookies["admin_user"].Value="no";
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				//判断管理员是否设置了登陆
				Response.End();
			}	
			//是否有权限执行此项操作
			string admin_manage_str="no";//参数
			if(admin_manage_str!="no")
			{
				if(Request.Cookies["admin_manage"]==null||Request.Cookies["admin_manage"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					//判断管理员是否设置了登陆
					Response.End();
				}
				string admin_manage_str1=Request.Cookies["admin_manage"].Value;
				if(admin_manage_str1.IndexOf(admin_manage_str,0)<0)//查找参数是否是cookie的子串
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");
					//判断管理员是否设置了登陆
					Response.End();

				}
			}
			//是否是总店长
			string is_Admin_str="待分配";
			// is_Admin_str is never "no", so this block always runs: the admin_limit cookie must
			// exist, and a cookie equal to 待分配 is sent to help.aspx.
			if(is_Admin_str!="no")
			{
				if(Request.Cookies["admin_limit"]==null||Request.Cookies["admin_limit"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					//判断管理员是否设置了登陆
					Response.End();
				}
				string admin_base_str1=Request.Cookies["admin_limit"].Value;
				if(admin_base_str1==is_Admin_str)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
					//判断管理员是否设置了登陆
					Response.End();
				}
			}


			if(Request.Cookies["admin_limit"]==null)
			{
				Response.Write("<script language='javascript'>alert('已过期，请重新登陆！')</script>");
				Response.End();
			}
			else
			{
				// Any admin_limit value other than 总店长 may only view the shop whose shop_id equals
				// that cookie value. This line reads shop_id from the query string, so the request
				// has to carry it.
				if((Request.Cookies["admin_limit"].Value!="总店长")&&(Request.QueryString["shop_id"].ToString()!=Request.Cookies["admin_limit"].Value))
				{
					Response.Write("<script language='javascript'>alert('对不起！您越权了。')</script>");
					Response.Write("<script language='javascript'>history.back();</script>");
					Response.End();
				}
			}

			
			// Deletion requires action=del, an ord_num, and own_order confirming that the order
			// belongs to the caller's shop.
			if(Request.QueryString["action"]=="del"&&Request.QueryString["ord_num"]!=null&&own_order("ord_num",Request.QueryString["ord_num"]))
			{
				//取消订单及订单号等于采集值才能取消订单，和退还顾客积分
				string Temp="";
				OleDbConnection myconn=db.CreateConnection();
				myconn.Open();
				String cb_str;
				// A row is found only for an order paid with the literal pay_lei value 餐币收费, with
				// ord_state above 0 and not 3. Only such an order refunds cb_pay to that user's
				// u_money.
				cb_str="select cb_pay,userid from order_tab where ord_num=? and ord_state<>3 and ord_state>0 and pay_lei='餐币收费'";
				OleDbCommand myconncb=new OleDbCommand(cb_str,myconn);
				myconncb.Parameters.AddWithValue("?",Request.QueryString["ord_num"].ToString());
				OleDbDataReader myconndibiao_1;
				myconndibiao_1=myconncb.ExecuteReader();
				if(myconndibiao_1.Read())
				{
				 object cb_pay=myconndibiao_1.GetValue(0);
				 object cb_user=myconndibiao_1.GetValue(1);
				 Temp="update users_tab set u_money=(u_money+?)  where username=?";
				 // The reader is closed before the UPDATE runs on the same connection.
				 myconndibiao_1.Close();
				 OleDbCommand update_product= new OleDbCommand (Temp,myconn);
				 update_product.Parameters.AddWithValue("?",cb_pay);
				 update_product.Parameters.AddWithValue("?",cb_user);
				 update_product.ExecuteNonQuery();
				}
				else
					myconndibiao_1.Close();

				// Every row with this ord_num is deleted, whether or not the refund branch ran.
				Temp="delete from order_tab  where ord_num=?";
				OleDbCommand update_product1= new OleDbCommand (Temp,myconn);
				update_product1.Parameters.AddWithValue("?",Request.QueryString["ord_num"].ToString());
				update_product1.ExecuteNonQuery();
				myconn.Close();
				// Redirects back to the list with the same shop and page, so a reload does not
				// repeat the delete.
				Response.Redirect("./order.aspx?shop_id="+HttpUtility.UrlEncode(Request.QueryString["shop_id"].ToString())+"&topage="+Request.QueryString["toPage"]);
			}
		
			

			//更换店铺
			shop_sql_str=" where   day(ord_time)=day(now()) and  ord_state>0 ";//0未确认,1正在配菜,2正在配送,3已完成,4未完成
			shop_id="所有订单";
			if(Request.QueryString["shop_id"]!=null)
				if(Request.QueryString["shop_id"].ToString()=="所有订单")
				{
					shop_sql_str=" where  day(ord_time)=day(now()) and  ord_state>0 ";
					shop_id="所有订单";
				}
				else
				{
					// The ? is filled from shop_param. When this WHERE text appears twice in the
					// paged query, Bind_rptList binds the value twice.
					shop_sql_str=" where  day(ord_time)=day(now()) and  ord_state>0 and shop_id=? ";
					shop_param=Request.QueryString["shop_id"].ToString();
					shop_id=HttpUtility.UrlEncode(Request.QueryString["shop_id"].ToString());//只用于链接
				}
			string tp_o=Request["orderState"];
			string tp_id=Request["id"];
			// State change. It runs only when orderState and id are both present and own_order
			// accepts the id.
			if(tp_o!=null&&tp_id!=null&&own_order("id",tp_id))
			{
				//为了求的cpu的提高继续在取一次值，经常会有两次采集一样的值，但是状态不同
				string Temp="";
				string stale="";
				OleDbConnection myconn=db.CreateConnection();
				myconn.Open();
				String str;
				str="select veg_price,userid,ord_state from order_tab where id=?";
				OleDbCommand mycomm=new OleDbCommand(str,myconn);
				mycomm.Parameters.AddWithValue("?",tp_id);
				OleDbDataReader myreader;
				myreader=mycomm.ExecuteReader();
				if(myreader.Read())
				{
					object veg_price=myreader.GetValue(0);
					object cent_user=myreader.GetValue(1);
					stale=myreader.GetValue(2).ToString();
					// State 3 earns points. Leaving 3 subtracts veg_price from the user's u_cent,
					// and entering 3 adds it. For example, stored 2 and requested 3 with veg_price
					// 20 adds 20; stored 3 and requested 3 changes nothing.
					if(stale=="3"&&tp_o=="3")
						myreader.Close();
					if(stale=="3"&&tp_o!="3")
					{
						Temp="update users_tab set u_cent=(u_cent-?)  where username=?";
						myreader.Close();
						OleDbCommand update_product= new OleDbCommand (Temp,myconn);
						update_product.Parameters.AddWithValue("?",veg_price);
						update_product.Parameters.AddWithValue("?",cent_user);
						update_product.ExecuteNonQuery();
					}
					if(stale!="3"&&tp_o!="3")
					{
						myreader.Close();
					}
					if(stale!="3"&&tp_o=="3")
					{
						Temp="update users_tab set u_cent=(u_cent+?)  where username=?";
						myreader.Close();
						OleDbCommand update_product= new OleDbCommand (Temp,myconn);
						update_product.Parameters.AddWithValue("?",veg_price);
						update_product.Parameters.AddWithValue("?",cent_user);
						update_product.ExecuteNonQuery();
					}
				}
				else
					myreader.Close();
				myconn.Close();
				// The new ord_state is written only after the connection is closed, because the
				// transition above compares against the old stored value.
				db.UpdateColum("ord_state",tp_o,"order_tab","id",tp_id);
			}

			string sender_name_tp=Request["sender_name"];
			string id_tp=Request["id"];
			// Sender assignment. It reads the same id parameter, so a request carrying both
			// sender_name and orderState performs both updates.
			if(sender_name_tp!=null&&id_tp!=null&&own_order("id",id_tp))
				db.UpdateColum("sender_name",sender_name_tp,"order_tab","id",id_tp);


			string order_time=Request["order_time"];
			if(order_time==null)
				order_time="30";
			else
				order_time=order_time.ToString();
			// Sets the HTTP refresh header so the browser reloads the list. The default is 30
			// seconds; an order_time request value replaces it.
			Response.AddHeader("refresh",order_time.ToString());//时间自动刷新
			//分页设置
			string strPage=Request.QueryString["toPage"];
			if(strPage==null)
				strPage="1";
			// A toPage value that isIdNum.IsID rejects falls back to page 1.
			if(!isIdNum.IsID(strPage))
				strPage="1";
			topages=Convert.ToInt32(strPage);
			Bind_rptList(Convert.ToInt32(strPage));
		}

				#region 数据库打开
				//指定Repeater绑定的数据源
				//这里的分页是以记录为单位

				private void Bind_rptList(int ToPage)
				{
					// Pages that start past the last page are clamped. With 0 matching rows
					// TotalPages is 0, toPage becomes 0, and the first-page query runs.
					int toPage=ToPage;
					int Pagesize=30;//每页显示30条记录
					//用于显示页的数据集。
					int TotalPages;//总页数
					int TotalRows;//总记录数
					string returnValue ;
					string tableName="order_tab";
					string findField="ID";
					string strGetFields = "*";
					string sortField="ord_state asc,ID Desc";
					//建立到数据的连接
					OleDbConnection conn;
					conn=db.CreateConnection();
					conn.Open();
					//先将满足strWhere条件的记录总数求出来。
					OleDbCommand sqlCommandstr1 = new OleDbCommand("Select Count("+findField+") From "+tableName+" "+shop_sql_str, conn);
					if(shop_param!=null)
						sqlCommandstr1.Parameters.AddWithValue("?",shop_param);
					// TotalRows is counted with the same filter. For example, 65 rows give 65/30+1
					// = 3 pages, so a request for page 5 shows page 3.
					TotalRows = Convert.ToInt32(sqlCommandstr1.ExecuteScalar());
					//根据总记录数和每页显示的记录数求总页数
					if(TotalRows%Pagesize!= 0)
						TotalPages= TotalRows/Pagesize+ 1;
					else
			
						TotalPages = TotalRows/Pagesize;
					//如果用户请求的页大于总页数，则将toPage设为最后一页
					if(ToPage> TotalPages)
						toPage= TotalPages;
					//分页算法为：
					/*第一页：select top 每页显示数量 strGetFields from tableName where strWhere order by sortField desc
					其它页：select top 每页显示数量 strGetFields from tableName where findField not in(select top (toPage-1)*每页显示数量 findField from tableName where strWhere order by sortField) and strWhere order by sortFieldDesc*/
					if(toPage<= 1)
						returnValue = " Select Top " + Pagesize + " " + strGetFields + " From " + tableName + " "+shop_sql_str+" Order By " + sortField;
					else
						returnValue = " Select Top " + Pagesize + " " + strGetFields + " From " + tableName
							+ " "+shop_sql_str+" and " + findField + " Not In ( Select Top " + Pagesize*(toPage- 1) + " " + findField + " From " + tableName + " "+shop_sql_str+ " Order By "+sortField+" )  Order By " + sortField;
					//建立一个查询语句，并且建立一个DataAdapter和DataSet对象，把查询到结果取到Dataset对象中
					OleDbDataAdapter myAdapter = new OleDbDataAdapter(returnValue,conn);
					// OleDb binds ? by position. Later pages repeat shop_sql_str inside the NOT IN
					// subquery, so the value is added twice. Page 3 skips the top 60 IDs in the
					// ord_state asc, ID desc order.
					if(shop_param!=null)
					{
						myAdapter.SelectCommand.Parameters.AddWithValue("?",shop_param);
						if(toPage> 1)
							myAdapter.SelectCommand.Parameters.AddWithValue("?",shop_param);
					}
					DataSet objDataSet = new DataSet();
					myAdapter.Fill(objDataSet);
					//把数据绑定到Repeater控件中
					Repeater1.DataSource=objDataSet.Tables[0].DefaultView;
					Repeater1.DataBind();
					conn.Close();

				}

			
			
		
		#endregion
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

		/// <summary>
		/// Formats the time as hour:minute:second without zero padding, so 9:05:03 becomes "9:5:3".
		/// </summary>
		public string get_time(DateTime idStr)
		{
			return (idStr.Hour.ToString()+":"+idStr.Minute.ToString()+":"+idStr.Second.ToString());
		}
		/// <summary>
		/// Returns an inline style attribute for ord_state 1 to 4 and an empty string for any other
		/// value, including 0.
		/// </summary>
		public string colorFUN(String idStr)
		{
			switch(idStr)
			{
				case "1" :
					return "   style='background-color:#e07143; color:#FFFFFF' ";
				case "2" :
					return " style='background-color:#017201; color:#FFFFFF' ";
				case "3" :
					return "  style='background-color:#F8A010; color:#FFFFFF' ";
				case "4" :
					return "  style='background-color:#8E8882; color:#FFFFFF' ";
				
				default :
					return 	"";
			}
			
		}

		/// <summary>
		/// Builds an option's value attribute as a link back to this page, carrying the shop, page,
		/// order id and target state valueStr. When stateSTR equals valueStr the option is marked
		/// selected. Values outside 1 to 4 give an empty string.
		/// </summary>
		public string orderState(string idStr,string valueStr,string stateSTR)
		{
			 switch(valueStr)
			{
				case "1" :
					if(stateSTR==valueStr)
            return "value='./order.aspx?shop_id="+shop_id+"&toPage="+topages+"&id="+idStr+"&orderState=1' selected='selected' ";
          else
            return "value='./order.aspx?shop_id="+shop_id+"&toPage="+topages+"&id="+idStr+"&orderState=1'";
				
				
				case "2" :
					if(stateSTR==valueStr)
						return "value='./order.aspx?shop_id="+shop_id+"&toPage="+topages+"&id="+idStr+"&orderState=2' selected='selected' ";
					else
            return "value='./order.aspx?shop_id="+shop_id+"&toPage="+topages+"&id="+idStr+"&orderState=2' ";
				case "3" :
					if(stateSTR==valueStr)
						return "value='./order.aspx?shop_id="+shop_id+"&toPage="+topages+"&id="+idStr+"&orderState=3' selected='selected' ";
					else
            return "value='./order.aspx?shop_id="+shop_id+"&toPage="+topages+"&id="+idStr+"&orderState=3'";
				
				case "4" :
					if(stateSTR==valueStr)
						return "value='./order.aspx?shop_id="+shop_id+"&toPage="+topages+"&id="+idStr+"&orderState=4' selected='selected' ";
					else
            return "value='./order.aspx?shop_id="+shop_id+"&toPage="+topages+"&id="+idStr+"&orderState=4'";
				
				default :
					return 	"";
			}
			
		}
		/// <summary>
		/// Appends the shop and page query parameters after the order number, so the delete link's
		/// redirect returns to the same list.
		/// </summary>
		public string del_fun(string del_ordnum)
		{
			return del_ordnum+"&shop_id="+shop_id+"&toPage="+topages+"";

		}

		/// <summary>
		/// Builds a select list of senders for one order. Choosing an option navigates to a link
		/// that the sender_name branch of Page_Load handles.
		/// </summary>
		public string sender_fun(string shop_name,string tab_id,string sender_name)
		{
			string String1="";
			String1=String1+"<select name=\"order_state\" onChange=\"MM_jumpMenu1('this',this,0)\" >\n";
			//这里使用物理链接Adapter版，输出值
			OleDbConnection conn;
			conn=db.CreateConnection();
			conn.Open();
			string strSql="select * from sender_tab where store_name=?" ;//根据登陆者用户选取送餐员 
			OleDbDataAdapter myAdapter = new OleDbDataAdapter(strSql,conn);
			myAdapter.SelectCommand.Parameters.AddWithValue("?",shop_name);
			DataSet objDataSet = new DataSet();
			myAdapter.Fill(objDataSet,"rong");
			DataTable DefaultView1 = objDataSet.Tables["rong"];
			conn.Close();
			// The first option is the order's current sender, URL-encoded in the link and
			// HTML-encoded in the text. The senders of the shop follow it, using column index 1 of
			// each sender_tab row.
			String1=String1+"<option  value='./order.aspx?shop_id="+shop_id+"&toPage="+topages+"&id="+tab_id+"&sender_name="+HttpUtility.UrlEncode(sender_name)+"'>"+HttpUtility.HtmlEncode(sender_name)+"</option> \n";
			for (int i=0;i<DefaultView1.Rows.Count;i++)
			{
                     
				//用户名
				String1=String1+"<option  value='./order.aspx?shop_id="+shop_id+"&toPage="+topages+"&id="+tab_id+"&sender_name="+HttpUtility.UrlEncode(DefaultView1.Rows[i].ItemArray[1].ToString())+"'>"+HttpUtility.HtmlEncode(DefaultView1.Rows[i].ItemArray[1].ToString())+"</option>\n ";
														
			}
	
			String1=String1+"</select>\t\n";

			return String1;
		}

		//分页绑定结束

		//总店长可以管理所有订单，店长只能管理本店的订单
		private bool own_order(string colum,string colum_value)
		{
			// The 总店长 cookie value owns every order. Any other value owns an order only if a row
			// matches both colum and shop_id equal to the cookie value.
			if(Request.Cookies["admin_limit"].Value=="总店长")
				return true;
			OleDbConnection myconn=db.CreateConnection();
			myconn.Open();
			// colum becomes part of the SQL text, so it has to be a column name. The callers here
			// pass only "ord_num" and "id".
			OleDbCommand mycomm=new OleDbCommand("select count(id) from order_tab where "+colum+"=? and shop_id=?",myconn);
			mycomm.Parameters.AddWithValue("?",colum_value);
			mycomm.Parameters.AddWithValue("?",Request.Cookies["admin_limit"].Value);
			int num=Convert.ToInt32(mycomm.ExecuteScalar());
			myconn.Close();
			return num>0;
		}
	}
}
