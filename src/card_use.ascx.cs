/*
 * Redeems a prepaid card for the signed-in user. Button1_Click checks the card number (TextBox1)
 * and password (TextBox2), looks the card up in cards_tab, claims it, and then adds its value to
 * the user's balance in users_tab. The claim is a conditional update that matches only while
 * use_user still holds the unused marker, and the balance is raised only after that update
 * succeeds. The user name and store come from request cookies, and the u_money cookie is rewritten
 * to match. Every outcome is reported to the browser with a written script alert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace solneren
{
	/// <summary>
	///		card_use 的摘要说明。
	/// </summary>
	public class card_use : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{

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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void TextBox1_TextChanged(object sender, System.EventArgs e)
		{

		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// An empty field writes an alert that steps back in history and ends the response, so
			// no query runs.
			if((TextBox1.Text=="")||(TextBox2.Text==""))
			{
			 Response.Write("<script language='javascript'>alert('卡号或密码有一个为空！请填写完整');history.back();</script>");
				Response.End();
		   }
			
			// A single quote in either field is refused the same way, before any connection is
			// opened.
			if(TextBox1.Text.IndexOf("'")>=0||TextBox2.Text.IndexOf("'")>=0)
			{
				Response.Write("<script language='javascript'>alert('输入的内容含有非法字符，“单引号”');history.back();</script>");
				Response.End();
			}
			

		
			OleDbConnection mycn;
			string sql;
			OleDbCommand mycm;
			OleDbDataReader DR;
			
			mycn=db2.CreateConnection();			
			mycn.Open();
			
						
            // OleDb binds ? placeholders by position, not by the @ names, so the two Add calls
            // must stay in card_num, card_pwd order.
            sql="Select id,card_cb,use_user From cards_tab where  card_num=? and card_pwd=?";
			mycm=new OleDbCommand(sql,mycn);
			mycm.Parameters.Add(new OleDbParameter("@card_num",TextBox1.Text));
			mycm.Parameters.Add(new OleDbParameter("@card_pwd",TextBox2.Text));
			DR=mycm.ExecuteReader();
			if (!(DR.Read()))
			{
				DR.Close();
				Response.Write("<script language='javascript'>alert('卡号或密码错误!');history.go(-1);</script>");
			 
			}
			else
			{
				// Column 2 is use_user; any value other than the unused marker ends the response
				// here, before the card value is read.
				if(DR.GetString(2)!="未使用")
				{
				Response.Write("<script language='javascript'>alert('此卡已被使用，不能再次充值!');history.go(-1);</script>");
				DR.Close();
				mycn.Close();
				Response.End();
				}
				
				int id=DR.GetInt32(0);
				// Column 1, card_cb, is the card's value. For example, a card_cb of 50 later adds
				// 50 to u_money.
				int u_money=Convert.ToInt32(DR.GetValue(1));
				
				DR.Close();
				
				//先把卡标记为已使用，只有还“未使用”的卡才会被标记（同时充值同一张卡只有一次成功），标记成功后才充值
			    sql="update cards_tab set use_user=?,use_store=?,use_time=now() where id="+id+" and use_user='未使用'";
				OleDbCommand mycm3=new OleDbCommand(sql,mycn);
				// Parameters are added in the same order as the two ? marks: use_user first, then
				// use_store.
				mycm3.Parameters.Add(new OleDbParameter("@use_user",Request.Cookies["username"].Value));
				mycm3.Parameters.Add(new OleDbParameter("@use_store",Request.Cookies["store_name"]==null?"":Request.Cookies["store_name"].Value));//没有所属分店时为空
				// The read above and this update are separate steps. Zero affected rows means the
				// card no longer matched as unused, so the response ends before any money is
				// added.
				if(mycm3.ExecuteNonQuery()==0)
				{
					Response.Write("<script language='javascript'>alert('此卡已被使用，不能再次充值!');history.go(-1);</script>");
					mycn.Close();
					Response.End();
				}
				
				// The card value is an int spliced into the SQL text; the username is the only
				// bound parameter.
				sql="update users_tab set u_money=(u_money+"+u_money+") where username=?";
				OleDbCommand mycm2=new OleDbCommand(sql,mycn);
				mycm2.Parameters.Add(new OleDbParameter("@username",Request.Cookies["username"].Value));
				mycm2.ExecuteNonQuery();
				
	
				// The cookie balance is old cookie value plus card value, not re-read from
				// users_tab. For example, a cookie of 100 and a card of 50 gives 150.
				Response.Cookies["u_money"].Value=Convert.ToString(Convert.ToInt32(Request.Cookies["u_money"].Value)+u_money);
				
				Response.Write("<script language='javascript'>alert('充值成功完成!!');window.location.href='./user_index.aspx?action=card_use&#rongrong';</script>");
			}
				// Reached on the not-found path and after success; the early exits above close the
				// connection themselves before ending the response.
				mycn.Close();
			}
		}
	}
