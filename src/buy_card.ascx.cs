/*
 * Lets a logged-in user trade points for money. Page_Load reads the exchange settings from the
 * first set_all row, and the user's current u_cent from users_tab keyed by the username cookie,
 * into labels. It disables Button2 when exchange is turned off or the balance is below the
 * minimum. Button2_Click reads those labels back, validates the entered amount, and updates the
 * user's u_cent and u_money in one statement.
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
	///		buy_card 的摘要说明。
	///	</summary>
	public class buy_card : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;

		private void Page_Load(object sender, System.EventArgs e)
		{
				OleDbConnection objConnection=db2.CreateConnection();//先要打开连接数据库
				objConnection.Open();
				string str_sql="select cent_to_money_state,u_cent,u_money from set_all ";
				OleDbDataAdapter ObjCommand = new OleDbDataAdapter(str_sql,objConnection);    // 创建命令集，filhis
				DataSet objDataSet= new DataSet();
				ObjCommand.Fill(objDataSet,"rong");
				// Column order follows the select list: index 0 is the on/off flag, 1 is the
				// points per unit, and 2 is the money per unit.
				string temp1=objDataSet.Tables["rong"].Rows[0].ItemArray[0].ToString();
				Label2.Text=objDataSet.Tables["rong"].Rows[0].ItemArray[2].ToString();//兑换钱
				Label1.Text=objDataSet.Tables["rong"].Rows[0].ItemArray[1].ToString();//兑换积分
				OleDbCommand cmd=new OleDbCommand("Select u_cent From users_tab where username=?",objConnection);
				cmd.Parameters.Add(new OleDbParameter("?", Request.Cookies["username"].Value));
				Label3.Text=Convert.ToString(cmd.ExecuteScalar());//账户积分
						Label4.Text=objDataSet.Tables["rong"].Rows[0].ItemArray[1].ToString();
				// A flag of "0" disables exchange. The points check below can then overwrite the
				// button text.
				if (temp1=="0")
				{
					Button2.Text="管理员已关闭兑换功能！";
					Button2.Enabled=false;
				}
				// Label1 and Label3 must hold integer text here, or Convert.ToInt32 throws. For
				// example, a user with no users_tab row gets an empty Label3.
				if (Convert.ToInt32(Label1.Text)>Convert.ToInt32(Label3.Text))
				{
					Button2.Text="积分不够";
					Button2.Enabled=false;
				}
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
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button2_Click(object sender, System.EventArgs e)
		{
			int min_cent=Convert.ToInt32( Label1.Text);//兑换积分;
							if(TextBox1.Text=="")
					{
						Response.Write("<script language='javascript'>alert('对不起，您还没有输入积分值！');history.back();</script>");
						Response.End();
					}
					if (TextBox1.Text.IndexOf("'",0)>=0)
							{
								Response.Write("<script language='javascript'>alert('输入的内容含有非法字符，“单引号”');history.back();</script>");
								Response.End();
							}
		if (isIdNum.IsID(TextBox1.Text))
		{
			if (Convert.ToInt32(TextBox1.Text)> Convert.ToInt32(Label3.Text))
			{
				Response.Write("<script language='javascript'>alert('对不起！您没有这么多积分，请确认后再兑换。不足"+TextBox1.Text+"分');history.back();</script>");
				Response.End();
			}
			if (Convert.ToInt32(TextBox1.Text)<min_cent)
			{
				Response.Write("<script language='javascript'>alert('您输入的积分少于最低积分"+Label1.Text+"');history.back();</script>");
				Response.End();
			}
					
			// Points are exchanged in whole units. With min_cent 100, money per unit 5 and input
			// 250, temp1 = 250/100*5 = 10 money, and the 50 leftover points stay in the account.
			int temp1=Convert.ToInt32(Convert.ToInt32(TextBox1.Text)/ min_cent)*Convert.ToInt32(Label2.Text);
					// temp2 is the new balance: the leftover points plus the points not offered.
					// With a balance of 300 and input 250, it is 50 + 50 = 100.
					int temp2=Convert.ToInt32(TextBox1.Text)%min_cent+(Convert.ToInt32(Label3.Text)-Convert.ToInt32(TextBox1.Text));

			OleDbConnection objConnection=db2.CreateConnection();
			objConnection.Open();
			// u_cent is set to the computed total, while u_money is increased in SQL. Only the
			// username is passed in as a parameter.
			string str_sql="update users_tab set u_cent="+temp2+",u_money=u_money+"+temp1+"  where  username=?";

			OleDbCommand cmd = new OleDbCommand(str_sql, objConnection);
			cmd.Parameters.Add(new OleDbParameter("?", Request.Cookies["username"].Value));
			cmd.ExecuteNonQuery();
			objConnection.Close();

			Response.Write("<script language='javascript'>alert('您的积分已兑换完成！');</script>");
				
		   }
		else
			Response.Write("<script language='javascript'>alert('必需为数字！');</script>");
	}
	}
}
