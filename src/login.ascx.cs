/*
 * Logs a user in from two text boxes. ImageButton1_Click rejects empty fields and any single
 * quote, then checks the name and the MD5 hash of the password against users_tab. On a match it
 * reads the user's row again and copies columns into cookies that expire after 20 minutes:
 * username, u_money, u_cent, store_name and user_add. It then sends the browser to
 * user_index.aspx. Other pages use these cookies to show user details and store-specific ordering
 * fields.
 */
namespace solneren
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.Security;

    public class login : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;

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
            this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // If either box is empty, the alert is written and the else branch is skipped, so no
            // database work happens.
            if(TextBox1.Text=="" || TextBox2.Text=="")
            {
                Response.Write("<script language='javascript'>alert('请填写完整!!');history.go(-1);</script>");
            }
            else
            { 
                // Response.End stops the request here, so input with a quote never reaches the
                // query.
                if(TextBox1.Text.IndexOf("'")>=0 || TextBox2.Text.IndexOf("'")>=0)
                {
                    Response.Write("<script language='javascript'>alert('您的用户或密码有非法字符“单引号”!');history.go(-1);</script>");
                    Response.End();
                }
                OleDbConnection myconn=db2.CreateConnection();
                myconn.Open();
                // The password is compared in hashed form: HashPasswordForStoringInConfigFile
                // returns the MD5 digest as an uppercase hex string, so userpwd must be stored in
                // that same format.
                string sqlcom="select * from users_tab where username=? and userpwd=?";
                OleDbCommand mycommand=new OleDbCommand(sqlcom,myconn);
                mycommand.Parameters.AddWithValue("@username",TextBox1.Text);
                mycommand.Parameters.AddWithValue("@userpwd",System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(TextBox2.Text,"md5"));
                OleDbDataReader myread=mycommand.ExecuteReader();
                // Only the presence of a row is tested. The reader is closed before the adapter
                // reuses the same connection, which allows only one open reader.
                if(myread.Read())
                {
                    myread.Close();
                    string xm1;
                    xm1="Select * From users_tab where username=?";
                    OleDbDataAdapter myDataAdapter=new OleDbDataAdapter(xm1,myconn);
                    myDataAdapter.SelectCommand.Parameters.AddWithValue("@username",TextBox1.Text);
                    DataSet myDataSet=new DataSet();
                    // AddWithKey loads the primary-key schema along with the data; the row is then
                    // read from the first returned record.
                    myDataAdapter.MissingSchemaAction=MissingSchemaAction.AddWithKey;
                    myDataAdapter.Fill(myDataSet);
                    DataTable MyDataTable=myDataSet.Tables[0];
                    DataRow row=MyDataTable.Rows[0];

                    // The columns are read by position from "select *", so these indexes (1, 8, 9,
                    // 13, 11, 12, 4) depend on the column order of users_tab.
                    Response.Cookies["username"].Value=row.ItemArray[1].ToString();
                    Response.Cookies["username"].Expires=DateTime.Now.AddMinutes(20);

                    Response.Cookies["u_money"].Value=row.ItemArray[8].ToString();
                    Response.Cookies["u_money"].Expires=DateTime.Now.AddMinutes(20);

                    Response.Cookies["u_cent"].Value=row.ItemArray[9].ToString();
                    Response.Cookies["u_cent"].Expires=DateTime.Now.AddMinutes(20);

                    Response.Cookies["store_name"].Value=row.ItemArray[13].ToString();
                    Response.Cookies["store_name"].Expires=DateTime.Now.AddMinutes(20);

                    // user_add joins three columns with "、" in the order 11, 12, 4.
                    Response.Cookies["user_add"].Value=row.ItemArray[11].ToString()+"、"+row.ItemArray[12].ToString()+"、"+row.ItemArray[4].ToString();
                    Response.Cookies["user_add"].Expires=DateTime.Now.AddMinutes(20);

                    // Each cookie lasts 20 minutes from login and is not renewed here.
                    Response.Write("<script language='javascript'>alert('登陆成功,欢迎光临！');location.href='./user_index.aspx';</script>");
                }
                else
                {
                    // Closing the reader before the next write keeps the connection usable until
                    // it is closed below.
                    myread.Close();
                    Response.Write("<script language='javascript'>alert('用户名或密码错误!!');history.go(-1);</script>");
                }
                myconn.Close();
            }
        }


    }
}
