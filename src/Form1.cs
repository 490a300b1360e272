/*
 * Downloads a tag table and then stored history readings from a device over a serial port, and
 * lists them in a grid that can be filtered by tag. The download button opens the port chosen in
 * CB1, sends command 0x41 and starts two timers: timer4 polls the port into S_DATA, and timer2
 * ends the transfer when no bytes arrive within its interval. When the tag table reply is
 * complete, timer4 copies it to BIAO_DATA and sends 0x42. When the history reply is complete or
 * timer2 fires, timer5 checks the checksum and fills DGV4 and CB3. XIAZAI_FLAG holds the stage,
 * jieshou_leng counts the bytes received, and timer6 shows that count in the progress bar.
 */
using System;
using System.Net.Sockets;
using System.IO.Ports;
using System.Windows.Forms;

namespace config_tool
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Receive buffer shared by both replies. Each stage writes from index 0, and byte 0 is the
        /// status byte that timer5 checks for 0xc2.
        /// </summary>
        byte[] S_DATA = new byte[1048576];//接收缓冲
        /// <summary>
        /// Holds the tag table as 3-byte entries. The count byte is at most 255, so 255*3 bytes fit
        /// every table.
        /// </summary>
        byte[] BIAO_DATA = new byte[255 * 3];//标签表
        /// <summary>
        /// XIAZAI_FLAG is the download stage (1 tag table, 2 history, 0 idle). jieshou_leng counts
        /// bytes received in the current stage. yingyu_flag 2 selects English messages.
        /// </summary>
        int Sbuf_leng, shuju_leng, zongbiaoqian, jieshou_leng, XIAZAI_FLAG, yingyu_flag;

        public Form1()
        {
            InitializeComponent();
            // 非中文系统显示英文
            if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName != "zh") yingyu_flag = 2;
        }

        private void timer1_Tick(object sender, EventArgs e)//刷新串口列表
        {
            string[] names = SerialPort.GetPortNames();
            string[] old = new string[CB1.Items.Count];
            CB1.Items.CopyTo(old, 0);
            // Rebuilds CB1 only when the port names differ in content or order, so an unchanged
            // list is not cleared on every tick.
            if (string.Join(",", names) == string.Join(",", old)) return;
            CB1.Items.Clear();
            CB1.Items.AddRange(names);
        }

        private void XIAZAI_BT_Click(object sender, EventArgs e)//下载
        {
            try
            {
                // Any exception from naming or opening the port shows the failure text and leaves
                // the form idle.
                Port.PortName = CB1.Text;
                Port.Open();
            }
            catch (Exception)
            {
                if (yingyu_flag == 2) LA8.Text = "Open Port Fail!";
                else LA8.Text = "串口打开失败!";
                return;
            }
            XIAZAI_BT.Enabled = false;
            // Stops the port-list refresh so CB1 cannot change during the transfer. Every end path
            // turns it back on.
            timer1.Enabled = false;
            XIAZAI_FLAG = 1;
            jieshou_leng = 0;
            // Clears the status byte so a 0xc2 left from an earlier download cannot pass timer5's
            // success test if the device sends nothing.
            S_DATA[0] = 0;
            Port.Write(new byte[] { 0x41 }, 0, 1);//读标签表
            timer4.Enabled = true;
            timer2.Enabled = true;
        }

        private void timer4_Tick(object sender, EventArgs e)//接收数据
        {
            int n = Port.BytesToRead;
            if (n == 0) return;
            // Read can return fewer bytes than requested, so adding its result keeps jieshou_leng
            // equal to the bytes actually stored.
            jieshou_leng += Port.Read(S_DATA, jieshou_leng, n);
            // Turning timer2 off and on restarts its interval, so the timeout fires only after a
            // full interval with no new bytes.
            timer2.Enabled = false;//重新计时
            timer2.Enabled = true;
            // The tag table reply is a header byte, a count byte, then 3 bytes per tag. With a
            // count of 4 it is complete at 14 bytes.
            if (XIAZAI_FLAG == 1 && jieshou_leng >= 2 && jieshou_leng >= 2 + S_DATA[1] * 3)//标签表收完
            {
                zongbiaoqian = S_DATA[1];
                Array.Copy(S_DATA, 2, BIAO_DATA, 0, zongbiaoqian * 3);
                XIAZAI_FLAG = 2;
                // Resets the write position so the history reply overwrites S_DATA from index 0.
                jieshou_leng = 0;
                S_DATA[0] = 0;
                Port.Write(new byte[] { 0x42 }, 0, 1);//读历史数据
            }
            else if (XIAZAI_FLAG == 2 && jieshou_leng >= 6)
            {
                // Bytes 1 to 3 are a little-endian 24-bit payload length (shifts bind tighter than
                // |). For bytes 0x10,0x27,0x00 this is 10000, Sbuf_leng is 10006 and the checksum
                // sits at index 10006, so 10007 bytes complete the reply; that is also the
                // progress bar maximum.
                shuju_leng = S_DATA[1] | S_DATA[2] << 8 | S_DATA[3] << 16;
                Sbuf_leng = 6 + shuju_leng;
                progressBar1.Maximum = Sbuf_leng + 1;
                progressBar1.Visible = true;
                timer6.Enabled = true;
                if (jieshou_leng > Sbuf_leng)//收完
                {
                    timer4.Enabled = false;
                    timer2.Enabled = false;
                    timer5.Enabled = true;
                }
            }
        }

        private void timer2_Tick(object sender, EventArgs e)//超时
        {
            // Fires after a full interval with no new bytes. It stops polling and hands whatever
            // was received to timer5.
            timer2.Enabled = false;
            timer4.Enabled = false;
            timer5.Enabled = true;
        }

        /// <summary>
        /// Runs once after the transfer ends, by completion or by timeout. It checks the reply and
        /// fills DGV4 and CB3 from S_DATA and BIAO_DATA.
        /// </summary>
        private void timer5_Tick(object sender, EventArgs e)//列表数据
        {
            int i, j, k,l,m,n,o;
            uint U32_Value;
            int xiaoshu, zheng;
            long chk1=0;
            // One-shot: disabling first keeps this handler from running again on the next
            // interval.
            timer5.Enabled = false;

            string fen;
            string nian;
            string yue;
            string ri;
            string shi;

            if (S_DATA[0] == 0xc2)//通讯成功
            {
                // The checksum is the low byte of the sum of bytes 0 to Sbuf_leng-1, compared with
                // the byte right after them. A sum of 0x1234 must match 0x34.
                for (i = 0; i < Sbuf_leng; i++)//校验 
                {
                    chk1 = chk1 + S_DATA[i];
                }
                chk1 &= 0xff;
                if (chk1 != S_DATA[Sbuf_leng])  //如果校验错误
                {
                    if (yingyu_flag == 2) LA8.Text = "Checksum Error!";
                    else LA8.Text = "数据校验出错!";
                    XIAZAI_BT.Enabled = true;
                    timer1.Enabled = true;
                    XIAZAI_FLAG = 0;
                    timer6.Enabled = false;
                    progressBar1.Visible = false;
                    Port.Close();
                    return;
                }
                // Little-endian 16-bit count, with byte 4 low and byte 5 high. Only zero is acted
                // on; the row count below comes from shuju_leng.
                k = S_DATA[5];//现保存了多少时间点数据
                k <<= 8;
                k |= S_DATA[4];
                if (k == 0)
                {
                    if (yingyu_flag == 2) LA8.Text = "Success!!";
                    else LA8.Text = "通讯成功,无数据!";
                    XIAZAI_BT.Enabled = true;
                    timer1.Enabled = true;
                    XIAZAI_FLAG = 0;
                    timer6.Enabled = false;
                    progressBar1.Visible = false;
                    Port.Close();
                    return;
                }
                XIAZAI_FLAG = 0;
                // Each time point is one record of (zongbiaoqian+1)*5 bytes: 5 bytes per tag
                // followed by a 5-byte timestamp. With 3 tags and shuju_leng of 100, records
                // are 20 bytes and count is 5; a partial record is dropped.
                int count = shuju_leng / ((zongbiaoqian + 1) * 5);   
                // Shows the total number of rows, one per tag per time point.
                LISHI_LB.Text = Convert.ToString(count * zongbiaoqian);
                i = 0;
                // Rows are added one ahead: one here and one after each filled row, so the last
                // added row stays empty.
                DGV4.Rows.Clear();
                DGV4.Rows.Add();
                // Rows are grouped by tag: for each tag j there is one row per time point k, and i
                // is the running row index.
                for (j = 0; j < zongbiaoqian; j++)
                {
                    // The tag number comes from entry byte 2 (high) and byte 1 (low), so entry
                    // bytes x, 0x34, 0x12 give 0x1234, which is 4660.
                    U32_Value = BIAO_DATA[j * 3 + 2];
                    U32_Value <<= 8;
                    U32_Value |= BIAO_DATA[j * 3 + 1];   
                    for (k = 0; k < count; k++)
                    {
                        DGV4.Rows[i].Cells[0].Value = i+1;
                        DGV4.Rows[i].Cells[1].Value = U32_Value;

                        // The timestamp of record k starts after its zongbiaoqian 5-byte tag
                        // entries, at 6 + k*(zongbiaoqian+1)*5 + zongbiaoqian*5; with 3 tags and
                        // k=1 that is 41. Its five bytes are year, month, day, hour and minute.
                        // They are printed in hex, so 0x23 shows as 23, with a leading 0 below 10.
                        if(S_DATA[6+(zongbiaoqian* 5 +  k * zongbiaoqian * 5 + k * 5)]>=10)
                            nian = Convert.ToString(S_DATA[6 + (zongbiaoqian * 5 + k * zongbiaoqian * 5 + k * 5)], 16);
                        else
                            nian = "0"+Convert.ToString(S_DATA[6 + (zongbiaoqian * 5 + k * zongbiaoqian * 5 + k * 5)], 16);
                        if (S_DATA[7 + (zongbiaoqian * 5 + k * zongbiaoqian * 5 + k * 5)] >= 10)
                            yue = Convert.ToString(S_DATA[7 + (zongbiaoqian * 5 + k * zongbiaoqian * 5 + k * 5)], 16);
                        else
                            yue = "0" + Convert.ToString(S_DATA[7 + (zongbiaoqian * 5 + k * zongbiaoqian * 5 + k * 5)], 16);
                        
 
                        if (S_DATA[8 + (zongbiaoqian * 5 + k * zongbiaoqian * 5 + k * 5)] >= 10)
                            ri = Convert.ToString(S_DATA[8 + (zongbiaoqian * 5 + k* zongbiaoqian * 5 + k * 5)], 16);
                        else
                            ri = "0" + Convert.ToString(S_DATA[8 + (zongbiaoqian * 5 + k * zongbiaoqian * 5 + k * 5)], 16);
 
                        if (S_DATA[9 + (zongbiaoqian * 5 + k * zongbiaoqian * 5 + k * 5)] >= 10)
                            shi = Convert.ToString(S_DATA[9 + (zongbiaoqian * 5 + k * zongbiaoqian * 5 + k * 5)], 16);
                        else
                            shi = "0" + Convert.ToString(S_DATA[9 + (zongbiaoqian * 5 + k * zongbiaoqian * 5 + k * 5)], 16);

                        if (S_DATA[10 + (zongbiaoqian * 5 + k * zongbiaoqian * 5 + k * 5)] >= 10)
                            fen = Convert.ToString(S_DATA[10 + (zongbiaoqian * 5 + k * zongbiaoqian * 5 + k * 5)], 16);
                        else
                            fen = "0" + Convert.ToString(S_DATA[10 + (zongbiaoqian * 5 + k * zongbiaoqian * 5 + k * 5)], 16);


                        DGV4.Rows[i].Cells[2].Value = nian + "年" + yue + "月" + ri + "日" + shi +  "时" + fen  + "分";

                        // Tag j's entry in record k starts at 6 + k*(zongbiaoqian+1)*5 + j*5; with
                        // 3 tags, k=1 and j=2 that is 36. Entry bytes 0-1 are the first reading,
                        // little-endian.
                        l = S_DATA[k* (1+zongbiaoqian) * 5 + j*5+7];                           
                        l <<= 8;
                        l |= S_DATA[k * (1 + zongbiaoqian) * 5 + j * 5+6];                  
                        n = 0;
                        m = l;
                        // Readings are signed 16-bit tenths, and values from 0x8000 up are negated.
                        // For example, 0xFF9C gives 100 and prints as -10.0.
                        if (m >= 0x8000)
                        {
                            m = (0xffff - m) + 1;
                            n = 1;
                        }
                        // Splits tenths into whole and decimal digits, so 253 prints as 25.3.
                        // Values up to 9 print as 0.m, so 7 prints as 0.7, and with the sign set,
                        // -0.7.
                        if (m > 9)
                        {
                            xiaoshu = m % 10;
                            zheng = m / 10;
                            if (n == 1) DGV4.Rows[i].Cells[3].Value = "-"+Convert.ToString(zheng)+"." + Convert.ToString(xiaoshu);
                            else DGV4.Rows[i].Cells[3].Value = Convert.ToString(zheng) + "." + Convert.ToString(xiaoshu);
                        }
                        else
                        {
                            if (n == 1) DGV4.Rows[i].Cells[3].Value = "-0." + Convert.ToString(m);
                            else DGV4.Rows[i].Cells[3].Value = "0." + Convert.ToString(m);
                        }

                        // Entry bytes 2-3 are the second reading, decoded and formatted the same
                        // way into column 4.
                        o = S_DATA[k * (1 + zongbiaoqian) * 5 + j * 5 + 9];
                        o <<= 8;
                        o |= S_DATA[k * (1 + zongbiaoqian) * 5 + j * 5 + 8];
                        n = 0;
                        m = o;
                        if (m >= 0x8000)
                        {
                            m = (0xffff - m) + 1;
                            n = 1;
                        }
                        if (m > 9)
                        {
                             xiaoshu = m % 10;
                             zheng = m / 10;
                             if (n == 1) DGV4.Rows[i].Cells[4].Value = "-" + Convert.ToString(zheng) + "." + Convert.ToString(xiaoshu);
                             else DGV4.Rows[i].Cells[4].Value = Convert.ToString(zheng) + "." + Convert.ToString(xiaoshu);
                        }
                        else
                        {
                            if (n == 1) DGV4.Rows[i].Cells[4].Value = "-0." + Convert.ToString(m);
                            else DGV4.Rows[i].Cells[4].Value = "0." + Convert.ToString(m);
                        }
                        // Entry byte 4 is a flag: 0 shows 否, and any other value shows 是.
                        o = S_DATA[k * (1 + zongbiaoqian) * 5 + j * 5 + 10];
                        if (o == 0) DGV4.Rows[i].Cells[5].Value = "否";
                        else DGV4.Rows[i].Cells[5].Value = "是";

                        DGV4.Rows.Add();
                        i++;
                    }
                }
                
                XIAZAI_BT.Enabled = true;
                if (yingyu_flag == 2) LA8.Text = "Success!!";
                else LA8.Text = "通讯成功!";
                // CB3 gets 全部 at index 0, then the tag numbers as uint values. This is the same
                // type stored in column 1, which CB3_SelectedIndexChanged compares with Equals.
                CB3.Items.Clear();
                CB3.Items.Add("全部");
                for (j = 0; j < zongbiaoqian; j++)
                {
                    U32_Value = BIAO_DATA[j * 3 + 2];
                    U32_Value <<= 8;
                    U32_Value |= BIAO_DATA[j * 3 + 1];                   
                    CB3.Items.Add(U32_Value);
                }
                CB3.SelectedIndex = 0;
                timer1.Enabled = true;
                timer6.Enabled = false;
                progressBar1.Visible = false;
                Port.Close();
            }
            else  //通讯失败
            {
                // Reached when byte 0 is not 0xc2, which includes a timeout before any reply,
                // since byte 0 was cleared.
                if (yingyu_flag == 2) LA8.Text = "Fail!";
                else
                {
                    LA8.Text = "通讯失败!";
                }
                timer1.Enabled = true;
                Port.Close();
                timer6.Enabled = false;
                progressBar1.Visible = false;
                XIAZAI_BT.Enabled = true;
            }
            Port.Close();
        }

        private void FA_CHECK_CheckedChanged(object sender, EventArgs e)
        {
            // Enables the seven address controls only while FA_CHECK is checked.
            if (FA_CHECK.Checked)
            {
                YUMING_TB.Enabled = true;
                DUAN_TB.Enabled = true;
                IP1_TB.Enabled = true;
                IP2_TB.Enabled = true;
                IP3_TB.Enabled = true;
                IP4_TB.Enabled = true;
                YUMIN_CHECK.Enabled = true;
            }
            else
            {
                YUMING_TB.Enabled = false;
                DUAN_TB.Enabled = false;
                IP1_TB.Enabled = false;
                IP2_TB.Enabled = false;
                IP3_TB.Enabled = false;
                IP4_TB.Enabled = false;
                YUMIN_CHECK.Enabled = false;
            }
        }

        /// <summary>
        /// Copies jieshou_leng into the progress bar on each tick.
        /// </summary>
        private void timer6_Tick(object sender, EventArgs e)
        {
            try
            {
                // ProgressBar.Value throws when jieshou_leng is outside Minimum..Maximum, and that
                // exception is handled as a failed download.
                progressBar1.Value = jieshou_leng;
            }
            catch (System.Exception)
            {
                // Returns the form to idle like the other failure paths. It stops both polling and
                // the timeout, so neither can start timer5.
                timer1.Enabled = true;
                timer6.Enabled = false;
                timer2.Enabled = false;
                timer4.Enabled = false;
                XIAZAI_BT.Enabled = true;
                if (yingyu_flag == 2) LA8.Text = "Fail!";
                else
                {
                    LA8.Text = "通讯失败!";
                }
                XIAZAI_FLAG = 0;
                Port.Close();
            }
        }
        private void CB3_SelectedIndexChanged(object sender, EventArgs e)//按标签筛选
        {
            // Index 0 (全部) or no selection (-1) shows every row. Otherwise a row is shown only if
            // its column 1 value equals the selected tag, so the blank last row is hidden.
            for (int i = 0; i < DGV4.Rows.Count; i++)
                DGV4.Rows[i].Visible = CB3.SelectedIndex <= 0 || Equals(DGV4.Rows[i].Cells[1].Value, CB3.SelectedItem);
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the port if the form closes during a download.
            if (Port.IsOpen) Port.Close();
        }

        private void groupBox3_Enter(object sender, EventArgs e)
        {

        }

        private void BAO1_DOWN_TB_TextChanged(object sender, EventArgs e)
        {

        }

    }
}
