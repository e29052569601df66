/*
 * Searches news_tab instead of the product table: it loads search.ascx, selects rows whose
 * news_lei equals the "lei" query value and whose news_name contains "search_str", and binds them
 * to Repeater1. An empty result shows an alert and sends the browser back. temp_fun1 fits a title
 * to a fixed byte width, and temp_fun2 formats a date in brackets; both are public so per-row
 * output can use them.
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

    public class lei_56 : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
        protected System.Web.UI.WebControls.Repeater Repeater1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PlaceHolder1.Controls.Clear();
            // Clearing first keeps a single search control in the placeholder.
            PlaceHolder1.Controls.Add(LoadControl("search.ascx"));

            OleDbConnection myconn=db2.CreateConnection();
            myconn.Open();
            string mycommand;
            // The "?" markers are positional, so the lei value must be added before the name
            // pattern. Either missing query value makes ToString throw.
            mycommand="select * from news_tab where news_lei=? and news_name like ? ";
            OleDbDataAdapter mydataAdapter=new OleDbDataAdapter(mycommand,myconn);
            mydataAdapter.SelectCommand.Parameters.AddWithValue("@news_lei",Request.QueryString["lei"].ToString());
            mydataAdapter.SelectCommand.Parameters.AddWithValue("@news_name","%"+Request.QueryString["search_str"].ToString()+"%");
            DataSet myDataset=new DataSet();
            mydataAdapter.Fill(myDataset,"rong");
            // No rows: the alert is written, the connection is closed and Response.End stops the
            // request before binding.
            if(myDataset.Tables["rong"].Rows.Count==0)
            {
                Response.Write("<script language='javascript'>alert('您要查找的内容“没有找到”');history.back()</script>");
                myconn.Close();
                Response.End();
            }
            Repeater1.DataSource=myDataset.Tables["rong"].DefaultView;
            Repeater1.DataBind();
            myconn.Close();
        }

        /// <summary>
        /// Fixes the title to temp_len bytes in code page 936, where CJK characters take two bytes.
        /// It first cuts a longer title to temp_len/2-1 characters, then pads with dots up to
        /// temp_len bytes. With temp_len 20, the 3-byte "ABC" gets 17 dots; a 15-character CJK
        /// title is cut to 9 characters (18 bytes) and then gets 2 dots.
        /// </summary>
        public string temp_fun1(string temp_str,int temp_len)
        {
            Byte[] temp_bytes;
                temp_bytes=System.Text.Encoding.GetEncoding(936).GetBytes(temp_str);
            int temp_count=temp_bytes.Length;
            if(temp_count>temp_len)
                temp_str=temp_str.Substring(0,Convert.ToInt32(temp_len/2-1));

            // The byte count is taken again because the cut may have changed it.
            temp_bytes=System.Text.Encoding.GetEncoding(936).GetBytes(temp_str);
            temp_count=temp_bytes.Length;
            if(temp_count<temp_len)
            {
                // temp_len is reused as the number of dots still needed.
                temp_len-=temp_count;
                for(int i=0;i<temp_len;i++)
                    temp_str+=".";
            }
            return temp_str;
        }

        /// <summary>
        /// Month and day are not zero-padded, so March 5 of a year shows as "[year-3-5]".
        /// </summary>
        public string temp_fun2(DateTime temp_dt)
        {
            string temp_str="["+(temp_dt.Year)+"-"+(temp_dt.Month)+"-"+(temp_dt.Day)+"]";
            return temp_str;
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
