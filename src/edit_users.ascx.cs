/*
 * Lets a member list, add and delete the diners stored in user_group under the member's username.
 * A deleteid in the query string is deleted first, and only when that row's userid is this
 * member's. The list is bound after that, so the page no longer shows the deleted row. The add
 * button writes a row through db2.AddRow and redirects back to the list.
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
	///		edit_users 的摘要说明：会员管理自己的食客（user_group）。
	///	</summary>
	public class edit_users : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Button Button1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			string username=Request.Cookies["username"].Value;
			OleDbConnection objConnection=db2.CreateConnection();
			objConnection.Open();
			//删除食客
			if(isIdNum.IsID(Request.QueryString["deleteid"]))
			{
				OleDbCommand cmd=new OleDbCommand("delete from user_group where id=? and userid=?",objConnection);
				cmd.Parameters.AddWithValue("@id",Request.QueryString["deleteid"]);
				cmd.Parameters.AddWithValue("@userid",username);
				cmd.ExecuteNonQuery();
			}
			//绑定食客
			OleDbDataAdapter ObjCommand=new OleDbDataAdapter("select * from user_group where userid=?",objConnection);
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		//添加食客
		private void Button1_Click(object sender, System.EventArgs e)
		{
			// An empty name ends the response after the alert, so no blank diner is saved.
			if(TextBox1.Text=="")
			{
				Response.Write("<script language='javascript'>alert('对不起，您还没有输入食客的名字！');history.back();</script>");
				Response.End();
			}
			string[] group_colum={"userid","user_name"};
			string[] group_values={Request.Cookies["username"].Value,TextBox1.Text};
			db2.AddRow(group_colum,group_values,"user_group","id");
			// Page_Load bound the list before this handler ran. The redirect reloads the list so
			// that it includes the new diner.
			Response.Redirect("./user_index.aspx?action=edit_users&#rong");
		}
	}
}
