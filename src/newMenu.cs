/*
 * A Windows Forms dialog that collects one new menu item for a given section and category and
 * submits it through CNN.AddMenu. The constructor stores the two caller strings, which the Load
 * handler shows in label1 and label2 before switching captions to Chinese when CNN.ChineseLanguage
 * is set. Each input's Enter handler clears the status label, so an earlier result message
 * disappears once the user edits again. The Add button cleans the text fields, turns the
 * checkboxes into flag strings and reports success or failure from the returned string.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace prisatra
{
    public class newMenu : Form
    {
        private Label label1;
        private Label label2;
        private GroupBox groupBox3;
        private CheckBox chkActive;
        private CheckBox chkhot;
        private TextBox textBox12;
        private Label label14;
        private TextBox textBox5;
        private Label label10;
        private TextBox textBox10;
        private Label label19;
        private TextBox textBox11;
        private Label label20;
        private TextBox textBox2;
        private Label label7;
        private TextBox textBox9;
        private Label label18;
        private TextBox textBox8;
        private Label label17;
        private TextBox textBox7;
        private Label label16;
        private Button button5;
        private Button button1;
        private Label lbMessage;
        private Label label3;
        private Label label4;
        private TextBox textBox13;
        private Label label24;
        private CheckBox chPrtLabel;

        /// <summary>
        /// Shown in label1 only; the Add handler declares its own local section and does not read
        /// this field.
        /// </summary>
        string section = "";
        string categories = "";
        private IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first because it creates lbMessage, whose designer
        /// placeholder "Message" is cleared here.
        /// </summary>
        public newMenu(string addsection, string addcategories)
        {
            InitializeComponent();
            section = addsection;
            categories = addcategories;
            lbMessage.Text = "";
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void newMenu_Load(object sender, EventArgs e)
        {
            label1.Text = section;
            label2.Text = categories;

            // chPrtLabel starts hidden and is shown only when CNN.IsPrintLabel is true, the same
            // flag that picks the AddMenu overload below.
            if (CNN.IsPrintLabel) chPrtLabel.Visible = true;
            if (CNN.ChineseLanguage)
            {
                this.Text = "新菜";
                label3.Text = "餐部：";
                label4.Text = "菜类：";
                groupBox3.Text = "编辑菜数据";
                label17.Text = "菜价";
                label18.Text = "显示顺序";
                label7.Text = "菜前标志";
                label14.Text = "链接显示";
                label16.Text = "英文菜名";
                label20.Text ="中文名名";
                label19.Text = "短菜名(中文-打印)";
                label10.Text = "短菜名(英文-打印)";
                label24.Text = "描述";
                chkActive.Text = "启用";
                chkhot.Text = "热辣";
                chPrtLabel.Text = "标签打印";
                button5.Text = "增加";
                button1.Text = "关闭";
            }
        }

        private void textBox8_Enter(object sender, EventArgs e)
        {
            lbMessage.Text = "";
        }

        private void textBox7_Enter(object sender, EventArgs e)
        {
            lbMessage.Text = "";
        }

        private void textBox9_Enter(object sender, EventArgs e)
        {
            lbMessage.Text = "";
        }

        private void textBox11_Enter(object sender, EventArgs e)
        {
            lbMessage.Text = "";
        }

        private void textBox2_Enter(object sender, EventArgs e)
        {
            lbMessage.Text = "";
        }

        private void textBox10_Enter(object sender, EventArgs e)
        {
            lbMessage.Text = "";
        }

        private void textBox12_Enter(object sender, EventArgs e)
        {
            lbMessage.Text = "";
        }

        private void textBox5_Enter(object sender, EventArgs e)
        {
            lbMessage.Text = "";
        }

        private void chkActive_Enter(object sender, EventArgs e)
        {
            lbMessage.Text = "";
        }

        private void chkhot_Enter(object sender, EventArgs e)
        {
            lbMessage.Text = "";
        }

        private void button5_Click(object sender, EventArgs e)
        {
            string[] array;
            string section, item, price, rorder, prefix, url, cnname, shortname_cn, shortname_en, hot, active, desc;
            // The local section sent to AddMenu is the first space-separated word of categories,
            // e.g. "12 Soups" gives "12"; an empty categories string gives "".
            array = categories.Split(' ');
            section = array[0];
            // Ampersands and straight apostrophes become the fullwidth ＆ and the curly ’, so these
            // characters never reach AddMenu in free-text fields; price and sort order are only
            // trimmed.
            item = textBox7.Text.Trim().Replace("&", "＆").Replace("'", "’");
            price = textBox8.Text.Trim();
            rorder = textBox9.Text.Trim();
            prefix = textBox2.Text.Trim().Replace("&", "＆").Replace("'", "’");
            url = textBox12.Text.Trim().Replace("&", "＆").Replace("'", "’");
            cnname = textBox11.Text.Trim().Replace("&", "＆").Replace("'", "’");
            shortname_cn = textBox10.Text.Trim().Replace("&", "＆").Replace("'", "’");
            shortname_en = textBox5.Text.Trim().Replace("&", "＆").Replace("'", "’");
            desc = textBox13.Text.Trim().Replace("&", "＆").Replace("'", "’");
            // Flags travel as strings: "hot" or ".", "label" or ".", and "1" or "0" for active.
            hot = chkhot.Checked ? "hot" : ".";
            string prtLabel = chPrtLabel.Checked ? "label" : ".";
            active = chkActive.Checked ? "1" : "0";
            // A blank sort order is sent as "0".
            rorder = (rorder.Length == 0) ? "0" : rorder;
            string result = "";
            // The extra prtLabel argument is passed only when label printing is enabled.
            if (CNN.IsPrintLabel)
            {
                result = CNN.AddMenu(section, item, rorder, price, prefix, url, cnname, shortname_cn, shortname_en, hot, active, desc, prtLabel);
            }
            else
            {
                result = CNN.AddMenu(section, item, rorder, price, prefix, url, cnname, shortname_cn, shortname_en, hot, active, desc);
            }
            // Only the exact string "0" counts as failure; any other result, including an empty
            // string, is shown as success.
            if (result != "0")
            {
                lbMessage.Text = CNN.ChineseLanguage ? "加菜成功!" : "Add Sucess!";
            }
            else
                lbMessage.Text = CNN.ChineseLanguage ? "加菜失败!" : "Add Fail!";


        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; every text box and checkbox gets an Enter handler except textBox13 and
        /// chPrtLabel, so entering those leaves the status message in place.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.groupBox3 = new GroupBox();
            this.chPrtLabel = new CheckBox();
            this.textBox13 = new TextBox();
            this.label24 = new Label();
            this.chkActive = new CheckBox();
            this.chkhot = new CheckBox();
            this.textBox12 = new TextBox();
            this.label14 = new Label();
            this.textBox5 = new TextBox();
            this.label10 = new Label();
            this.textBox10 = new TextBox();
            this.label19 = new Label();
            this.textBox11 = new TextBox();
            this.label20 = new Label();
            this.textBox2 = new TextBox();
            this.label7 = new Label();
            this.textBox9 = new TextBox();
            this.label18 = new Label();
            this.textBox8 = new TextBox();
            this.label17 = new Label();
            this.textBox7 = new TextBox();
            this.label16 = new Label();
            this.button5 = new Button();
            this.button1 = new Button();
            this.lbMessage = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("宋体", 12F, FontStyle.Bold);
            this.label1.Location = new Point(149, 38);
            this.label1.Name = "label1";
            this.label1.Size = new Size(71, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Section";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("宋体", 12F, FontStyle.Bold);
            this.label2.Location = new Point(149, 82);
            this.label2.Name = "label2";
            this.label2.Size = new Size(98, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "Categories";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chPrtLabel);
            this.groupBox3.Controls.Add(this.textBox13);
            this.groupBox3.Controls.Add(this.label24);
            this.groupBox3.Controls.Add(this.chkActive);
            this.groupBox3.Controls.Add(this.chkhot);
            this.groupBox3.Controls.Add(this.textBox12);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.textBox5);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.textBox10);
            this.groupBox3.Controls.Add(this.label19);
            this.groupBox3.Controls.Add(this.textBox11);
            this.groupBox3.Controls.Add(this.label20);
            this.groupBox3.Controls.Add(this.textBox2);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.textBox9);
            this.groupBox3.Controls.Add(this.label18);
            this.groupBox3.Controls.Add(this.textBox8);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.textBox7);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Location = new Point(53, 130);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(689, 327);
            this.groupBox3.TabIndex = 44;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Edit Menu";
            // 
            // chPrtLabel
            // 
            this.chPrtLabel.AutoSize = true;
            this.chPrtLabel.Location = new Point(528, 282);
            this.chPrtLabel.Name = "chPrtLabel";
            this.chPrtLabel.Size = new Size(90, 16);
            this.chPrtLabel.TabIndex = 63;
            this.chPrtLabel.Text = "Print Label";
            this.chPrtLabel.UseVisualStyleBackColor = true;
            this.chPrtLabel.Visible = false;
            // 
            // textBox13
            // 
            this.textBox13.Font = new Font("宋体", 12F);
            this.textBox13.Location = new Point(109, 228);
            this.textBox13.Name = "textBox13";
            this.textBox13.Size = new Size(467, 26);
            this.textBox13.TabIndex = 62;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new Point(32, 235);
            this.label24.Name = "label24";
            this.label24.Size = new Size(71, 12);
            this.label24.TabIndex = 61;
            this.label24.Text = "Description";
            // 
            // chkActive
            // 
            this.chkActive.AutoSize = true;
            this.chkActive.Location = new Point(195, 282);
            this.chkActive.Name = "chkActive";
            this.chkActive.Size = new Size(60, 16);
            this.chkActive.TabIndex = 58;
            this.chkActive.Text = "Active";
            this.chkActive.UseVisualStyleBackColor = true;
            this.chkActive.Enter += new EventHandler(this.chkActive_Enter);
            // 
            // chkhot
            // 
            this.chkhot.AutoSize = true;
            this.chkhot.Location = new Point(352, 282);
            this.chkhot.Name = "chkhot";
            this.chkhot.Size = new Size(90, 16);
            this.chkhot.TabIndex = 57;
            this.chkhot.Text = "hot ＆spicy";
            this.chkhot.UseVisualStyleBackColor = true;
            this.chkhot.Enter += new EventHandler(this.chkhot_Enter);
            // 
            // textBox12
            // 
            this.textBox12.Font = new Font("宋体", 12F);
            this.textBox12.Location = new Point(92, 181);
            this.textBox12.Name = "textBox12";
            this.textBox12.Size = new Size(72, 26);
            this.textBox12.TabIndex = 55;
            this.textBox12.Enter += new EventHandler(this.textBox12_Enter);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(27, 191);
            this.label14.Name = "label14";
            this.label14.Size = new Size(59, 12);
            this.label14.TabIndex = 54;
            this.label14.Text = "Cross URL";
            // 
            // textBox5
            // 
            this.textBox5.Font = new Font("宋体", 12F);
            this.textBox5.Location = new Point(410, 181);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Size(222, 26);
            this.textBox5.TabIndex = 53;
            this.textBox5.Enter += new EventHandler(this.textBox5_Enter);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(232, 191);
            this.label10.Name = "label10";
            this.label10.Size = new Size(179, 12);
            this.label10.TabIndex = 52;
            this.label10.Text = "Short Menu Name(EN for Print)";
            // 
            // textBox10
            // 
            this.textBox10.Font = new Font("宋体", 12F);
            this.textBox10.Location = new Point(410, 131);
            this.textBox10.Name = "textBox10";
            this.textBox10.Size = new Size(222, 26);
            this.textBox10.TabIndex = 51;
            this.textBox10.Enter += new EventHandler(this.textBox10_Enter);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new Point(230, 141);
            this.label19.Name = "label19";
            this.label19.Size = new Size(179, 12);
            this.label19.TabIndex = 48;
            this.label19.Text = "Short Menu Name(CN for Print)";
            // 
            // textBox11
            // 
            this.textBox11.Font = new Font("宋体", 12F);
            this.textBox11.Location = new Point(410, 80);
            this.textBox11.Name = "textBox11";
            this.textBox11.Size = new Size(222, 26);
            this.textBox11.TabIndex = 50;
            this.textBox11.Enter += new EventHandler(this.textBox11_Enter);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new Point(328, 87);
            this.label20.Name = "label20";
            this.label20.Size = new Size(83, 12);
            this.label20.TabIndex = 49;
            this.label20.Text = "Menu Name(CN)";
            // 
            // textBox2
            // 
            this.textBox2.Font = new Font("宋体", 12F);
            this.textBox2.Location = new Point(92, 134);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(72, 26);
            this.textBox2.TabIndex = 47;
            this.textBox2.Enter += new EventHandler(this.textBox2_Enter);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(27, 144);
            this.label7.Name = "label7";
            this.label7.Size = new Size(65, 12);
            this.label7.TabIndex = 46;
            this.label7.Text = "Menu Model";
            // 
            // textBox9
            // 
            this.textBox9.Font = new Font("宋体", 12F);
            this.textBox9.Location = new Point(92, 84);
            this.textBox9.Name = "textBox9";
            this.textBox9.Size = new Size(72, 26);
            this.textBox9.TabIndex = 45;
            this.textBox9.Enter += new EventHandler(this.textBox9_Enter);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new Point(27, 94);
            this.label18.Name = "label18";
            this.label18.Size = new Size(65, 12);
            this.label18.TabIndex = 42;
            this.label18.Text = "Sort Order";
            // 
            // textBox8
            // 
            this.textBox8.Font = new Font("宋体", 12F);
            this.textBox8.Location = new Point(92, 38);
            this.textBox8.Name = "textBox8";
            this.textBox8.Size = new Size(72, 26);
            this.textBox8.TabIndex = 44;
            this.textBox8.Enter += new EventHandler(this.textBox8_Enter);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new Point(27, 45);
            this.label17.Name = "label17";
            this.label17.Size = new Size(65, 12);
            this.label17.TabIndex = 43;
            this.label17.Text = "Menu Price";
            // 
            // textBox7
            // 
            this.textBox7.Font = new Font("宋体", 12F);
            this.textBox7.Location = new Point(410, 37);
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new Size(222, 26);
            this.textBox7.TabIndex = 42;
            this.textBox7.Enter += new EventHandler(this.textBox7_Enter);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(350, 47);
            this.label16.Name = "label16";
            this.label16.Size = new Size(59, 12);
            this.label16.TabIndex = 3;
            this.label16.Text = "Menu Name";
            // 
            // button5
            // 
            this.button5.Font = new Font("宋体", 12F, FontStyle.Bold);
            this.button5.Location = new Point(262, 490);
            this.button5.Name = "button5";
            this.button5.Size = new Size(116, 71);
            this.button5.TabIndex = 42;
            this.button5.Text = "Add";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new EventHandler(this.button5_Click);
            // 
            // button1
            // 
            this.button1.Font = new Font("宋体", 12F, FontStyle.Bold);
            this.button1.Location = new Point(605, 490);
            this.button1.Name = "button1";
            this.button1.Size = new Size(116, 71);
            this.button1.TabIndex = 45;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // lbMessage
            // 
            this.lbMessage.AutoSize = true;
            this.lbMessage.Font = new Font("宋体", 18F, FontStyle.Bold);
            this.lbMessage.ForeColor = Color.Red;
            this.lbMessage.Location = new Point(374, 66);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new Size(101, 24);
            this.lbMessage.TabIndex = 46;
            this.lbMessage.Text = "Message";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("宋体", 12F, FontStyle.Bold);
            this.label3.Location = new Point(40, 38);
            this.label3.Name = "label3";
            this.label3.Size = new Size(80, 16);
            this.label3.TabIndex = 47;
            this.label3.Text = "Section:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("宋体", 12F, FontStyle.Bold);
            this.label4.Location = new Point(40, 82);
            this.label4.Name = "label4";
            this.label4.Size = new Size(107, 16);
            this.label4.TabIndex = 48;
            this.label4.Text = "Categories:";
            // 
            // newMenu
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(792, 573);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button5);
            this.Name = "newMenu";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "newMenu";
            this.Load += new EventHandler(this.newMenu_Load);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
