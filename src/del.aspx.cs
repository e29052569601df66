/*
 * Deletes one record of the Content table, named by the id query value, for callers whose
 * GuestBookAdmin cookie is yes. Afterwards it returns the browser to the referring page or, when
 * there is no referrer, to news.aspx?action=ly.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace solneren
{
	/// <summary>
	/// del 的摘要说明。
	/// </summary>
	public class del : System.Web.UI.Page
	{
		

		private void Page_Load(object sender, System.EventArgs e)
		{
						//权限验证
				if(Request.Cookies["GuestBookAdmin"]==null)
					{ Response.Cookies["GuestBookAdmin"].Value="no"; Request.Cookies.Add(Response.Cookies["GuestBookAdmin"]); }
				// A missing cookie has just been created as no and copied into the request
				// collection, so this reads no rather than null. Any value but yes gets an alert,
				// a step back in history, and End.
				if(Request.Cookies["GuestBookAdmin"].Value!="yes")
				{
                    Response.Write("<script>alert('对不起，您没有权限！');history.back();</script>");
                    Response.End();
				}
				//验证结束
				string strId;
				strId=Request.QueryString["id"].ToString();
				// Ids that IsID rejects never reach the database.
				if(!isIdNum.IsID(strId))
                    Response.Redirect("./news.aspx?action=ly");
				else
				{
					//打开数据
                    OleDbConnection myConnection;
					myConnection=db2.CreateConnection();
					myConnection.Open();
				
                    string strSql = "Delete From Content Where ID = @ID";
                    OleDbCommand myCommand = new OleDbCommand(strSql, myConnection);
                    // OleDb binds parameters by position, so the name @ID is only a label; the
                    // string id is passed as a BigInt value.
                    myCommand.Parameters.Add(new OleDbParameter("@ID", System.Data.OleDb.OleDbType.BigInt));
					myCommand.Parameters["@ID"].Value = strId;

					myCommand.ExecuteNonQuery();
					myConnection.Close();
				if(Request.ServerVariables["HTTP_REFERER"] == null)
					Response.Redirect("./news.aspx?action=ly");
				else
					Response.Redirect(Request.ServerVariables["HTTP_REFERER"].ToString());	
				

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
	}
}
