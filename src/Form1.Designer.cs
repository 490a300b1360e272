using System.Drawing;
using System.Windows.Forms;

namespace config_tool
{
    partial class Form1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox3 = new GroupBox();
            this.FA_CHECK = new CheckBox();
            this.YUMIN_CHECK = new CheckBox();
            this.YUMING_TB = new TextBox();
            this.IP1_TB = new TextBox();
            this.IP2_TB = new TextBox();
            this.IP3_TB = new TextBox();
            this.IP4_TB = new TextBox();
            this.LA1 = new Label();
            this.DUAN_TB = new TextBox();
            this.CB1 = new ComboBox();
            this.XIAZAI_BT = new Button();
            this.CB3 = new ComboBox();
            this.LA2 = new Label();
            this.LISHI_LB = new Label();
            this.progressBar1 = new ProgressBar();
            this.DGV4 = new DataGridView();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.Column5 = new DataGridViewTextBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            this.LA8 = new Label();
            this.timer1 = new Timer(this.components);
            this.timer2 = new Timer(this.components);
            this.timer4 = new Timer(this.components);
            this.timer5 = new Timer(this.components);
            this.timer6 = new Timer(this.components);
            this.Port = new System.IO.Ports.SerialPort(this.components);
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGV4)).BeginInit();
            this.SuspendLayout();
            // 服务器
            this.groupBox3.Controls.Add(this.FA_CHECK);
            this.groupBox3.Controls.Add(this.YUMIN_CHECK);
            this.groupBox3.Controls.Add(this.YUMING_TB);
            this.groupBox3.Controls.Add(this.IP1_TB);
            this.groupBox3.Controls.Add(this.IP2_TB);
            this.groupBox3.Controls.Add(this.IP3_TB);
            this.groupBox3.Controls.Add(this.IP4_TB);
            this.groupBox3.Controls.Add(this.LA1);
            this.groupBox3.Controls.Add(this.DUAN_TB);
            this.groupBox3.Location = new Point(12, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(616, 80);
            this.groupBox3.Text = "服务器";
            this.groupBox3.Enter += new System.EventHandler(this.groupBox3_Enter);
            this.FA_CHECK.AutoSize = true;
            this.FA_CHECK.Location = new Point(12, 22);
            this.FA_CHECK.Name = "FA_CHECK";
            this.FA_CHECK.Text = "启用";
            this.FA_CHECK.CheckedChanged += new System.EventHandler(this.FA_CHECK_CheckedChanged);
            this.YUMIN_CHECK.AutoSize = true;
            this.YUMIN_CHECK.Enabled = false;
            this.YUMIN_CHECK.Location = new Point(80, 22);
            this.YUMIN_CHECK.Name = "YUMIN_CHECK";
            this.YUMIN_CHECK.Text = "域名";
            this.YUMING_TB.Enabled = false;
            this.YUMING_TB.Location = new Point(140, 20);
            this.YUMING_TB.Name = "YUMING_TB";
            this.YUMING_TB.Size = new Size(200, 21);
            this.IP1_TB.Enabled = false;
            this.IP1_TB.Location = new Point(12, 48);
            this.IP1_TB.Name = "IP1_TB";
            this.IP1_TB.Size = new Size(36, 21);
            this.IP2_TB.Enabled = false;
            this.IP2_TB.Location = new Point(54, 48);
            this.IP2_TB.Name = "IP2_TB";
            this.IP2_TB.Size = new Size(36, 21);
            this.IP3_TB.Enabled = false;
            this.IP3_TB.Location = new Point(96, 48);
            this.IP3_TB.Name = "IP3_TB";
            this.IP3_TB.Size = new Size(36, 21);
            this.IP4_TB.Enabled = false;
            this.IP4_TB.Location = new Point(138, 48);
            this.IP4_TB.Name = "IP4_TB";
            this.IP4_TB.Size = new Size(36, 21);
            this.LA1.AutoSize = true;
            this.LA1.Location = new Point(190, 51);
            this.LA1.Name = "LA1";
            this.LA1.Text = "端口";
            this.DUAN_TB.Enabled = false;
            this.DUAN_TB.Location = new Point(230, 48);
            this.DUAN_TB.Name = "DUAN_TB";
            this.DUAN_TB.Size = new Size(60, 21);
            // 串口
            this.CB1.Location = new Point(12, 104);
            this.CB1.Name = "CB1";
            this.CB1.Size = new Size(150, 20);
            this.XIAZAI_BT.Location = new Point(170, 103);
            this.XIAZAI_BT.Name = "XIAZAI_BT";
            this.XIAZAI_BT.Size = new Size(75, 23);
            this.XIAZAI_BT.Text = "下载";
            this.XIAZAI_BT.Click += new System.EventHandler(this.XIAZAI_BT_Click);
            this.CB3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CB3.Location = new Point(255, 104);
            this.CB3.Name = "CB3";
            this.CB3.Size = new Size(100, 20);
            this.CB3.SelectedIndexChanged += new System.EventHandler(this.CB3_SelectedIndexChanged);
            this.LA2.AutoSize = true;
            this.LA2.Location = new Point(365, 108);
            this.LA2.Name = "LA2";
            this.LA2.Text = "条数";
            this.LISHI_LB.AutoSize = true;
            this.LISHI_LB.Location = new Point(400, 108);
            this.LISHI_LB.Name = "LISHI_LB";
            this.progressBar1.Location = new Point(450, 104);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(178, 21);
            this.progressBar1.Visible = false;
            // 历史数据
            this.DGV4.AllowUserToAddRows = false;
            this.DGV4.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.DGV4.Columns.AddRange(new DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6});
            this.DGV4.Location = new Point(12, 136);
            this.DGV4.Name = "DGV4";
            this.DGV4.ReadOnly = true;
            this.DGV4.Size = new Size(616, 270);
            this.Column1.HeaderText = "序号";
            this.Column1.Name = "Column1";
            this.Column2.HeaderText = "标签";
            this.Column2.Name = "Column2";
            this.Column3.HeaderText = "时间";
            this.Column3.Name = "Column3";
            this.Column4.HeaderText = "温度";
            this.Column4.Name = "Column4";
            this.Column5.HeaderText = "湿度";
            this.Column5.Name = "Column5";
            this.Column6.HeaderText = "报警";
            this.Column6.Name = "Column6";
            this.LA8.AutoSize = true;
            this.LA8.Location = new Point(12, 414);
            this.LA8.Name = "LA8";
            // 定时器
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.timer2.Interval = 2000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            this.timer4.Interval = 50;
            this.timer4.Tick += new System.EventHandler(this.timer4_Tick);
            this.timer5.Tick += new System.EventHandler(this.timer5_Tick);
            this.timer6.Tick += new System.EventHandler(this.timer6_Tick);
            // Form1
            this.ClientSize = new Size(640, 440);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.CB1);
            this.Controls.Add(this.XIAZAI_BT);
            this.Controls.Add(this.CB3);
            this.Controls.Add(this.LA2);
            this.Controls.Add(this.LISHI_LB);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.DGV4);
            this.Controls.Add(this.LA8);
            this.Name = "Form1";
            this.Text = "配置工具";
            this.FormClosed += new FormClosedEventHandler(this.Form1_FormClosed);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGV4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private GroupBox groupBox3;
        private CheckBox FA_CHECK;
        private CheckBox YUMIN_CHECK;
        private TextBox YUMING_TB;
        private TextBox IP1_TB;
        private TextBox IP2_TB;
        private TextBox IP3_TB;
        private TextBox IP4_TB;
        private Label LA1;
        private TextBox DUAN_TB;
        private ComboBox CB1;
        private Button XIAZAI_BT;
        private ComboBox CB3;
        private Label LA2;
        private Label LISHI_LB;
        private ProgressBar progressBar1;
        private DataGridView DGV4;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private Label LA8;
        private Timer timer1;
        private Timer timer2;
        private Timer timer4;
        private Timer timer5;
        private Timer timer6;
        private System.IO.Ports.SerialPort Port;
    }
}
