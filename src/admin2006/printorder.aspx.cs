/*
 * Builds a printable order slip. On the first request, Page_Load reads username, order_num and
 * action_str from the query string. When username is present it binds that user's users_tab rows
 * to Repeater1 and the order's rows with ord_state above 0 to Repeater2. The page template then
 * calls action_str3 to emit the print or preview script, and order_userFUN to render a table of
 * who ordered what and the price.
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
	/// printorder 的摘要说明。
	/// </summary>
	public class printorder : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Repeater Repeater2;
		protected System.Web.UI.WebControls.Repeater Repeater1;
		/// <summary>
		/// Print mode from the query string, read later by action_str3.
		/// </summary>
		public string action_str;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				string username=Request.QueryString["username"];
				string order_num=Request.QueryString["order_num"];
				 action_str=Request.QueryString["action_str"];

				// Nothing is bound unless username is given. The first argument is matched against
				// username and the second against ord_num.
				if(username!=null)
				Bind_rptList(Convert.ToString(username),Convert.ToString(order_num));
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

				#region 数据库打开
				//指定Repeater绑定的数据源

				private void Bind_rptList(string ord_num,string ord_num1)
				{
					string strSql;
					//建立到数据的连接
				
					OleDbConnection myconn=db.CreateConnection();
					//建立一个查询语句，并且建立一个DataAdapter和DataSet对象，把查询到结果取到Dataset对象中
					myconn.Open();
					// The first argument, although it is named ord_num, is compared with
					// users_tab.username.
					strSql="Select * From users_tab where username=?";
					OleDbDataAdapter myAdapter = new OleDbDataAdapter(strSql,myconn);
					myAdapter.SelectCommand.Parameters.AddWithValue("?",ord_num);
					DataSet objDataSet = new DataSet();
					myAdapter.Fill(objDataSet);

					Repeater1.DataSource=objDataSet.Tables[0].DefaultView;
					Repeater1.DataBind();


			
			
			
					// Only rows of this order with ord_state above 0 go to Repeater2.
					strSql="Select * From order_tab where ord_num=? and ord_state>0";


					OleDbDataAdapter myAdapter1 = new OleDbDataAdapter(strSql,myconn);
					myAdapter1.SelectCommand.Parameters.AddWithValue("?",ord_num1);
					DataSet objDataSet1 = new DataSet();
					myAdapter1.Fill(objDataSet1);
					//把数据绑定到Repeater控件中
					Repeater2.DataSource=objDataSet1.Tables[0].DefaultView;
					Repeater2.DataBind();

					myconn.Close();
				}
		#endregion

		/// <summary>
		/// A value of "1" prints at once; any other value opens the print preview.
		/// </summary>
		public string action_str3()
		{
			if(action_str.ToString()=="1")
				return "<script language='javascript'>printit();</script>"; 
			else
				return "<script language='javascript'>printpreview();</script>"; 
		}
	
		//单据打印
		public string order_userFUN(string ord_num)
		{
			string Tempstr;
			string returnvalue=" ";
			int iii;
			//求订单者一共有几个人。
			OleDbConnection myconn=db.CreateConnection();
			//连接数据库
			myconn.Open();
			//求订单者一共有几个人。
			Tempstr="select user_name from order_tab group by user_name,ord_state,ord_num having ord_state<1 and ord_num=?";
			// Lists each distinct user_name that has rows of this order with ord_state below 1;
			// each name becomes one table row.
			OleDbDataAdapter order_user_adapter = new OleDbDataAdapter(Tempstr,myconn);
			order_user_adapter.SelectCommand.Parameters.AddWithValue("?",ord_num);
			DataSet order_ds = new DataSet();
			order_user_adapter.Fill(order_ds);
			DataTable objDataSet1 = order_ds.Tables[0];
			returnvalue=returnvalue+"<table width='100%' border='0.5' cellspacing='1' cellpadding='1'   bgcolor='#000000'><tr  bgcolor='#FFFFFF'><td width='11%' align='center'>订餐者</td><td width='78%' align='left'>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;送餐清单</td><td width='11%' align='center'>价格</td></tr>";

			for (int i=0;i<objDataSet1.Rows.Count;i++)
			{
				double dis_do=1;
				//餐币结算
				OleDbCommand order=new OleDbCommand("Select pay_lei From order_tab where  ord_state>0 and ord_num=?",myconn);
				order.Parameters.AddWithValue("?",ord_num);
				if(order.ExecuteScalar().ToString()=="餐币收费")
				{
					OleDbCommand order_cb=new OleDbCommand("Select discont From set_all ",myconn);
					// For orders whose first matching row has pay_lei 餐币收費 the price is scaled by
					// set_all.discont/10, so a discont of 5 halves it. Other orders keep a factor
					// of 1.
					dis_do=Convert.ToDouble(order_cb.ExecuteScalar())/10;
				}
				
				//按订餐者取得该用户所要点的菜
				//用户名
				string temp1;
				temp1=objDataSet1.Rows[i]["user_name"].ToString();				
				//按订餐者取得该用户所要点的菜
				string Tempstr1="Select *  From order_tab where user_name=? and ord_num=?";
				OleDbDataAdapter myAdapter2 = new OleDbDataAdapter(Tempstr1,myconn);
				myAdapter2.SelectCommand.Parameters.AddWithValue("?",temp1);
				myAdapter2.SelectCommand.Parameters.AddWithValue("?",ord_num);
				DataSet objDataSet2 = new DataSet();
				myAdapter2.Fill(objDataSet2);
				returnvalue=returnvalue+"<tr  bgcolor='#FFFFFF'><td height='30' align='right' valign='right'>";
				returnvalue=returnvalue+HttpUtility.HtmlEncode(temp1);
				returnvalue=returnvalue+"：</td><td align='left' valign='top'>";
   				string str1;
				str1="Select Count(id)  From order_tab where user_name=? and ord_num=?";
				OleDbCommand myconn1=new OleDbCommand(str1,myconn);
				myconn1.Parameters.AddWithValue("?",temp1);
				myconn1.Parameters.AddWithValue("?",ord_num);
				// The count uses the same filter as objDataSet2, so j stays within that table's
				// rows.
				iii=Convert.ToInt32(myconn1.ExecuteScalar());
				myconn1.Cancel();
				//再求出订餐人菜的号
				int jia=0;
				for (int j=0;j<iii;j++)
				{
					returnvalue=returnvalue+HttpUtility.HtmlEncode(objDataSet2.Tables[0].Rows[j]["veg_name"].ToString())+"、";
					jia=jia+Convert.ToInt32(objDataSet2.Tables[0].Rows[j]["veg_price"].ToString());
				}
			
				// The row shows the integer sum of veg_price times the factor. For example, items
				// of 12 and 15 with a discont of 5 give 27*0.5 = 13.5.
				returnvalue=returnvalue+"</td><td align='center'>"+Convert.ToString(jia*dis_do)+"</td></tr>";
			}
			returnvalue=returnvalue+"</table>";
			myconn.Close();
			return returnvalue;
		}
	}
}
