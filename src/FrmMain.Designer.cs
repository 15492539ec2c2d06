namespace LogoPayrollApp
{
    partial class FrmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlFillter = new System.Windows.Forms.Panel();
            this.chkCostListBox = new System.Windows.Forms.CheckedListBox();
            this.PopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PopSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.PopUnSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.chkBranchListBox = new System.Windows.Forms.CheckedListBox();
            this.picLoader = new System.Windows.Forms.PictureBox();
            this.btnProjectCode = new System.Windows.Forms.Button();
            this.txtProjectCode = new System.Windows.Forms.TextBox();
            this.lblProjectCode = new System.Windows.Forms.Label();
            this.chkCumulateByCostCenter = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.chkCumulateByBranch = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbPeriods = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbTenant = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtOutput = new System.Windows.Forms.RichTextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnCreateVoucher = new System.Windows.Forms.Button();
            this.pnlFillter.SuspendLayout();
            this.PopupMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLoader)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFillter
            // 
            this.pnlFillter.Controls.Add(this.chkCostListBox);
            this.pnlFillter.Controls.Add(this.chkBranchListBox);
            this.pnlFillter.Controls.Add(this.picLoader);
            this.pnlFillter.Controls.Add(this.btnProjectCode);
            this.pnlFillter.Controls.Add(this.txtProjectCode);
            this.pnlFillter.Controls.Add(this.lblProjectCode);
            this.pnlFillter.Controls.Add(this.chkCumulateByCostCenter);
            this.pnlFillter.Controls.Add(this.label6);
            this.pnlFillter.Controls.Add(this.chkCumulateByBranch);
            this.pnlFillter.Controls.Add(this.label5);
            this.pnlFillter.Controls.Add(this.cbPeriods);
            this.pnlFillter.Controls.Add(this.label4);
            this.pnlFillter.Controls.Add(this.label3);
            this.pnlFillter.Controls.Add(this.label2);
            this.pnlFillter.Controls.Add(this.cbTenant);
            this.pnlFillter.Controls.Add(this.label1);
            this.pnlFillter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFillter.Location = new System.Drawing.Point(0, 0);
            this.pnlFillter.Name = "pnlFillter";
            this.pnlFillter.Size = new System.Drawing.Size(511, 424);
            this.pnlFillter.TabIndex = 0;
            // 
            // chkCostListBox
            // 
            this.chkCostListBox.ContextMenuStrip = this.PopupMenu;
            this.chkCostListBox.FormattingEnabled = true;
            this.chkCostListBox.Location = new System.Drawing.Point(135, 148);
            this.chkCostListBox.Name = "chkCostListBox";
            this.chkCostListBox.Size = new System.Drawing.Size(277, 94);
            this.chkCostListBox.TabIndex = 5;
            // 
            // PopupMenu
            // 
            this.PopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PopSelectAll,
            this.PopUnSelectAll});
            this.PopupMenu.Name = "PopupMenu";
            this.PopupMenu.Size = new System.Drawing.Size(153, 48);
            // 
            // PopSelectAll
            // 
            this.PopSelectAll.Name = "PopSelectAll";
            this.PopSelectAll.Size = new System.Drawing.Size(152, 22);
            this.PopSelectAll.Text = "Tümünü Seç";
            this.PopSelectAll.Click += new System.EventHandler(PopSelectAll_Click);
            // 
            // PopUnSelectAll
            // 
            this.PopUnSelectAll.Name = "PopUnSelectAll";
            this.PopUnSelectAll.Size = new System.Drawing.Size(152, 22);
            this.PopUnSelectAll.Text = "Tümünü Kaldır";
            this.PopUnSelectAll.Click += new System.EventHandler(PopUnSelectAll_Click);
            // 
            // chkBranchListBox
            // 
            this.chkBranchListBox.ContextMenuStrip = this.PopupMenu;
            this.chkBranchListBox.FormattingEnabled = true;
            this.chkBranchListBox.Location = new System.Drawing.Point(134, 46);
            this.chkBranchListBox.Name = "chkBranchListBox";
            this.chkBranchListBox.Size = new System.Drawing.Size(277, 79);
            this.chkBranchListBox.TabIndex = 1;
            // 
            // picLoader
            // 
            this.picLoader.Image = global::LogoPayrollApp.LogoPayrollAppResource.spiner48;
            this.picLoader.Location = new System.Drawing.Point(440, 19);
            this.picLoader.Name = "picLoader";
            this.picLoader.Size = new System.Drawing.Size(48, 48);
            this.picLoader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picLoader.TabIndex = 24;
            this.picLoader.TabStop = false;
            this.picLoader.Visible = false;
            // 
            // btnProjectCode
            // 
            this.btnProjectCode.Location = new System.Drawing.Point(384, 293);
            this.btnProjectCode.Name = "btnProjectCode";
            this.btnProjectCode.Size = new System.Drawing.Size(28, 21);
            this.btnProjectCode.TabIndex = 12;
            this.btnProjectCode.Text = "...";
            this.btnProjectCode.UseVisualStyleBackColor = true;
            this.btnProjectCode.Click += new System.EventHandler(this.btnProjectCode_Click);
            // 
            // txtProjectCode
            // 
            this.txtProjectCode.Location = new System.Drawing.Point(135, 293);
            this.txtProjectCode.Name = "txtProjectCode";
            this.txtProjectCode.Size = new System.Drawing.Size(245, 20);
            this.txtProjectCode.TabIndex = 11;
            // 
            // lblProjectCode
            // 
            this.lblProjectCode.AutoSize = true;
            this.lblProjectCode.Location = new System.Drawing.Point(37, 297);
            this.lblProjectCode.Name = "lblProjectCode";
            this.lblProjectCode.Size = new System.Drawing.Size(59, 13);
            this.lblProjectCode.TabIndex = 10;
            this.lblProjectCode.Text = "Proje Kodu";
            // 
            // chkCumulateByCostCenter
            // 
            this.chkCumulateByCostCenter.AutoSize = true;
            this.chkCumulateByCostCenter.Location = new System.Drawing.Point(226, 246);
            this.chkCumulateByCostCenter.Name = "chkCumulateByCostCenter";
            this.chkCumulateByCostCenter.Size = new System.Drawing.Size(15, 14);
            this.chkCumulateByCostCenter.TabIndex = 7;
            this.chkCumulateByCostCenter.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(35, 246);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(185, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Tüm Masraf Merkezleri Kümüle Edilsin";
            // 
            // chkCumulateByBranch
            // 
            this.chkCumulateByBranch.AutoSize = true;
            this.chkCumulateByBranch.Location = new System.Drawing.Point(205, 128);
            this.chkCumulateByBranch.Name = "chkCumulateByBranch";
            this.chkCumulateByBranch.Size = new System.Drawing.Size(15, 14);
            this.chkCumulateByBranch.TabIndex = 3;
            this.chkCumulateByBranch.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(35, 128);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(148, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "İş Yeri  Bazında Kırılım Yapılsın";
            // 
            // cbPeriods
            // 
            this.cbPeriods.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPeriods.FormattingEnabled = true;
            this.cbPeriods.Location = new System.Drawing.Point(135, 266);
            this.cbPeriods.Name = "cbPeriods";
            this.cbPeriods.Size = new System.Drawing.Size(278, 21);
            this.cbPeriods.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(36, 269);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Bordro Dönemi";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(37, 148);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Masraf Merkezi";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(35, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "İş Yeri *";
            // 
            // cbTenant
            // 
            this.cbTenant.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTenant.FormattingEnabled = true;
            this.cbTenant.Location = new System.Drawing.Point(134, 16);
            this.cbTenant.Name = "cbTenant";
            this.cbTenant.Size = new System.Drawing.Size(278, 21);
            this.cbTenant.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(35, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Tenant ID *";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.txtOutput);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.pnlFillter);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(5, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(511, 424);
            this.panel1.TabIndex = 2;
            // 
            // txtOutput
            // 
            this.txtOutput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtOutput.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtOutput.Location = new System.Drawing.Point(0, 318);
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.Size = new System.Drawing.Size(511, 68);
            this.txtOutput.TabIndex = 29;
            this.txtOutput.Text = "";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnCreateVoucher);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 386);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(511, 38);
            this.panel2.TabIndex = 28;
            // 
            // btnCreateVoucher
            // 
            this.btnCreateVoucher.Location = new System.Drawing.Point(134, 6);
            this.btnCreateVoucher.Name = "btnCreateVoucher";
            this.btnCreateVoucher.Size = new System.Drawing.Size(246, 23);
            this.btnCreateVoucher.TabIndex = 0;
            this.btnCreateVoucher.Text = "Fis Oluştur";
            this.btnCreateVoucher.UseVisualStyleBackColor = true;
            this.btnCreateVoucher.Click += new System.EventHandler(this.btnGetRecords_Click);
            // 
            // FrmMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(521, 455);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Name = "FrmMain";
            this.Text = "FrmMain";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMain_FormClosed);
            this.Shown += new System.EventHandler(this.FrmMain_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmMain_KeyDown);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.pnlFillter.ResumeLayout(false);
            this.pnlFillter.PerformLayout();
            this.PopupMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLoader)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlFillter;
        private System.Windows.Forms.Button btnProjectCode;
        private System.Windows.Forms.TextBox txtProjectCode;
        private System.Windows.Forms.Label lblProjectCode;
        private System.Windows.Forms.CheckBox chkCumulateByCostCenter;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox chkCumulateByBranch;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbPeriods;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbTenant;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox picLoader;
        private System.Windows.Forms.RichTextBox txtOutput;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnCreateVoucher;
        private System.Windows.Forms.CheckedListBox chkCostListBox;
        private System.Windows.Forms.CheckedListBox chkBranchListBox;
        private System.Windows.Forms.ContextMenuStrip PopupMenu;
        private System.Windows.Forms.ToolStripMenuItem PopSelectAll;
        private System.Windows.Forms.ToolStripMenuItem PopUnSelectAll;
    }
}
