/*
 * Lets a logged-in user confirm their shopping cart as a delivery order. On first load, Page_Load
 * reads the user's profile, the city and road lists, the delivery hours and the current cart
 * total. It also decides whether paying with 餐币 is offered. The city and road drop-downs post back
 * to refresh the serving store name, and the payment drop-down rescales the total by the 餐币
 * discount. ImageButton1_Click checks the total, time and address, then adjusts the 餐币 balance and
 * replaces any order named by the ord_num cookie. It writes an order header row plus one row per
 * cart item into order_tab, then empties the cart.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace solneren
{
	/// <summary>
	/// buyNext 的摘要说明。
	/// </summary>
	public class buyNext : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.DropDownList DropDownList2;
		protected System.Web.UI.WebControls.DropDownList DropDownList3;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.DropDownList DropDownList4;
		protected System.Web.UI.WebControls.DropDownList DropDownList5;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.DropDownList DropDownList6;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;




		/// <summary>
		/// Rebuilds every control on the first request only; postbacks keep the values held in view
		/// state, so the event handlers rely on Label2, Label3 and Label4 still holding what was
		/// bound here.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//判断是否登陆，为首次登陆设置IsPostBack方法
			if(Request.Cookies["username"]==null||Request.Cookies["username"].Value=="no")
			{
				// Response.End stops the page here, so nothing below runs for a visitor without a
				// username cookie or with the value "no".
				Response.Write("<script language='javascript'>alert('您还“没有登陆”，请先登陆后再点餐！')</script>");
				Response.Write("<script language='javascript'>window.close()</script>");
				Response.End();
			}

			if(!IsPostBack)
			{
				//打开数据库
				OleDbConnection access_con=db2.CreateConnection();
				access_con.Open();
				
				//绑定配送地址的cutiy及road
				string sql,value;
				// The username cookie is the key for the users_tab, order_temp and order_tab
				// lookups in this method.
				string username=Request.Cookies["username"].Value;				
				sql="select * from users_tab where username=?";
				OleDbCommand user_command=new OleDbCommand(sql,access_con);
				user_command.Parameters.AddWithValue("@username",username);
				OleDbDataAdapter my_adapter=new OleDbDataAdapter(user_command);
				DataSet my_dataset=new DataSet();
				my_adapter.Fill(my_dataset,"rong");
				DataTable my_table=my_dataset.Tables["rong"];
				
				// Rows[0] assumes the user row exists. The same controls are later saved back to
				// store_name, u_intrue and u_tel in ImageButton1_Click.
				Label1.Text=my_table.Rows[0].ItemArray[13].ToString();
				TextBox1.Text=my_table.Rows[0].ItemArray[7].ToString();
				TextBox2.Text=my_table.Rows[0].ItemArray[3].ToString();
				// user_state and id_str are kept in cookies because ImageButton1_Click reads them
				// on the later postback.
				Response.Cookies["user_state"].Value=my_table.Rows[0].ItemArray[10].ToString();
				Response.Cookies["id_str"].Value=my_table.Rows[0].ItemArray[0].ToString();

				//绑定城市
				sql="select * from add_tab where add_city=add_road and i_class='已有分店' ";
				OleDbDataAdapter my_adapter2=new OleDbDataAdapter(sql,access_con);
				my_adapter2.Fill(my_dataset,"rong2");
				DataTable my_table2=my_dataset.Tables["rong2"];
				ArrayList arr=new ArrayList();
				// The user's saved city goes first so it is the default selection, followed by
				// column 1 of every city row.
				arr.Add(my_table.Rows[0].ItemArray[11]);
				for(int i=0;i<my_table2.Rows.Count;i++)
					arr.Add(my_table2.Rows[i].ItemArray[1]);
				DropDownList2.DataSource=arr;
				DropDownList2.DataBind();

				//绑定地区  初始默认为用户设置的城市
				sql="select * from add_tab where add_city<>add_road and i_class is not null and i_class<>'' and add_city=?";
				OleDbCommand road_command=new OleDbCommand(sql,access_con);
				road_command.Parameters.AddWithValue("@add_city",my_table.Rows[0].ItemArray[11].ToString());
				OleDbDataAdapter my_adapter3=new OleDbDataAdapter(road_command);
				my_adapter3.Fill(my_dataset,"rong1");
				DataTable my_table1=my_dataset.Tables["rong1"];
				ArrayList arr1=new ArrayList();
				// The user's saved road (profile column 12) goes first so it becomes the default
				// selection.
				arr1.Add(my_table.Rows[0].ItemArray[12]);
				for(int i=0;i<my_table1.Rows.Count;i++)
					arr1.Add(my_table1.Rows[i].ItemArray[2]);
				DropDownList3.DataSource=arr1;
				DropDownList3.DataBind();		
				ArrayList arr2=new ArrayList();
			
				//绑定送达地址
				TextBox3.Text=my_table.Rows[0].ItemArray[4].ToString();

				//绑定配送时间
				int hour=Convert.ToInt32(DateTime.Now.Hour.ToString());
				//初始化、设置配送时间
				sql="select * from set_all ";
				OleDbDataAdapter my_adapter4=new OleDbDataAdapter(sql,access_con);
				my_adapter4.Fill(my_dataset,"rong4");
				DataTable my_table4=my_dataset.Tables["rong4"];
				Label3.Text=my_table4.Rows[0]["less_price"].ToString();//初始化“配送金额”
				Label4.Text=my_table4.Rows[0]["discont"].ToString();//初始化“餐币折扣”

				// arr1 is reused for the hour list after its road values have been bound.
				arr1.Clear();
				//当前时间在配送时段内时，把下一小时及当前的十分钟段排在最前面
				if(hour>=Convert.ToInt32(my_table4.Rows[0].ItemArray[6].ToString())&&hour<Convert.ToInt32(my_table4.Rows[0].ItemArray[7].ToString()))
				{
					// Inside the window, the next hour is listed first and the current ten-minute
					// slot leads the minute list. For example, at 12:37 with a 10–20 window, the
					// hours are 13,10,11,…,20 and the minutes start with "30".
					arr1.Add(hour+1);
					arr2.Add(Convert.ToInt32(DateTime.Now.Minute.ToString())/10+"0");
				}
				// The range is inclusive at both ends, so a window of 10 to 20 yields eleven
				// hours.
				for(int i=Convert.ToInt32(my_table4.Rows[0].ItemArray[6].ToString());i<=Convert.ToInt32(my_table4.Rows[0].ItemArray[7].ToString());i++)//取得送餐时间 并 反映在小时上
					arr1.Add(i);
				DropDownList4.DataSource=arr1;
				DropDownList4.DataBind();
				
				//指定取得分钟添加到下三级菜单上		
				for(int i=0;i<=5;i++)
					if(i==0)
						arr2.Add("00");
					else
						arr2.Add(i+"0");
				DropDownList5.DataSource=arr2;
				DropDownList5.DataBind();
				
				//计算菜单合计价格
				OleDbCommand my_command=new OleDbCommand("Select SUM(veg_price) From order_temp where userid=?",access_con);
				my_command.Parameters.AddWithValue("@userid",username);
				// SUM over an empty cart returns DBNull, which is shown as 0 instead of failing in
				// Convert.
				object sum_price=my_command.ExecuteScalar();//餐车为空时SUM返回空值，合计为0
				Label2.Text=(sum_price==DBNull.Value?0:Convert.ToInt32(sum_price)).ToString();
				
				//当存在订单号且订单号不为“no”（即修改订单）时，首先要加钱，因为要修改订单所以每个人在修改下单要带上该用户先前多的钱
				//从而防止餐币不出现透支情况。				
				if(Request.Cookies["ord_num"]!=null &&Request.Cookies["ord_num"].Value!="no")
				{					
					int totle_money=0;
					// The ord_state>0 filter selects the order header row, since item rows are
					// stored with ord_state 0.
					OleDbCommand my_command1=new OleDbCommand("Select cb_pay From order_tab where ord_num=? and ord_state>0 and pay_lei='餐币收费'",access_con);
					my_command1.Parameters.AddWithValue("@ord_num",Request.Cookies["ord_num"].Value);
					string cb_pay=Convert.ToString(my_command1.ExecuteScalar());
					OleDbCommand my_command2=new OleDbCommand("Select u_money From users_tab where username=?",access_con);
					my_command2.Parameters.AddWithValue("@username",Request.Cookies["username"].Value);
					string u_money=Convert.ToString(my_command2.ExecuteScalar());
					if(cb_pay.ToString()!=""&&isIdNum.IsID(cb_pay.ToString()))
						totle_money+=Convert.ToInt32(cb_pay);
					if(u_money!=""&&isIdNum.IsID(u_money.ToString()))
						totle_money+=Convert.ToInt32(u_money);				
					// Example: a refund of 30 plus a balance of 20 gives 50. Against a total of 45
					// both methods are offered; against 60 only 上门收费 is offered.
					if(totle_money<Convert.ToDouble(Label2.Text))//如果钱小于餐的价格，则只绑定“上门收费”
					{
						arr.Clear();
						arr.Add("上门收费");
						DropDownList6.DataSource=arr;
						DropDownList6.DataBind();
					}
					else//可以使用餐币付钱
					{
						arr.Clear();
						arr.Add("上门收费");
						arr.Add("餐币收费");
						DropDownList6.DataSource=arr;
						DropDownList6.DataBind();
					}
				}
				else//如果不是修改订单
				{
					// For a new order, only the current balance is compared with the cart total.
					int totle_money=0;
					OleDbCommand my_command2=new OleDbCommand("Select u_money From users_tab where username=?",access_con);
					my_command2.Parameters.AddWithValue("@username",Request.Cookies["username"].Value);
					string u_money=Convert.ToString(my_command2.ExecuteScalar());
					if(u_money!=""&&isIdNum.IsID(u_money.ToString()))
						totle_money+=Convert.ToInt32(u_money);				
					if(totle_money<Convert.ToDouble(Label2.Text))//如果钱小于餐的价格，则只绑定“上门收费”
					{
						arr.Clear();
						arr.Add("上门收费");
						DropDownList6.DataSource=arr;
						DropDownList6.DataBind();
					}
					else//可以使用餐币付钱
					{
						arr.Clear();
						arr.Add("上门收费");
						arr.Add("餐币收费");
						DropDownList6.DataSource=arr;
						DropDownList6.DataBind();
					}
				}
				

				access_con.Close();			
				}
				
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so the event handlers are wired before
		/// Load fires.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN:该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.DropDownList2.SelectedIndexChanged += new System.EventHandler(this.DropDownList2_SelectedIndexChanged);
			this.DropDownList3.SelectedIndexChanged += new System.EventHandler(this.DropDownList3_SelectedIndexChanged);
			this.DropDownList6.SelectedIndexChanged += new System.EventHandler(this.DropDownList6_SelectedIndexChanged);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);//要约定ImageButton1已经Click事件处理方法
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Rebinds the road list for the newly chosen city, without a user default, then shows the
		/// store for that city's first road.
		/// </summary>
		private void DropDownList2_SelectedIndexChanged(object sender, System.EventArgs e)//当城市属性选择后带动地区选项相应相发
		{
			OleDbConnection access_con=db2.CreateConnection();
			access_con.Open();			
			//从DropDownList2的值 带动DropDownList3的绑定
			string sql="select * from add_tab where add_city<>add_road and i_class is not null and i_class<>'' and add_city=?";
			OleDbCommand road_command=new OleDbCommand(sql,access_con);
			road_command.Parameters.AddWithValue("@add_city",DropDownList2.SelectedItem.Text);
			OleDbDataAdapter my_adapter1=new OleDbDataAdapter(road_command);
			DataSet my_dataset=new DataSet();
			my_adapter1.Fill(my_dataset,"rong1");
			DataTable my_table=my_dataset.Tables["rong1"];
			ArrayList arr=new ArrayList();			
			for(int i=0;i<my_table.Rows.Count;i++)
				arr.Add(my_table.Rows[i].ItemArray[2]);		
			DropDownList3.DataSource=arr;
			DropDownList3.DataBind();

			//从DropDownList3的值显示分店的名称
			OleDbCommand store_command=new OleDbCommand("select * from add_tab where add_city=? and add_road=?",access_con);
			store_command.Parameters.AddWithValue("@add_city",DropDownList2.SelectedItem.Text);
			// When the city has no roads, an empty road is queried, nothing matches, and the
			// no-store message is shown.
			store_command.Parameters.AddWithValue("@add_road",my_table.Rows.Count!=0?my_table.Rows[0].ItemArray[2].ToString():"");//该城市没有供应的地区时为空
			OleDbDataAdapter my_adapter2=new OleDbDataAdapter(store_command);
			my_adapter2.Fill(my_dataset,"rong2");
			DataTable my_table1=my_dataset.Tables["rong2"];
			if(my_table1.Rows.Count!=0)
				Label1.Text=my_table1.Rows[0].ItemArray[3].ToString();
			else
				Label1.Text="很抱歉，该地址已无分店供应！";
			access_con.Close();
		}

		/// <summary>
		/// The store name is read from column 3 of the add_tab row matching the chosen city and
		/// road.
		/// </summary>
		private void DropDownList3_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//在DropDownList3中选择地区的时候在Label中发相应的分店值
			OleDbConnection access_con=db2.CreateConnection();
			access_con.Open();
			string sql="select * from add_tab where add_city=? and add_road=?";
			OleDbCommand store_command=new OleDbCommand(sql,access_con);
			store_command.Parameters.AddWithValue("@add_city",DropDownList2.SelectedItem.Text);
			store_command.Parameters.AddWithValue("@add_road",DropDownList3.SelectedItem.Text);
			OleDbDataAdapter my_adapter2=new OleDbDataAdapter(store_command);
			DataSet my_dataset=new DataSet();
			my_adapter2.Fill(my_dataset,"rong1");
			DataTable my_table=my_dataset.Tables["rong1"];
			if(my_table.Rows.Count!=0)
				Label1.Text=my_table.Rows[0].ItemArray[3].ToString();
			else
				Label1.Text="很抱歉，该地址已无分店供应！";
			access_con.Close();
		}
		
		//当点击“确定订单”的事件处理程序
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{//对配送价格、时间做简易的客户端判断
			// Label3 holds the minimum order amount from set_all. history.back returns the browser
			// to the form.
			if(Convert.ToDouble(Label2.Text)<Convert.ToInt32(Label3.Text))
			{
				Response.Write("<script language='javascript'>alert('您订餐的合计价格低于最低配送金额，无法配送，请支持我们多买一点：）！');history.back();</script>");	
				Response.End();			
			}
			// Only hours are compared first. Within the current hour, the minute slot must not be
			// earlier than the current minute.
			if(Convert.ToInt32(DropDownList4.SelectedItem.Text)<Convert.ToInt32(DateTime.Now.Hour.ToString()))//及时性客户端判断 开始
			{
				Response.Write("<script language='javascript'>alert('您选择的送到时间不能早于当前时间，请重新选择！');history.back();</script>");	
				Response.End();		
			}
			else if(Convert.ToInt32(DropDownList4.SelectedItem.Text)==Convert.ToInt32(DateTime.Now.Hour.ToString()))
				if(Convert.ToInt32(DropDownList5.SelectedItem.Text)<Convert.ToInt32(DateTime.Now.Minute.ToString()))
				{
					Response.Write("<script language='javascript'>alert('您选择的送到时间不能早于当前时间，请重新选择！');history.back();</script>");	
					Response.End();		
				}//对配送商品判断 结束

			//打开数据库连接
			OleDbConnection access_con=db2.CreateConnection();
			access_con.Open();

			//判断地区或城市在分店或送货人员中是否存在
			string sql="select id from add_tab where add_city=? and  add_road=? and i_class is not null and i_class<>''";
			OleDbCommand my_command=new OleDbCommand(sql,access_con);
			my_command.Parameters.AddWithValue("@add_city",DropDownList2.SelectedItem.Text);
			my_command.Parameters.AddWithValue("@add_road",DropDownList3.SelectedValue);
			OleDbDataReader my_reader=my_command.ExecuteReader();
			if(my_reader.Read())
				my_reader.Close();
			else
			{
				my_reader.Close();
				Response.Write("<script language='javascript'>alert('您现在所选的城市或地区已“没有分店供应”!');history.go(-1);</script>");	
				access_con.Close();
				// Response.End ends the request after the connection is closed, so no balance
				// update follows.
				Response.End();
			}

			//根据先前的餐币支付情况调整用户的餐币
			if(Request.Cookies["ord_num"]!=null&&Request.Cookies["ord_num"].Value!="no")
			{
				int totle_money=0;
				OleDbCommand my_command1=new OleDbCommand("Select cb_pay From order_tab where ord_num=? and ord_state>0 ",access_con);
				my_command1.Parameters.AddWithValue("@ord_num",Request.Cookies["ord_num"].Value);
				string cb_pay=Convert.ToString(my_command1.ExecuteScalar());
				// An empty result means no header row with state above 0 exists for this order
				// number, so the edit is stopped.
				if(cb_pay=="")
				{
					Response.Write("<script language='javascript'>alert('该订单已被删除，请关闭此窗口，重新下单');window.close();</script>");	
					access_con.Close();
					Response.End();
				}
				OleDbCommand state_command=new OleDbCommand("Select ord_state From order_tab where ord_num=? and ord_state>0",access_con);
				state_command.Parameters.AddWithValue("@ord_num",Request.Cookies["ord_num"].Value);
				int state_now=Convert.ToInt32(state_command.ExecuteScalar());
				// Only states 1 and 4 allow a change. The later delete step ends the request for
				// other states, so the balance stays as it was.
				if(state_now!=1&&state_now!=4)//订单状态不是1或4时不调整餐币，由下面的判断结束修改
					;
				else if(cb_pay=="0")
					if(DropDownList6.SelectedItem.Text=="上门收费")
						;
					else
					{
						string sql1="update users_tab set u_money=(u_money-?)  where username=?";
						OleDbCommand my_command2=new OleDbCommand(sql1,access_con);
						my_command2.Parameters.AddWithValue("@money",Convert.ToDouble(Label2.Text));
						my_command2.Parameters.AddWithValue("@username",Request.Cookies["username"].Value);
						my_command2.ExecuteNonQuery();
					}						
				else
					if(DropDownList6.SelectedItem.Text=="上门收费")
				{
					// Switching from 餐币 to paying on delivery refunds the whole old 餐币 payment.
					string sql1="update users_tab set u_money=(u_money+?)  where username=?";
					OleDbCommand my_command2=new OleDbCommand(sql1,access_con);
					my_command2.Parameters.AddWithValue("@money",Convert.ToDouble(cb_pay));
					my_command2.Parameters.AddWithValue("@username",Request.Cookies["username"].Value);
					my_command2.ExecuteNonQuery();
				}
					else
				{
					// Paying by 餐币 both times applies only the difference. For example, old 40 and
					// new 30 gives +10, while old 30 and new 45 gives -15. Convert.ToInt32 rounds
					// the difference.
					int money1=Convert.ToInt32(Convert.ToDouble(cb_pay)-Convert.ToDouble(Label2.Text));
					string sql1="update users_tab set u_money=(u_money+?)  where username=?";
					OleDbCommand my_command2=new OleDbCommand(sql1,access_con);
					my_command2.Parameters.AddWithValue("@money",money1);
					my_command2.Parameters.AddWithValue("@username",Request.Cookies["username"].Value);
					my_command2.ExecuteNonQuery();
				}	
			}
			else
			{
				if(DropDownList6.SelectedItem.Text=="上门收费")
					;
				else
				{
					// A new order paid in 餐币 deducts the displayed total, which
					// DropDownList6_SelectedIndexChanged may already have discounted.
					string sql1="update users_tab set u_money=(u_money-?)  where username=?";
					OleDbCommand my_command2=new OleDbCommand(sql1,access_con);
					my_command2.Parameters.AddWithValue("@money",Convert.ToDouble(Label2.Text));
					my_command2.Parameters.AddWithValue("@username",Request.Cookies["username"].Value);
					my_command2.ExecuteNonQuery();
				}	
			}
			
			//判断是否是修改订餐单，如果是删除原来的订单
			if(Request.Cookies["ord_num"]!=null&&Request.Cookies["ord_num"].Value!="no")
			{
				// The old order's rows are deleted so the new rows can reuse the same ord_num. The
				// delete matches both the header row and the item rows that share the number.
				sql="select * from order_tab where ord_num=?";
				OleDbCommand my_command1=new OleDbCommand(sql,access_con);
				my_command1.Parameters.AddWithValue("@ord_num",Request.Cookies["ord_num"].Value);
				OleDbDataReader my_reader1=my_command1.ExecuteReader();
				if(my_reader1.Read())
				{				
					my_reader1.Close();
					string order_num=Request.Cookies["ord_num"].Value;
					OleDbCommand my_command2=new OleDbCommand("Select ord_state From order_tab where ord_num=? and ord_state>0",access_con);
					my_command2.Parameters.AddWithValue("@ord_num",order_num);
					// ExecuteScalar returns null when no header row has a state above 0, and
					// Convert turns that into 0. State 0 then takes the refusal branch.
					int ord_state=Convert.ToInt32(my_command2.ExecuteScalar());		
					if(ord_state==1||ord_state==4)//如果订单状态不是1或是4，则不删除			
					{
						string sql2="delete from order_tab  where ord_num=?";
						OleDbCommand my_command3=new OleDbCommand(sql2,access_con);
						my_command3.Parameters.AddWithValue("@ord_num",Request.Cookies["ord_num"].Value);
						my_command3.ExecuteNonQuery();
					}
					else
					{
						Response.Write("<script language='javascript'>alert('订单状态已经是“已安排”或是“完成”无法修改订单内容。')</script>");
						Response.Write("<script language='javascript'>window.close()</script>");
						access_con.Close();
						Response.End();
					}
				}
				else
					my_reader1.Close();			
			}

			// Saves the confirmed contact and address details to the user's profile row,
			// identified by the id_str cookie set on first load.
			string[] user_colum={"u_intrue","u_tel","u_city","u_road","u_add","store_name"};//更新用户信息
			string []user_value={TextBox1.Text,TextBox2.Text,DropDownList2.SelectedItem.Text,DropDownList3.SelectedItem.Text,TextBox3.Text,Label1.Text};			
			string id_str=Request.Cookies["id_str"].Value;
			db2.updateRow(user_colum,user_value,"users_tab","id",id_str);

			//更改用户订单
			string username=Request.Cookies["username"].Value;			
			// These eleven columns make up the order header row. The item rows are added
			// separately below.
			string []order_colum={"userid","veg_price","ord_num","ord_state","arr_time","user_add","shop_id",
									 "user_state","cb_pay","pay_lei","sender_name"};
			string []order_values=new string[11];
			order_values[0]=username;
			// The price is stored rounded to a whole number, while the 餐币 paid (cb_pay) keeps
			// Label2's exact text.
			order_values[1]=Convert.ToInt32(Convert.ToDouble(Label2.Text)).ToString();
			// A header state of 1 keeps this row visible to the ord_state>0 queries above, unlike
			// the item rows.
			order_values[3]="1";//将要配送
			order_values[4]=DropDownList4.SelectedItem.Text+":"+DropDownList5.SelectedItem.Text;//送达时间
			order_values[5]=DropDownList3.SelectedItem.Text;//送达地点
			order_values[6]=Label1.Text;//店名
			order_values[7]=Request.Cookies["user_state"].Value;//身份
			if(DropDownList6.SelectedItem.Text=="上门收费")
			{
				order_values[8]="0";//餐币支付
				order_values[9]="上门收费";//上门收费
			}
			else
			{
				order_values[8]=Label2.Text;//餐币支付
				order_values[9]="餐币收费";//上门收费
			}
			order_values[10]="未分配";
			//以下自动获取订单号。
			if(Request.Cookies["ord_num"]==null||Request.Cookies["ord_num"].Value=="no")//判断订单号是否为空
			{
				// The newest header row by id supplies the last order number, and this order takes
				// the next one, e.g. 1005 becomes 1006. With no rows, the null converts to 0 and
				// the first number is 1.
				OleDbCommand my_command5=new OleDbCommand("Select ord_num as idnum  From order_tab where ord_state>0 order by id desc",access_con);
				int my_str=Convert.ToInt32(my_command5.ExecuteScalar());//此语句只是针对索引为int类型而且主键是自动填充数据方能使用
				order_values[2]=Convert.ToString(my_str+1);
			}
			else
				order_values[2]=Request.Cookies["ord_num"].Value;
							
			
			db2.AddRow2(order_colum,order_values,"order_tab","id");//在检索前将订单入库，获取唯一的订单号

			string str_sql="select * from order_temp where userid=?";
			OleDbCommand temp_command=new OleDbCommand(str_sql,access_con);
			temp_command.Parameters.AddWithValue("@userid",username);
			OleDbDataAdapter my_adapter=new OleDbDataAdapter(temp_command);
			DataSet my_dataset=new DataSet();
			my_adapter.Fill(my_dataset,"order_temp");
			str_sql="select * from order_tab ";
			OleDbDataAdapter my_adapter2=new OleDbDataAdapter(str_sql,access_con);
			// The command builder generates the INSERT that Update needs from the "select * from
			// order_tab" schema.
			OleDbCommandBuilder builder=new OleDbCommandBuilder(my_adapter2);//得到数据库中结果集手段
			my_adapter2.Fill(my_dataset,"order_tab");
			
			
			// Each cart row becomes an order_tab item row with the same ord_num. Item rows have
			// ord_state 0 and cb_pay 0, so only the header carries the state and payment.
			for(int i=0;i<my_dataset.Tables["order_temp"].Rows.Count;i++)//批量得到“临时表”order_temp中的数据库
			{				
				DataRow my_row=my_dataset.Tables["order_tab"].NewRow();
				my_row["userid"]=username;
				my_row["veg_name"]=my_dataset.Tables["order_temp"].Rows[i].ItemArray[2].ToString();
				my_row["veg_price"]=my_dataset.Tables["order_temp"].Rows[i].ItemArray[3].ToString();
				my_row["user_name"]=my_dataset.Tables["order_temp"].Rows[i].ItemArray[4].ToString();
				my_row["ord_num"]=order_values[2];
				my_row["ord_state"]=0;
				my_row["cb_pay"]=0;
				my_row["ord_time"]=System.DateTime.Now.ToString();

				my_dataset.Tables["order_tab"].Rows.Add(my_row);				
			}			
			// Sends the new item rows to the database.
			my_adapter2.Update(my_dataset,"order_tab");
			
			// The cart is emptied only after the items have been copied into order_tab.
			string sql3="delete from order_temp  where userid=?";
			my_command=new OleDbCommand(sql3,access_con);
			my_command.Parameters.AddWithValue("@userid",username);
			my_command.ExecuteNonQuery();			

			//页面跳转
			Response.Write("<script language='javascript'>alert('订单已提交“完成”，请等候餐点准时送到！')</script>");
			Response.Write("<script language='javascript'>window.close()</script>");			
			// Resetting ord_num to "no" makes the next visit place a new order instead of editing
			// this one.
			if(Request.Cookies["ord_num"]!=null &&Request.Cookies["ord_num"].Value!="no")
				Response.Cookies["ord_num"].Value="no";
			access_con.Close();
		
		
		
	}

		/// <summary>
		/// Switching to 餐币 multiplies the total by discont×0.1, and switching back divides it out
		/// again. With discont 8, a total of 50 becomes 40, and 40/8×10 restores 50.
		/// </summary>
		private void DropDownList6_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(DropDownList6.SelectedItem.Text=="餐币收费")
				Label2.Text=Convert.ToString(Convert.ToDouble(Label2.Text)*Convert.ToDouble(Label4.Text)*0.1);
			else
				Label2.Text=Convert.ToString((Convert.ToDouble(Label2.Text)/(Convert.ToDouble(Label4.Text))*10));
		}
	}
}
