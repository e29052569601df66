/*
 * Shows the user's cart (order_temp rows) and lets the user change it through query-string actions
 * on a fresh GET. A deleteid removes one of the user's own cart rows. An orderid plus
 * username_temp sets that row's user_name. A prodid plus num adds num copies of a product from
 * veg_tab. The cart is then bound to Repeater1, newest first, and the discont value from set_all
 * is shown in Label1. user_state builds option markup whose links point back to this page with
 * orderid and username_temp.
 */
using System;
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
	/// buyRecord 的摘要说明。
	/// </summary>
	public class buyRecord : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.ImageButton ImageButton2;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Repeater Repeater1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Response.End stops the page here for a visitor without a login cookie.
			if(Request.Cookies["username"]==null||Request.Cookies["username"].Value=="no")
			{
				Response.Write("<script language='javascript'>alert('您还“没有登陆”，请先登陆后再点餐！');</script>");
				Response.Write("<script language='javascript'>window.close();</script>");
				Response.End();
			}

			if(!IsPostBack)
			{
				OleDbConnection	access_con=db2.CreateConnection();
				access_con.Open();
				
				//删除数据（只删本人餐车中的）
				string sql;	
				string username=Request.Cookies["username"].Value;
				string strvalue=Request.QueryString["deleteid"];
				// The userid condition limits the delete to rows in the caller's own cart.
				if(strvalue!=null)
				{
					OleDbCommand del_command=new OleDbCommand("delete from order_temp where id=? and userid=?",access_con);
					del_command.Parameters.AddWithValue("@id",strvalue);
					del_command.Parameters.AddWithValue("@userid",username);
					del_command.ExecuteNonQuery();
				}

				//修改“食客账户:”
				string orderid=Request.QueryString["orderid"];
				string username_temp=Request.QueryString["username_temp"];
				// Both parameters must be present, and the update only touches the caller's own
				// cart row with that id.
				if(orderid!=null&&username_temp!=null)
				{
					OleDbCommand name_command=new OleDbCommand("update order_temp set user_name=? where id=? and userid=?",access_con);//根据id属性修改本人餐车的user_name字段
					name_command.Parameters.AddWithValue("@user_name",username_temp);
					name_command.Parameters.AddWithValue("@id",orderid);
					name_command.Parameters.AddWithValue("@userid",username);
					name_command.ExecuteNonQuery();
				}
				
				//从“菜单页面”获取菜单号		
				string num=Request.QueryString["num"];	
				string prodid=Request.QueryString["prodid"];//获取id号
				// Adds one cart row per unit, so num=3 adds three identical rows with user_name
				// set to 未选. A num of 0 or less adds nothing, and a non-numeric num fails in
				// Convert.ToInt32.
				if(prodid!=null&&num!=null)
				{				
					sql="select * from veg_tab where id=?";				
					OleDbCommand veg_command=new OleDbCommand(sql,access_con);
					veg_command.Parameters.AddWithValue("@id",Convert.ToInt32(prodid));
					OleDbDataAdapter my_adapter2=new OleDbDataAdapter(veg_command);
					DataSet my_dataset1=new DataSet();	
					my_adapter2.Fill(my_dataset1,"rong");
					DataTable my_table1=my_dataset1.Tables["rong"];				
				

					for(int i=0;i<Convert.ToInt32(num);i++)
					{
						string[] order_colum={"userid","veg_name","veg_price","user_name"};
						// Columns 1 and 2 of the veg_tab row are copied as the item name and
						// price. Rows[0] assumes the product id exists.
						string []order_values={username,my_table1.Rows[0].ItemArray[1].ToString(),my_table1.Rows[0].ItemArray[2].ToString(),"未选"};
						db2.AddRow(order_colum,order_values,"order_temp","id");
					}				
				}
				
					
				//绑定
				sql="select * from order_temp where userid=?";
				OleDbCommand temp_command=new OleDbCommand(sql,access_con);
				temp_command.Parameters.AddWithValue("@userid",username);
				OleDbDataAdapter my_adapter = new OleDbDataAdapter(temp_command);
				DataSet my_dataset = new DataSet();
				my_adapter.Fill(my_dataset);			
					
				// Sorting the view by id descending puts the most recently added cart rows first
				// in the repeater.
				my_dataset.Tables[0].DefaultView.Sort="id desc";//根据id降序排列
				Repeater1.DataSource=my_dataset.Tables[0].DefaultView;
				Repeater1.DataBind();			
					
				OleDbCommand my_command;//初始化折扣
				my_command=new OleDbCommand("Select discont From set_all",access_con);
				// Label1 shows the discont value from the first set_all row.
				Label1.Text=my_command.ExecuteScalar().ToString();
				access_con.Close();
			}
		}

		#region Web 窗体设计器生成的代码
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion


		//  返回食客列表
		public string user_state(string user_name,string orderid)
		{
			// Returns option markup: the row's current name first, then one option per user_group
			// row of the logged-in user. Each option's value is a link back to this page carrying
			// orderid and the URL-encoded name, which Page_Load applies to that cart row.
			string str_info="";
			string username=Request.Cookies["username"].Value;
			OleDbConnection	access_con=db2.CreateConnection();
			access_con.Open();	
			string sql="select * from user_group where userid=?";
			OleDbCommand group_command=new OleDbCommand(sql,access_con);
			group_command.Parameters.AddWithValue("@userid",username);
			OleDbDataAdapter my_adapter = new OleDbDataAdapter(group_command);
			DataSet my_dataset = new DataSet();
			my_adapter.Fill(my_dataset,"rong");
			DataTable my_table=my_dataset.Tables["rong"];
			str_info+="<option>"+Server.HtmlEncode(user_name)+"</option> ";		
			for(int i=0;i<my_table.Rows.Count;i++)
				str_info+="<option value='./buyRecord.aspx?orderid="+orderid+"&username_temp="+Server.HtmlEncode(Server.UrlEncode(my_table.Rows[i].ItemArray[2].ToString()))+"'>"+Server.HtmlEncode(my_table.Rows[i].ItemArray[2].ToString())+"</option> ";
			access_con.Close();
			return str_info;
		}

		//执行“下一步”事件
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}


		

	}
}
