/*
 * Lists the logged-in member's orders and, when the query string names one, starts changing it.
 * The order is taken up only when it belongs to this member and its state is 1. Its number is then
 * written to the ord_num cookie and buyRecord.aspx is opened for a new cart. The list binds all of
 * the member's orders with a state above 0, newest id first. state_fun turns each row's state into
 * text and gives state 1 rows a link back to this control.
 */
namespace solneren
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		edit_order 的摘要说明：会员的订单列表，“排队中”的订单可以修改（订单号写入 ord_num，由 buyNext 重新提交）。
	///	</summary>
	public class edit_order : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Repeater Repeater1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			string username=Request.Cookies["username"].Value;
			OleDbConnection objConnection=db2.CreateConnection();
			objConnection.Open();
			//修改订单
			string ord_num=Request.QueryString["ord_num"];
			if(ord_num!=null)
			{
				OleDbCommand cmd=new OleDbCommand("Select ord_state From order_tab where ord_num=? and userid=? and ord_state>0",objConnection);
				cmd.Parameters.AddWithValue("@ord_num",ord_num);
				cmd.Parameters.AddWithValue("@userid",username);
				// ExecuteScalar gives null when no row matches, and Convert.ToString turns that
				// into an empty string. So an unknown order, or another member's order, takes the
				// else branch just like an arranged one.
				if(Convert.ToString(cmd.ExecuteScalar())=="1")
				{
					Response.Cookies["ord_num"].Value=ord_num;
					Response.Write("<script language='javascript'>alert('请在餐车中重新点餐，再按“下一步”提交修改后的订单。');window.open('./buyRecord.aspx');</script>");
				}
				else
					Response.Write("<script language='javascript'>alert('订单状态已经是“已安排”或是“完成”无法修改订单内容。');</script>");
			}
			//绑定订单
			OleDbDataAdapter ObjCommand=new OleDbDataAdapter("select * from order_tab where userid=? and ord_state>0 order by id desc",objConnection);
			ObjCommand.SelectCommand.Parameters.AddWithValue("@userid",username);
			DataSet objDataSet=new DataSet();
			ObjCommand.Fill(objDataSet,"rong");
			Repeater1.DataSource=objDataSet.Tables["rong"].DefaultView;
			Repeater1.DataBind();
			objConnection.Close();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		//订单状态，“排队中”的订单带“修改”链接
		public string state_fun(string ord_state,string ord_num)
		{
			switch(ord_state)
			{
				case "1":
					return "排队中 <a href='./user_index.aspx?action=edit_order&ord_num="+ord_num+"&#rong'>修改</a>";
				case "2":
					return "已安排";
				case "3":
					return "完 成";
				default:
					return "取 消";
			}
		}
	}
}
