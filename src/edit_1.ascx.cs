/*
 * Lets a logged-in user edit their profile. The first load reads the user's users_tab row, named
 * by the username cookie, into the text boxes and keeps its id in the id_str cookie. It also fills
 * DropDownList1 with cities and DropDownList2 with roads from add_tab. Changing either list looks
 * up the store for the chosen city and road and shows it in Label2. ImageButton2 saves the real
 * name, phone, city, road, address and store through db2.updateRow, keyed by id_str, and copies
 * the store into the store_name cookie.
 */
namespace solneren
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Collections;
    /// <summary>
    /// edit_1 的摘要说明。
    /// </summary>
    public class edit_1 : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.DropDownList DropDownList1;
        protected System.Web.UI.WebControls.DropDownList DropDownList2;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.TextBox TextBox5;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.ImageButton ImageButton2;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        protected System.Web.UI.WebControls.Label Label1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // A missing username cookie, or the value no, means the visitor is not logged in and
            // is sent to index.aspx.
            if (Request.Cookies["username"] == null || Request.Cookies["username"].Value == "no")
            {
                Response.Write("<script language='javascript'>" +
                    "alert('您还“没有登陆”，请先登陆!')" +
                    "</script>");
                Response.Redirect("./index.aspx");
                Response.End();
            }
            if (!IsPostBack)
            {
                OleDbConnection myConnection = db2.CreateConnection();
                myConnection.Open();
                string mycmd;
                string i_user = Request.Cookies["username"].Value;
                // OleDb binds ? placeholders by position, so parameters must be added in the order
                // of the ? marks; the names given are only labels.
                mycmd = "select * from users_tab where username=?";//带条件筛选
                System.Data.OleDb.OleDbDataAdapter myDataadapter = new System.Data.OleDb.OleDbDataAdapter(mycmd, myConnection);
                myDataadapter.SelectCommand.Parameters.AddWithValue("@username", i_user);
                DataSet myDataset = new DataSet();
                myDataadapter.Fill(myDataset, "rong");
                DataTable mydataTable = myDataset.Tables["rong"];
                // Columns are read by position in users_tab: 13 is the store shown in Label2, 7
                // the real name, 3 the phone, 4 the address and 0 the id. Reordering the table's
                // columns shifts these values, and Rows[0] requires a row for this user.
                Label2.Text = mydataTable.Rows[0].ItemArray[13].ToString();
                Label1.Text = i_user;
                TextBox1.Text = mydataTable.Rows[0].ItemArray[7].ToString();//真名
                TextBox2.Text = mydataTable.Rows[0].ItemArray[3].ToString();//电话
                TextBox5.Text = mydataTable.Rows[0].ItemArray[4].ToString();//地址
                // The id saved here is the key that ImageButton2_Click passes to updateRow on
                // postback, so saving depends on this first load.
                Response.Cookies["id_str"].Value = mydataTable.Rows[0].ItemArray[0].ToString();
                // Rows whose city equals their road and whose i_class is 已有分店 supply the city
                // list; column 1 holds the city name.
                mycmd = "select * from add_tab where add_city=add_road and i_class='已有分店' ";//带条件筛选
                System.Data.OleDb.OleDbDataAdapter myDataadapter2 = new System.Data.OleDb.OleDbDataAdapter(mycmd, myConnection);
                myDataadapter2.Fill(myDataset, "rong2");
                DataTable mydataTable2 = myDataset.Tables["rong2"];
                ArrayList array_c = new ArrayList();
                // The user's current city goes first, so it is the default selection; it may
                // appear again among the rows added below.
                array_c.Add(mydataTable.Rows[0]["u_city"].ToString());
                for (int i = 0; i < mydataTable2.Rows.Count; i++) array_c.Add(mydataTable2.Rows[i].ItemArray[1]);
                DropDownList1.DataSource = array_c;
                DropDownList1.DataBind();
                //加载地址
                mycmd = "select * from add_tab where add_city<>add_road and i_class is not null and i_class<>'' and add_city=?";//带条件筛选
                System.Data.OleDb.OleDbDataAdapter myDataadapter3 = new System.Data.OleDb.OleDbDataAdapter(mycmd, myConnection);
                // Roads are filtered by the city in column 11 of the user row, and the user's
                // current road again heads the list; column 2 of add_tab holds the road.
                myDataadapter3.SelectCommand.Parameters.AddWithValue("@add_city", mydataTable.Rows[0].ItemArray[11].ToString());
                myDataadapter3.Fill(myDataset, "rong1");
                DataTable mydataTable1 = myDataset.Tables["rong1"];
                ArrayList array_a = new ArrayList();
                array_a.Add(mydataTable.Rows[0]["u_road"].ToString());
                for (int i = 0; i < mydataTable1.Rows.Count; i++) array_a.Add(mydataTable1.Rows[i].ItemArray[2]);
                DropDownList2.DataSource = array_a;
                DropDownList2.DataBind();
                myConnection.Close();
            }
        }

        #region Web 窗体设计器生成的代码

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.DropDownList1.SelectedIndexChanged += new System.EventHandler(this.DropDownList1_SelectedIndexChanged);
            this.DropDownList2.SelectedIndexChanged += new System.EventHandler(this.DropDownList2_SelectedIndexChanged);
            this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
            this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion

        private void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            OleDbConnection myConnection = db2.CreateConnection();
            myConnection.Open();
            // Replaces the road list with the roads of the newly chosen city; unlike the first
            // load, the user's saved road is not added.
            string mycmd = "select * from add_tab where add_city<>add_road and i_class<>'' and i_class is not null and add_city=?";//带条件筛选
            System.Data.OleDb.OleDbDataAdapter myDataadapter3 = new System.Data.OleDb.OleDbDataAdapter(mycmd, myConnection);
            myDataadapter3.SelectCommand.Parameters.AddWithValue("@add_city", this.DropDownList1.SelectedItem.Text);
            DataSet myDataset = new DataSet();
            myDataadapter3.Fill(myDataset, "rong1");
            DataTable mydataTable1 = myDataset.Tables["rong1"];
            System.Collections.ArrayList mylist = new System.Collections.ArrayList();
            for (int i = 0; i < mydataTable1.Rows.Count; i++) mylist.Add(mydataTable1.Rows[i].ItemArray[2]);
            DropDownList2.DataSource = mylist;
            DropDownList2.DataBind();
            //加载地址
            mycmd = "select * from add_tab where add_city=? and add_road=?";
            System.Data.OleDb.OleDbDataAdapter myDataadapter2 = new System.Data.OleDb.OleDbDataAdapter(mycmd, myConnection);
            myDataadapter2.SelectCommand.Parameters.AddWithValue("@add_city", DropDownList1.SelectedItem.Text);
            // Label2 shows the store for the new city's first road, which is the road
            // DropDownList2 now selects. For a city with no roads, the lookup uses an empty road,
            // finds nothing, and Label2 is cleared.
            myDataadapter2.SelectCommand.Parameters.AddWithValue("@add_road", mydataTable1.Rows.Count != 0 ? mydataTable1.Rows[0].ItemArray[2].ToString() : "");//该城市没有供应的地区时为空
            myDataadapter2.Fill(myDataset, "rong2");
            DataTable mydataTable2 = myDataset.Tables["rong2"];
            // Column 3 of add_tab holds the store name.
            Label2.Text = mydataTable2.Rows.Count != 0 ? mydataTable2.Rows[0].ItemArray[3].ToString() : "";//没有分店供应
            myConnection.Close();
        }

        private void DropDownList2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            OleDbConnection myConnection = db2.CreateConnection();
            myConnection.Open();
            string mycmd = "select * from add_tab where add_city=? and add_road=?";
            System.Data.OleDb.OleDbDataAdapter myDataadapter2 = new System.Data.OleDb.OleDbDataAdapter(mycmd, myConnection);
            myDataadapter2.SelectCommand.Parameters.AddWithValue("@add_city", DropDownList1.SelectedItem.Text);
            myDataadapter2.SelectCommand.Parameters.AddWithValue("@add_road", DropDownList2.SelectedItem.Text);
            DataSet myDataset = new DataSet();
            myDataadapter2.Fill(myDataset, "rong1");
            DataTable mydataTable2 = myDataset.Tables["rong1"];
            // Does the same store lookup for the exact city and road chosen.
            Label2.Text = mydataTable2.Rows.Count != 0 ? mydataTable2.Rows[0].ItemArray[3].ToString() : "";//没有分店供应
            myConnection.Close();
        }

        private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string[] columns_array = { "u_intrue", "u_tel", "u_city", "u_road", "u_add", "store_name" };
            // Values pair with columns_array by index. DropDownList2 is bound to plain strings, so
            // its SelectedValue equals its text.
            string[] columnvalue_array = { TextBox1.Text.ToString(), TextBox2.Text.ToString(), DropDownList1.SelectedItem.Text,
             DropDownList2.SelectedValue,TextBox5.Text,Label2.Text };
            string mcookies = Request.Cookies["id_str"].Value;
            if (db2.updateRow(columns_array, columnvalue_array, "users_tab", "id", mcookies))
            {
                Response.Write("<script language='javascript'>" +
                    "alert('资料修改“成功”！')" +
                    "</script>");
            }
            // The cookie gets the store name shown after the update; lei_fun in drink_list
            // compares each item's store list against it.
            Response.Cookies["store_name"].Value = Label2.Text;
        }

        private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Goes to user_index.aspx?action=edit without saving; #rong is a page anchor.
            Response.Redirect("./user_index.aspx?action=edit&#rong");
        }
    }
}
