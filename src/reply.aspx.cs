/*
 * Lets a visitor whose GuestBookAdmin cookie is "yes" answer one message in the Content table,
 * chosen by the id query value. On the first load it shows the author and text of the message and
 * puts any stored reply into the text box. The id is copied into a label so that the click handler
 * can read it back on postback. The Reply button stores the reply text and the current time, sets
 * IsReplyed, and redirects to news.aspx?action=ly.
 */
namespace solneren
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;

	public class reply : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lbUserName;
		protected System.Web.UI.WebControls.Label lbContent;
		protected System.Web.UI.WebControls.Label lbMessageID;
		protected System.Web.UI.WebControls.TextBox txtContent;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Button btnReply;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// When the cookie is absent, a "no" cookie is created and added to the request
			// collection, so the Value read on the next line has an object to read from.
			if(Request.Cookies["GuestBookAdmin"] == null) { Response.Cookies["GuestBookAdmin"].Value = "no"; Request.Cookies.Add(Response.Cookies["GuestBookAdmin"]); }
			if(Request.Cookies["GuestBookAdmin"].Value != "yes")
			{
				Response.Write("<script>alert('对不起，您没有权限！');history.back();</script>");
				// Response.End stops the request after the alert script, so nothing below runs
				// unless the cookie says "yes".
				Response.End();
			}
			// Runs on postbacks too, so the label is filled again from the query string on every
			// request.
			string id = Request.QueryString["id"].ToString();
			lbMessageID.Text = id;
			if(!IsPostBack)
			{
				OleDbConnection myConnection = db2.CreateConnection();
				myConnection.Open();
				try
				{
					OleDbCommand myCommand = new OleDbCommand("Select UserName,Content,ReplyContent From Content Where ID = @MessageID",myConnection);
					myCommand.Parameters.Add(new OleDbParameter("@MessageID",OleDbType.Integer));
					myCommand.Parameters["@MessageID"].Value = id;
					OleDbDataReader myReader = myCommand.ExecuteReader();
					if(myReader.Read())
					{
						lbUserName.Text = myReader[0].ToString();
						// Stored line breaks become <br> tags so that the message keeps its lines
						// inside the label.
						lbContent.Text = myReader[1].ToString().Replace("\r\n","<br>");
						txtContent.Text = myReader[2].ToString();
						myReader.Close();
						myConnection.Close();
					}
					else
					{
						myReader.Close();
						myConnection.Close();
						Response.Write("<script>alert('参数错误!');history.back();</script>");
						Response.End();
					}
				}
				catch
				{
					// Any failure during the lookup, such as an id that cannot be used as an
					// integer, produces the same alert as an id with no matching row.
					myConnection.Close();
					Response.Write("<script>alert('参数错误!');history.back();</script>");
					Response.End();
				}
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
			this.btnReply.Click += new System.EventHandler(this.btnReply_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void btnReply_Click(object sender, System.EventArgs e)
		{
			OleDbConnection myConnection = db2.CreateConnection();
			myConnection.Open();
			OleDbCommand myCommand = new OleDbCommand("Update Content Set IsReplyed = true,ReplyTime = @ReplyTime,ReplyContent = @ReplyContent Where ID = @MessageID",myConnection);
			myCommand.Parameters.Add(new OleDbParameter("@ReplyTime",OleDbType.Date,8));
			myCommand.Parameters["@ReplyTime"].Value =  DateTime.Now;
			myCommand.Parameters.Add(new OleDbParameter("@ReplyContent",OleDbType.LongVarChar));
			myCommand.Parameters["@ReplyContent"].Value = txtContent.Text;
			myCommand.Parameters.Add(new OleDbParameter("@MessageID",OleDbType.BigInt));
			// Reads the id back from the label that Page_Load filled; Convert.ToInt32 throws if
			// the text is not numeric.
			myCommand.Parameters["@MessageID"].Value = Convert.ToInt32(lbMessageID.Text);
			myCommand.ExecuteNonQuery();
			myConnection.Close();
			Response.Redirect("./news.aspx?action=ly");
		}
	}
}
