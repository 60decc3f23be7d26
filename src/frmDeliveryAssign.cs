/*
 * Lets staff assign delivery orders for one business day to a delivery employee, and print one
 * employee's assigned orders. On load it builds a toggle button for each employee passing the
 * staff filter, loads the selected day's cedeliveryassign rows into orderTable, and shows the
 * orders whose WaiterID is -1 as buttons in the upper panel. Choosing an employee sets WaiterID
 * and fills the lower panel with that employee's orders. Clicking an order in either panel calls
 * modify, which changes the in-memory row and the database and then redraws both panels.
 * initdatabase must run before ShowButt, which reads orderTable without a null check.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using MySql.Data.MySqlClient;
using System.Drawing.Printing;

namespace prisatra
{
	public class frmDeliveryAssign : System.Windows.Forms.Form
	{
		/// <summary>
		/// The day's rows, keyed by OrderID; both panels select from it by WaiterID, and modify
		/// edits rows in place so redraws show a move without reloading.
		/// </summary>
		protected System.Data.DataTable orderTable;
		protected System.Data.DataTable InvoiceTable;
		protected System.Data.DataTable IsvoidTable;

		public System.Drawing.Color [] mycolors = new Color [] {Color.GreenYellow, Color.Pink ,Color.Blue,Color.Salmon,Color.DarkTurquoise};
		/// <summary>
		/// Back colour given to every order button in both panels.
		/// </summary>
		public System.Drawing.Color finishedcolor=Color.LightBlue;
		/// <summary>
		/// Staffid of the selected employee; -1 and -2 both mean none selected, with -2 as the
		/// starting value. -1 is also the WaiterID stored for unassigned orders, so ShowButt2
		/// refuses it rather than list unassigned orders as an employee's.
		/// </summary>
		public int WaiterID=-2;
		/// <summary>
		/// 1-based page of the upper (unassigned) panel; PageNum2 pages the lower panel and is
		/// reset to 1 whenever an employee is chosen.
		/// </summary>
		protected int  PageNum=1;
		protected int  PageNum2=1;


		private System.Windows.Forms.GroupBox gbEmployee;
		private System.Windows.Forms.Label lbWaiterName;
		protected System.Windows.Forms.Button btClose;
		public System.Windows.Forms.GroupBox PalOrderList;
		protected System.Windows.Forms.Button bnNextPage;
		protected System.Windows.Forms.Button  btnPrevPage;
		private System.Drawing.Font WaiterFont=new Font("Arial",12,FontStyle.Regular,GraphicsUnit.Point);
		private System.Drawing.Font OrderFont=new Font("Arial",9.5f,FontStyle.Regular,GraphicsUnit.Point);
		protected System.Windows.Forms.Button btNextPage;
		protected System.Windows.Forms.Button  btPrevPage;
		public System.Windows.Forms.GroupBox PalOrderList2;
		internal System.Windows.Forms.Label lbOrderInfo;
		internal System.Windows.Forms.Label lbOrderInfo2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.MonthCalendar mc1;
		protected System.Windows.Forms.Button button1;
		private System.Windows.Forms.ListBox listBox1;

		private System.ComponentModel.IContainer components=null;

		public frmDeliveryAssign()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The radio button's Name holds the staffid written by addEMbtn. The employee table is
		/// loaded on demand if empty, then Rows.Find looks the employee up by the table's primary
		/// key to show the name.
		/// </summary>
		void Mybuton_click(object sender, EventArgs e)
		{
			WaiterID = int.Parse(((RadioButton)sender).Name);
			if (CNN.emdatatable.Rows.Count == 0) 
			{
				IDbConnection conn = CNN.InitDB(CNN.connStr);
				CNN.loadEMtable(ref conn);

				conn.Close();
			}
			DataRow em = CNN.emdatatable.Rows.Find(WaiterID);
			if (em != null)
			{
				lbWaiterName.Text=em["fname"].ToString()+" "+em["lname"].ToString();
			}

			// A newly chosen employee may have fewer orders than the page last shown, so the lower
			// panel starts again at page 1.
			PageNum2=1;
			ShowButt2(PageNum2);

		}

		/// <summary>
		/// Buttons in one group box are mutually exclusive, so checking one unchecks the previous
		/// one and this handler runs for both: the checked button turns white and the other turns
		/// pink.
		/// </summary>
		void Mybuton_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton bn=((RadioButton)sender);
			if (bn.Checked)
			{
				bn.BackColor=Color.White;
			}
			else
			{
				bn.BackColor=Color.LightPink;
			}
		}

		// create buttons
		protected void addEMbtn(DataView dv, int i, int index)
		{
			// Up to 15 employees (five rows of three) use a fixed 95 px height; above that the
			// group height is shared among the rows. Example: 18 employees in a 571 px box give
			// (18+2)/3 = 6 rows, 571/6 = 95, minus 10 = 85 px. The column comes from the placement
			// counter index, the row from the view position i.
			int height=95;
			if (dv.Count>15)
				height=gbEmployee.Height / ((dv.Count + 2) / 3)-10;


			DataRowView row = dv[i];
			int left = 5 + (index % 3) * 105;
			int top = 20 + Convert.ToInt32(Math.Floor(i / (float)3) * height);
			int staid = Convert.ToInt32(row["staffid"].ToString());
			int role = Convert.ToInt32(row["role"].ToString());
			string name = row["fname"].ToString() + " " + row["lname"].ToString();
			RadioButton mybuton = new RadioButton();
			// The staffid is stored in Name so Mybuton_click can parse it back.
			mybuton.Name = staid.ToString();
			mybuton.Text = name;
			mybuton.Location = new Point(left, top);
			mybuton.Size = new Size(100, height - 5);
			mybuton.Appearance = Appearance.Button;
			mybuton.Font = WaiterFont;
			mybuton.FlatStyle = FlatStyle.Flat;
			mybuton.TabIndex = i;
			// Employees with an end date are shown gray, current ones pink; Mybuton_CheckedChanged
			// later overwrites either colour.
			if(row["enddate"]== DBNull.Value)
			{
				mybuton.BackColor = Color.LightPink;
			}
			else
			{
				mybuton.BackColor = Color.Gray;
			}
			gbEmployee.Controls.Add(mybuton);

			mybuton.Click += new System.EventHandler(Mybuton_click);
			mybuton.CheckedChanged+=new EventHandler(Mybuton_CheckedChanged);
		}


		/// <summary>
		/// Setting RowFilter replaces the filter given to the DataView constructor, so the argument
		/// decides which employees appear; the view stays sorted by Fname. Old buttons are cleared
		/// before new ones are added.
		/// </summary>
		protected void showembun(string filter)
		{
			if (CNN.emdatatable.Rows.Count == 0) 
			{
				IDbConnection conn = CNN.InitDB(CNN.connStr);
				CNN.loadEMtable(ref conn);

				conn.Close();
			}
			
			DataView allstaff = new DataView(CNN.emdatatable, "role=2 and enddate is null", "Fname", DataViewRowState.CurrentRows);

			allstaff.RowFilter = filter;
			gbEmployee.Controls.Clear();
			// -1 means no staffID 0 / role 0 row was found, so the second loop skips nothing. That
			// row can only match if the filter admits role 0.
			int zeroindex=-1;
			int count=0;
			//先找0
			for(int i=0;i<=allstaff.Count-1;i++)
			{
				DataRowView row=allstaff[i];
				int staid=Convert.ToInt32(row["staffID"]);
				int role = Convert.ToInt32(row["role"]);
				if(role==0&&staid==0)
				{
					zeroindex=i;
					addEMbtn(allstaff, i, count);
					count++;
					break;
				}
			}

			for(int i=0;i<=allstaff.Count-1;i++)
			{
				if(zeroindex==i)
					continue;
				else
				{
					addEMbtn(allstaff, i, count);
					count++;
				}
			}
		}

		/// <summary>
		/// Places the close and paging buttons against the form's right edge and widens the order
		/// panels to fill the space left of them. A caller may set WaiterID before showing the
		/// form, and its name is then shown. The lower panel is not drawn here, so it stays empty
		/// until an employee is clicked.
		/// </summary>
		private void frmDeliveryAssign_Load(object sender, System.EventArgs e)
		{
			btClose.Left = this.Width - btClose.Width -20;
			btnPrevPage.Left=this.Width - btnPrevPage.Width - 20;
			bnNextPage.Left=this.Width - bnNextPage.Width - 20;
			PalOrderList.Width=this.Width- gbEmployee.Width-btnPrevPage.Width-45;
			btPrevPage.Left = btnPrevPage.Left;
			btNextPage.Left = bnNextPage.Left;
			PalOrderList2.Width=PalOrderList.Width;


			lbWaiterName.Text = "Please Select Waiter !";
			if (WaiterID != -1 && WaiterID != -2)
			{
				if (CNN.emdatatable.Rows.Count == 0) 
				{
					IDbConnection conn = CNN.InitDB(CNN.connStr);
					CNN.loadEMtable(ref conn);

					conn.Close();
				}
				DataRow em = CNN.emdatatable.Rows.Find(WaiterID);
				if (em != null)
				{
					lbWaiterName.Text=em["fname"].ToString()+" "+em["lname"].ToString();
				}
			}

			
			// Order matters: ShowButt reads orderTable, which initdatabase fills.
			showembun(staffFilter());
			initdatabase();
			ShowButt(PageNum);

	
			setlang();
			if(CNN.TestInvoice) listBox1.Visible=true;
		}

		/// <summary>
		/// Returns the same expression the DataView in showembun starts with.
		/// </summary>
		private string staffFilter() 
		{
			return " role=2 and enddate is null";
		}

		private void btClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Replaces the English captions set in InitializeComponent when the Chinese flag is on;
		/// the waiter prompt is replaced only while no employee is selected.
		/// </summary>
		private void setlang()
		{
			if (CNN.ChineseLanguage)
			{
				gbEmployee.Text = "员工列表";
				PalOrderList.Text = "订单列表 ( 点击分配 )";
				PalOrderList2.Text = "订单列表 ( 点击取消分配 )";
				label1.Text = "送餐员 :";
				if (WaiterID == -1 || WaiterID == -2) lbWaiterName.Text = "请选择送餐员 !";
				button1.Text = "打印分配单";
				btClose.Text = "关闭";
				btnPrevPage.Text = "上页";
				btPrevPage.Text = "上页";
				bnNextPage.Text = "下页";
				btNextPage.Text = "下页";
			}
		}
		/// <summary>
		/// Builds the SQL condition for the business day on the calendar's SelectionEnd: from 6:00
		/// on that date up to 6:00 the next day. Month and day are unpadded, so 5 March gives
		/// "...-3-5 6:00:00". AddDays(1) rolls the last day of a month over to day 1 of the next
		/// month.
		/// </summary>
		private string filter() 
		{
			string str;
			int m_cutime=6;
			DateTime ss;			
			ss= mc1.SelectionEnd;
			str = "orderdate>='"+
				ss.Year.ToString()+"-"+
				ss.Month.ToString()+"-"+
				ss.Day.ToString()+" "+m_cutime+":00:00' and " +
				" orderdate<' "+
				ss.AddDays(1).Year.ToString()+"-"+
				ss.AddDays(1).Month.ToString()+"-"+
				ss.AddDays(1).Day.ToString()+" "+m_cutime+":00:00' ";
		
			return str;
		}

		/// <summary>
		/// Replaces orderTable with a fresh fill for the selected day. OrderID is made the primary
		/// key.
		/// </summary>
		protected void initdatabase()
		{
			IDbConnection conn= CNN.InitDB(CNN.connStr);
			string sqlstr = "SELECT *  FROM cedeliveryassign   where " + filter() + " order by  TodaysID, OrderID";
			this.orderTable=CNN.TableFill(conn ,sqlstr,null);
			this.orderTable.PrimaryKey=new DataColumn[]{orderTable.Columns["OrderID"] };
			conn.Close();
		}
	
		/// <summary>
		/// Disposing a child removes it from the panel, so disposing Controls[0] until Count is 0
		/// clears every old button. The grid uses 138 px buttons, as many columns as fit, spare
		/// width spread as gaps, and three rows. At 560 px wide and 325 px high: (560-14)/138 = 3
		/// columns, gap (546-414)/3 = 44, height (325-20)/3 = 101, so 9 orders per page and page 2
		/// covers indexes 9 to 17.
		/// </summary>
		protected void ShowButt(int pagenum)
		{
			while (PalOrderList.Controls.Count > 0) PalOrderList.Controls[0].Dispose();
			// With no rows at all it returns before the paging buttons are updated.
			if (orderTable.Rows.Count == 0) { return; }

			// Unassigned orders carry WaiterID -1.
			DataRow[] sourceTable = orderTable.Select(" waiterID = -1 ");
			int btWidth=138;
			int widthcount = (PalOrderList.Width - 14) / btWidth;
			int dis=(PalOrderList.Width-14- btWidth * widthcount) / widthcount;
			int btHeight=(PalOrderList.Height-20)/3;

			int TotalPerPage=widthcount*3;

			int startIndex= (pagenum - 1) * TotalPerPage;
			int endIndex = pagenum * TotalPerPage - 1;
			int count=sourceTable.Length;
			// Next is enabled only when rows exist beyond this page's last index; endIndex is then
			// clamped so the loop stops at the last row.
			if(count > endIndex + 1)
			{
				bnNextPage.Enabled=true;
			}
			else
			{
				bnNextPage.Enabled=false;
			}

			if(endIndex>count-1)
			{
				endIndex=count-1;
			}

			if(pagenum>1)
			{
				btnPrevPage.Enabled=true;
			}
			else
			{
				btnPrevPage.Enabled=false;
			}

			int index = 0;
			for (int j = startIndex; j <= endIndex; j++)
			{
				int left = 7 + (index%widthcount)*(btWidth+dis);
				int top=20+Convert.ToInt32(Math.Floor((index/(float)widthcount))*(btHeight+1));

				DataRow row=  sourceTable[j];
				
				int OrderID = Convert.ToInt32(row["OrderID"].ToString());
				int TodayID = Convert.ToInt32(row["TodaysID"].ToString());

				// assigned
				string waiterName= string.Empty;
				// In this panel the label appears whenever no employee is selected or the selected
				// staffid is 0.
				if (WaiterID == 0 || WaiterID == -1 || WaiterID == -2) waiterName="(No Assign)";

                // The payment method is followed on a new line by the delivery charge, formatted
                // with a dollar sign and two decimals.
                string payment = row["PaymentMethod"].ToString() + "\r\n(dcharge:" + string.Format("{0:$0.00}", Convert.ToDouble(row["dcharge"])) + ")";
				double Amount=Convert.ToDouble(row["Amount"]);
				string strtime=Convert.ToDateTime(row["orderdate"]).ToShortTimeString(); 
				string address = row["Address"].ToString().Trim() + "\r\n";  
				// Configuration flags can drop the address, or drop the amount by rebuilding the
				// text without it.
				if(CNN.DeliveryAssignListAddress==false) {address="";}
				string str = strtime + "[" + TodayID + "] " + string.Format("{0:$0.00}", Amount) + "\r\n" + payment + "\r\n" + address+waiterName;
				if(CNN.DeliveryAssignNoListAmount==true) {str = strtime + "[" + TodayID + "] " + payment + "\r\n" + address+waiterName;}

				Button mybuton = new Button();
				// The button name carries the OrderID, and AssignOrder_click parses it back with
				// int.Parse.
				mybuton.Name = OrderID.ToString();
                mybuton.Text = str;
				mybuton.Location = new Point(left, top);
				mybuton.Size=new Size(btWidth,btHeight);
				mybuton.FlatStyle=FlatStyle.Flat;
				mybuton.TabIndex=index;
				mybuton.BackColor=finishedcolor;
				mybuton.Font=OrderFont;
				PalOrderList.Controls.Add(mybuton);

				mybuton.Click += new System.EventHandler(AssignOrder_click);


				index = index + 1;
				
			}
		}


		/// <summary>
		/// Same layout and paging as ShowButt, but for the selected employee's orders and with
		/// clicks that unassign. It draws nothing when the table is not loaded or no employee is
		/// selected; an employee with no orders still clears the panel.
		/// </summary>
		protected void ShowButt2(int pagenum)
		{
			if (orderTable == null) { return; }
			if (WaiterID == -1 || WaiterID == -2) { return; }

			DataRow[] sourceTable=orderTable.Select(" waiterID = " + WaiterID.ToString());



			int btWidth=138;
			int widthcount = (PalOrderList2.Width - 14) / btWidth;
			int dis=(PalOrderList2.Width-14- btWidth * widthcount) / widthcount;
			int btHeight=(PalOrderList2.Height-20)/3;

			int TotalPerPage=widthcount*3;

			int startIndex= (pagenum - 1) * TotalPerPage;
			int endIndex = pagenum * TotalPerPage - 1;
			int count=sourceTable.Length;
			if(count > endIndex + 1)
			{
				btNextPage.Enabled=true;
			}
			else
			{
				btNextPage.Enabled=false;
			}

			if(endIndex>count-1)
			{
				endIndex=count-1;
			}

			if(pagenum>1)
			{
				btPrevPage.Enabled=true;
			}
			else
			{
				btPrevPage.Enabled=false;
			}

			int index = 0;
			while (PalOrderList2.Controls.Count > 0) PalOrderList2.Controls[0].Dispose();
			for (int j = startIndex; j <= endIndex; j++)
			{
				int left = 7 + (index%widthcount)*(btWidth+dis);
				int top=20+Convert.ToInt32(Math.Floor((index/(float)widthcount))*(btHeight+1));

				DataRow row=  sourceTable[j];
				int OrderID = Convert.ToInt32(row["OrderID"].ToString());
				int TodayID = Convert.ToInt32(row["TodaysID"].ToString());

				// assigned
				string waiterName= string.Empty;
				// The earlier return rules out -1 and -2 here, so the label only appears for
				// staffid 0.
				if (WaiterID == 0 || WaiterID == -1 || WaiterID == -2) waiterName="(No Assign)";

                string payment = row["PaymentMethod"].ToString() + "\r\n(dcharge:" + string.Format("{0:$0.00}", Convert.ToDouble(row["dcharge"])) + ")";
				
				double Amount=Convert.ToDouble(row["Amount"]);
				string strtime=Convert.ToDateTime(row["orderdate"]).ToShortTimeString(); 
				string address = row["address"].ToString().Trim() + "\r\n";  
				if(CNN.DeliveryAssignListAddress==false) {address="";}
				string str = strtime + "[" + TodayID + "] " + string.Format("{0:$0.00}", Amount) + "\r\n" + payment + "\r\n" + address+waiterName;
				if(CNN.DeliveryAssignNoListAmount==true) {str = strtime+ "[" + TodayID + "] "+ payment + "\r\n" + address+waiterName;}

				Button mybuton = new Button();
				mybuton.Name = OrderID.ToString();
				mybuton.Text= str;
				mybuton.Location = new Point(left, top);
				mybuton.Size=new Size(btWidth,btHeight);
				mybuton.FlatStyle=FlatStyle.Flat;
				mybuton.TabIndex=index;
				mybuton.BackColor=finishedcolor;
				mybuton.Font=OrderFont;
				PalOrderList2.Controls.Add(mybuton);
				mybuton.Click += new System.EventHandler(UnassignOrder_click);
				index = index + 1;
				
			}
		}
		/// <summary>
		/// Assigns the clicked order to the selected employee, moving it from the upper to the
		/// lower panel; with no selection it only shows a prompt.
		/// </summary>
		void AssignOrder_click(object sender, EventArgs e)
		{
			if (WaiterID != -1 && WaiterID != -2)
			{
				int orderid = int.Parse(((Button)sender).Name);				

				modify(orderid, WaiterID);
			}
			else
			{
				MessageBox.Show("Please Select Waiter !");
			}

		}
		/// <summary>
		/// Setting WaiterID to -1 puts the order back among the unassigned orders in the upper
		/// panel.
		/// </summary>
		void UnassignOrder_click(object sender, EventArgs e)
		{
			int orderid = int.Parse(((Button)sender).Name);			
			modify(orderid, -1);

		}
		/// <summary>
		/// The in-memory row is changed before the update so both redraws already show the move;
		/// the database update runs on its own connection. Both panels are redrawn at their current
		/// page numbers.
		/// </summary>
		protected void modify(int OrderID, int serverid)
		{
			DataRow select= orderTable.Select("OrderID="  + OrderID)[0];
			select["WaiterID"]=serverid;

			//  Save  to DB
			string myString="update cedeliveryassign set WaiterID =" + serverid + "  where OrderID="+OrderID;
			IDbConnection conn =CNN.InitDB(CNN.connStr);
			CNN.UpdateDB(conn,myString,null);
			conn.Close();

			ShowButt(PageNum);
			ShowButt2(PageNum2);
		}

		/// <summary>
		/// ShowButt enables Next only when more rows exist and Prev only above page 1, which keeps
		/// PageNum within the pages that have orders.
		/// </summary>
		private void bnNextPage_Click(object sender, System.EventArgs e)
		{
			PageNum++;
			ShowButt(PageNum);
		}

		private void btnPrevPage_Click(object sender, System.EventArgs e)
		{
			PageNum--;
			ShowButt(PageNum);
		}

		private void btPrevPage_Click(object sender, System.EventArgs e)
		{
			PageNum2--;
			ShowButt2(PageNum2);
		}

		private void btNextPage_Click(object sender, System.EventArgs e)
		{
			PageNum2++;
			ShowButt2(PageNum2);
		}

		/// <summary>
		/// Reloads the new day and redraws both panels; the page numbers are kept.
		/// </summary>
		private void mc1_DateChanged(object sender, System.Windows.Forms.DateRangeEventArgs e)
		{
			initdatabase();
			ShowButt(PageNum);
			ShowButt2(PageNum2);

		}

		/// <summary>
		/// Needs a selected employee and some control in the lower panel. The report date is the
		/// calendar's SelectionRange.Start as an unpadded year-month-day string, and the empty end
		/// day makes the report a single day.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			if (WaiterID == -1 || WaiterID == -2) 
			{
				MessageBox.Show("Please Select Waiter !");
				return;
			}

			if (PalOrderList2.Controls.Count == 0) 
			{
				MessageBox.Show("Not Found Assign Order for "+lbWaiterName.Text);
				return;
			}

			DateTime sDate=mc1.SelectionRange.Start;
			string strDay = sDate.Year + "-" + sDate.Month + "-" + sDate.Day;
			AssignReport(WaiterID,strDay, "");
			
		}



		/// <summary>
		/// Fills listBox1 with the report text and then prints it; nothing is queried or printed
		/// unless CNN.DeliveryAssign is set. Refresh repaints the form after the list is cleared.
		/// An empty start day means today, and an empty end day means the same day as the start.
		/// </summary>
		private void AssignReport(int iWaiterID,string strDay,string EndDay)
		{
			if (iWaiterID < 0) 
			{
				MessageBox.Show("Please Select Waiter !");
				return;
			}
			listBox1.Items.Clear();
			this.Refresh();
		
			if (strDay == "") { strDay = DateTime.Now.ToString("yyyy-MM-dd"); }
			if (EndDay == "") EndDay = strDay;
			if (CNN.DeliveryAssign)
			{
				// The report window is the business day from 06:00 to 06:00, like the on-screen
				// lists, so an order placed between 00:00 and 06:00 stays with the previous day.
				string DBDay1 = strDay + " 06:00:00";
				DateTime dt = Convert.ToDateTime(strDay);
				dt=dt.AddDays(1);
				string DBDay2 = dt.ToString("yyyy-MM-dd")+ " 06:00:00";
				DBDay1 = DBDay1.Replace("/", "-");
				DBDay2 = DBDay2.Replace("/", "-");
				int i;

				IDbConnection conn = CNN.InitDB(CNN.connStr);
				listBox1.Items.Add(CNN.Restaurant);
				listBox1.Items.Add("Delivery Assign Report");
				if (strDay == EndDay)
				{
					listBox1.Items.Add("Date: "+strDay);	
				}
				else
				{
					listBox1.Items.Add("Date: from: "+strDay);
					listBox1.Items.Add("        To: "+EndDay);
				}
				listBox1.Items.Add("        ");
	
				string WaiterName=CNN.getstaffname(iWaiterID);
				listBox1.Items.Add("Waiter: "+WaiterName);
				listBox1.Items.Add("        ");

				string sqlstr = "";
				sqlstr = "select * from cedeliveryassign " +
					"   where WaiterID=" + iWaiterID +
					" and   Orderdate >='" + DBDay1 +
					"' and Orderdate <'" + DBDay2 + "' Order by TodaysID";
				DataTable dTable;
				dTable = CNN.TableFill(conn, sqlstr, null);
				double Total = 0;
				double Total_Tax = 0;
				double Total_Tips = 0;
				if (dTable.Rows.Count > 0)
				{
					// Each row is ID#, payment type, amount and time, with TodaysID and payment
					// passed through CNN.rdstr at widths 4 and 6. Amount, Tax and Tips are summed
					// for the totals lines.
					listBox1.Items.Add("ID# PayType Amount Time");
					for(i=0;i<dTable.Rows.Count;i++)
					{
						DateTime dd;
						dd=Convert.ToDateTime(dTable.Rows[i]["OrderDate"].ToString());
						// The minute is padded to two digits and the hour is not, e.g. 9:05 or
						// 14:30.
						string str1 = CNN.rdstr(dTable.Rows[i]["TodaysID"].ToString().Trim() + "#", 4) +
							CNN.rdstr(dTable.Rows[i]["PaymentMethod"].ToString().Trim(), 6) +
							" " + CNN.StringFormat(Convert.ToDouble(dTable.Rows[i]["Amount"]), "0.00") +
							" " + dd.Hour + ":" + (dd.Minute > 9 ? dd.Minute.ToString() : "0" + dd.Minute.ToString());
						listBox1.Items.Add(str1);
						Total +=Convert.ToDouble(dTable.Rows[i]["Amount"]);
						Total_Tax +=Convert.ToDouble(dTable.Rows[i]["Tax"]);
						Total_Tips +=Convert.ToDouble(dTable.Rows[i]["Tips"]);
					}
					listBox1.Items.Add(" ");
					listBox1.Items.Add("Total:"+CNN.StringFormat(Total,"0.00").Trim()
						+" Item:"+dTable.Rows.Count.ToString().Trim());
					listBox1.Items.Add("Tax:"+CNN.StringFormat(Total_Tax,"0.00").Trim()
						+"  Tips:"+CNN.StringFormat(Total_Tips,"0.00").Trim());
				}
				else
				{
					// With no rows, the queried window bounds are listed so the empty result can
					// be checked.
					listBox1.Items.Add("No Delivery Assign Data");
					listBox1.Items.Add("Start:" + DBDay1 + "  End:" + DBDay2);
				}
				conn.Close();
				PrinterWaiterReport();
			}
		}
		/// <summary>
		/// Prints to the printer of the first CNN.printers row whose ispackage is '1'. Print raises
		/// PrintPage, which draws the listBox1 lines.
		/// </summary>
		private void PrinterWaiterReport() 
		{
			var Document1 = new PrintDocument();
			DataRow[] myprinter=CNN.printers.Select("ispackage = '1'");
			var PrintName= myprinter[0]["printername"].ToString().Trim();
			Document1.PrinterSettings.PrinterName = PrintName;
			Document1.PrintPage += new PrintPageEventHandler (this.PrintPageReport);
			Document1.Print();

		}
		/// <summary>
		/// The whole report is drawn on one page.
		/// </summary>
		private void PrintPageReport(object sender, PrintPageEventArgs e) 
		{
			System.Drawing.Graphics g = e.Graphics;

			PaintReport(g);
			e.HasMorePages=false; 
		}


		private void PaintReport(System.Drawing.Graphics g) 
		{
			
			// Fonts are rebuilt on every print so a change to CNN.PrintFontSize takes effect
			// without reopening the form. The previous fonts are disposed first.
			menuFont.Dispose();
			menuattribFont.Dispose();
			menuFont=CNN.menuFont();
			menuattribFont=CNN.menuattribFont();
			setPrintFont();
			// Coordinates are in points. Each non-blank line takes adfont's height times the line
			// count CNN.strLinenum gives it, and blank lines take no space at all.
			System.Drawing.RectangleF printA;
			g.PageUnit=System.Drawing.GraphicsUnit.Point;
			float ypos=15;
			string prnstr=string.Empty;

			// Items are copied into a string array, which works because AssignReport adds only
			// strings.
			string[] str = new string[listBox1.Items.Count];
			listBox1.Items.CopyTo(str,0);

			for (int i1 = 0; i1 < str.Length; i1++)
			{
				prnstr = str[i1];

				if (prnstr.Trim().Length > 0)
				{
					float ff = adfont.GetHeight(g) * CNN.strLinenum(prnstr);
					printA = new System.Drawing.RectangleF(0, ypos, CNN.intPrintAreaWidth, ypos + ff);
					g.DrawString(prnstr, adfont, System.Drawing.Brushes.Black, printA, fmt);
					ypos += ff;
				}
			}
		}

		/// <summary>
		/// These fonts are static, so every instance of the form shares them. setPrintFont disposes
		/// and recreates five of them from CNN.PrintFontSize, and PaintReport draws with adfont.
		/// </summary>
		private static System.Drawing.Font cufntB=new System.Drawing.Font("GulimChe",12f,System.Drawing.FontStyle.Bold);
		private static System.Drawing.Font adfont=new System.Drawing.Font("GulimChe",14f,System.Drawing.FontStyle.Regular);
		private static System.Drawing.Font titlefont=new System.Drawing.Font("GulimChe",14f,System.Drawing.FontStyle.Bold);
		private static System.Drawing.Font titleheadfont=new System.Drawing.Font("Tw Cen MT",14f,System.Drawing.FontStyle.Bold);
		private static System.Drawing.Font cufnt=new System.Drawing.Font("GulimChe",12f);
		/// <summary>
		/// LineLimit makes DrawString show only whole lines that fit in the layout rectangle.
		/// </summary>
		private static System.Drawing.StringFormat fmt=new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.LineLimit);
		private static System.Drawing.Font menuFont=new System.Drawing.Font("GulimChe",14f,System.Drawing.FontStyle.Regular);
		private static System.Drawing.Font CmenuFont=new System.Drawing.Font("GulimChe",14f,System.Drawing.FontStyle.Regular);
		private static System.Drawing.Font menuattribFont=new System.Drawing.Font("GulimChe",12f,System.Drawing.FontStyle.Italic);

		/// <summary>
		/// cufntB and cufnt are made 2 points smaller than CNN.PrintFontSize; the other three use
		/// it as is.
		/// </summary>
		private void setPrintFont()
		{
			cufntB.Dispose();
			adfont.Dispose();
			titlefont.Dispose();
			titleheadfont.Dispose();
			cufnt.Dispose();

			cufntB=new System.Drawing.Font("GulimChe",CNN.PrintFontSize -2,System.Drawing.FontStyle.Bold);
			adfont=new System.Drawing.Font("GulimChe",CNN.PrintFontSize,System.Drawing.FontStyle.Regular);
			titlefont=new System.Drawing.Font("GulimChe",CNN.PrintFontSize,System.Drawing.FontStyle.Bold);
			titleheadfont=new System.Drawing.Font("Tw Cen MT",CNN.PrintFontSize,System.Drawing.FontStyle.Bold);
			cufnt=new System.Drawing.Font("GulimChe",CNN.PrintFontSize -2 );
		}


		/// <summary>
		/// Disposes the designer's component container when disposing is true, then the form
		/// itself.
		/// </summary>
		protected override void Dispose(bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbEmployee = new System.Windows.Forms.GroupBox();
			this.lbWaiterName = new System.Windows.Forms.Label();
			this.btClose = new System.Windows.Forms.Button();
			this.PalOrderList = new System.Windows.Forms.GroupBox();
			this.lbOrderInfo = new System.Windows.Forms.Label();
			this.bnNextPage = new System.Windows.Forms.Button();
			this.btnPrevPage = new System.Windows.Forms.Button();
			this.btNextPage = new System.Windows.Forms.Button();
			this.btPrevPage = new System.Windows.Forms.Button();
			this.PalOrderList2 = new System.Windows.Forms.GroupBox();
			this.lbOrderInfo2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.mc1 = new System.Windows.Forms.MonthCalendar();
			this.button1 = new System.Windows.Forms.Button();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.PalOrderList.SuspendLayout();
			this.PalOrderList2.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbEmployee
			// 
			this.gbEmployee.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.25F, System.Drawing.FontStyle.Bold);
			this.gbEmployee.Location = new System.Drawing.Point(12, 156);
			this.gbEmployee.Name = "gbEmployee";
			this.gbEmployee.Size = new System.Drawing.Size(320, 571);
			this.gbEmployee.TabIndex = 1;
			this.gbEmployee.TabStop = false;
			this.gbEmployee.Text = "Employee List";
			// 
			// lbWaiterName
			// 
			this.lbWaiterName.AutoSize = true;
			this.lbWaiterName.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
			this.lbWaiterName.Location = new System.Drawing.Point(480, 361);
			this.lbWaiterName.Name = "lbWaiterName";
			this.lbWaiterName.Size = new System.Drawing.Size(130, 24);
			this.lbWaiterName.TabIndex = 89;
			this.lbWaiterName.Text = "Waiter Name";
			// 
			// btClose
			// 
			this.btClose.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(255)));
			this.btClose.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
			this.btClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btClose.Location = new System.Drawing.Point(888, 342);
			this.btClose.Name = "btClose";
			this.btClose.Size = new System.Drawing.Size(100, 62);
			this.btClose.TabIndex = 90;
			this.btClose.Text = "Close";
			this.btClose.UseVisualStyleBackColor = false;
			this.btClose.Click += new System.EventHandler(this.btClose_Click);
			// 
			// PalOrderList
			// 
			this.PalOrderList.Controls.Add(this.lbOrderInfo);
			this.PalOrderList.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.25F, System.Drawing.FontStyle.Bold);
			this.PalOrderList.Location = new System.Drawing.Point(342, 10);
			this.PalOrderList.Name = "PalOrderList";
			this.PalOrderList.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PalOrderList.Size = new System.Drawing.Size(560, 325);
			this.PalOrderList.TabIndex = 140;
			this.PalOrderList.TabStop = false;
			this.PalOrderList.Text = "Order List ( Click to Assgin )";
			// 
			// lbOrderInfo
			// 
			this.lbOrderInfo.BackColor = System.Drawing.SystemColors.Info;
			this.lbOrderInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbOrderInfo.Font = new System.Drawing.Font("Times New Roman", 9.75F);
			this.lbOrderInfo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lbOrderInfo.Location = new System.Drawing.Point(200, 127);
			this.lbOrderInfo.Name = "lbOrderInfo";
			this.lbOrderInfo.Size = new System.Drawing.Size(232, 88);
			this.lbOrderInfo.TabIndex = 2;
			this.lbOrderInfo.Text = "OrderInfo";
			this.lbOrderInfo.Visible = false;
			// 
			// bnNextPage
			// 
			this.bnNextPage.BackColor = System.Drawing.SystemColors.Control;
			this.bnNextPage.Cursor = System.Windows.Forms.Cursors.Hand;
			this.bnNextPage.Enabled = false;
			this.bnNextPage.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
			this.bnNextPage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.bnNextPage.Location = new System.Drawing.Point(908, 167);
			this.bnNextPage.Name = "bnNextPage";
			this.bnNextPage.Size = new System.Drawing.Size(80, 80);
			this.bnNextPage.TabIndex = 141;
			this.bnNextPage.Text = "Next";
			this.bnNextPage.UseVisualStyleBackColor = false;
			this.bnNextPage.Click += new System.EventHandler(this.bnNextPage_Click);
			// 
			// btnPrevPage
			// 
			this.btnPrevPage.BackColor = System.Drawing.SystemColors.Control;
			this.btnPrevPage.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnPrevPage.Enabled = false;
			this.btnPrevPage.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
			this.btnPrevPage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnPrevPage.Location = new System.Drawing.Point(908, 36);
			this.btnPrevPage.Name = "btnPrevPage";
			this.btnPrevPage.Size = new System.Drawing.Size(80, 80);
			this.btnPrevPage.TabIndex = 142;
			this.btnPrevPage.Text = "Prev";
			this.btnPrevPage.UseVisualStyleBackColor = false;
			this.btnPrevPage.Click += new System.EventHandler(this.btnPrevPage_Click);
			// 
			// btNextPage
			// 
			this.btNextPage.BackColor = System.Drawing.SystemColors.Control;
			this.btNextPage.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btNextPage.Enabled = false;
			this.btNextPage.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
			this.btNextPage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btNextPage.Location = new System.Drawing.Point(908, 582);
			this.btNextPage.Name = "btNextPage";
			this.btNextPage.Size = new System.Drawing.Size(80, 80);
			this.btNextPage.TabIndex = 144;
			this.btNextPage.Text = "Next";
			this.btNextPage.UseVisualStyleBackColor = false;
			this.btNextPage.Click += new System.EventHandler(this.btNextPage_Click);
			// 
			// btPrevPage
			// 
			this.btPrevPage.BackColor = System.Drawing.SystemColors.Control;
			this.btPrevPage.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btPrevPage.Enabled = false;
			this.btPrevPage.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
			this.btPrevPage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btPrevPage.Location = new System.Drawing.Point(908, 451);
			this.btPrevPage.Name = "btPrevPage";
			this.btPrevPage.Size = new System.Drawing.Size(80, 80);
			this.btPrevPage.TabIndex = 145;
			this.btPrevPage.Text = "Prev";
			this.btPrevPage.UseVisualStyleBackColor = false;
			this.btPrevPage.Click += new System.EventHandler(this.btPrevPage_Click);
			// 
			// PalOrderList2
			// 
			this.PalOrderList2.Controls.Add(this.lbOrderInfo2);
			this.PalOrderList2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.25F, System.Drawing.FontStyle.Bold);
			this.PalOrderList2.Location = new System.Drawing.Point(342, 406);
			this.PalOrderList2.Name = "PalOrderList2";
			this.PalOrderList2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PalOrderList2.Size = new System.Drawing.Size(560, 302);
			this.PalOrderList2.TabIndex = 143;
			this.PalOrderList2.TabStop = false;
			this.PalOrderList2.Text = "Order List ( Click to Remove Assign )";
			// 
			// lbOrderInfo2
			// 
			this.lbOrderInfo2.BackColor = System.Drawing.SystemColors.Info;
			this.lbOrderInfo2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbOrderInfo2.Font = new System.Drawing.Font("Times New Roman", 9.75F);
			this.lbOrderInfo2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lbOrderInfo2.Location = new System.Drawing.Point(164, 107);
			this.lbOrderInfo2.Name = "lbOrderInfo2";
			this.lbOrderInfo2.Size = new System.Drawing.Size(232, 88);
			this.lbOrderInfo2.TabIndex = 3;
			this.lbOrderInfo2.Text = "OrderInfo";
			this.lbOrderInfo2.Visible = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(338, 361);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(142, 24);
			this.label1.TabIndex = 146;
			this.label1.Text = "Waiter Name :";
	
			// 
			// mc1
			// 
			this.mc1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.mc1.Location = new System.Drawing.Point(12, 10);
			this.mc1.Name = "mc1";
			this.mc1.TabIndex = 147;
			this.mc1.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.mc1_DateChanged);
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
			this.button1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.button1.Location = new System.Drawing.Point(750, 342);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(121, 62);
			this.button1.TabIndex = 148;
			this.button1.Text = "Print Assign List";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// listBox1
			// 
			this.listBox1.FormattingEnabled = true;
			this.listBox1.ItemHeight = 12;
			this.listBox1.Location = new System.Drawing.Point(30, 540);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(700, 184);
			this.listBox1.TabIndex = 149;
			this.listBox1.Visible = false;
			// 
			// frmDeliveryAssign
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1000, 744);
			this.ControlBox = false;
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.mc1);
			
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btNextPage);
			this.Controls.Add(this.btPrevPage);
			this.Controls.Add(this.bnNextPage);
			this.Controls.Add(this.PalOrderList2);
			this.Controls.Add(this.btnPrevPage);
			this.Controls.Add(this.PalOrderList);
			this.Controls.Add(this.btClose);
			this.Controls.Add(this.lbWaiterName);
			this.Controls.Add(this.gbEmployee);

			this.Name = "frmDeliveryAssign";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmDeliveryAssign_Load);
			this.PalOrderList.ResumeLayout(false);
			this.PalOrderList2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
