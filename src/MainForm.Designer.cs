using System.Windows.Forms;
using ZedGraph;
using Label = System.Windows.Forms.Label;
namespace DSULogger
{
    partial class MainForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.zedGraphFrame1 = new ZedGraph.ZedGraphControl();
            this.labelCh1 = new System.Windows.Forms.Label();
            this.labelCh2 = new System.Windows.Forms.Label();
            this.labelCh3 = new System.Windows.Forms.Label();
            this.labelCh4 = new System.Windows.Forms.Label();
            this.updateTimer = new System.Windows.Forms.Timer(this.components);
            this.tabFrames = new System.Windows.Forms.TabControl();
            this.tabFrame1 = new System.Windows.Forms.TabPage();
            this.cbxLoadAgainstTime1 = new System.Windows.Forms.CheckBox();
            this.lblFrameSamples1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblFrameStatus1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnStartTest1 = new System.Windows.Forms.Button();
            this.tabFrame2 = new System.Windows.Forms.TabPage();
            this.cbxLoadAgainstTime2 = new System.Windows.Forms.CheckBox();
            this.lblFrameSamples2 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lblFrameStatus2 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.btnStartTest2 = new System.Windows.Forms.Button();
            this.zedGraphFrame2 = new ZedGraph.ZedGraphControl();
            this.tabHistory = new System.Windows.Forms.TabPage();
            this.cbxLoadAgainstTimeResults = new System.Windows.Forms.CheckBox();
            this.listViewDataset = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.listViewTestSummary = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.zedGraphHistory = new ZedGraph.ZedGraphControl();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.treeViewTests = new System.Windows.Forms.TreeView();
            this.btnRefreshDirs = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.btnConnect = new System.Windows.Forms.Button();
            this.txtHostname = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbSerialPort = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.commsSettings = new System.Windows.Forms.GroupBox();
            this.rbEthernet = new System.Windows.Forms.RadioButton();
            this.rbRS232 = new System.Windows.Forms.RadioButton();
            this.btnRefreshSerialPorts = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnExit = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.btnTest = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnClearNVData = new System.Windows.Forms.Button();
            this.tabFrames.SuspendLayout();
            this.tabFrame1.SuspendLayout();
            this.tabFrame2.SuspendLayout();
            this.tabHistory.SuspendLayout();
            this.commsSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // zedGraphFrame1
            // 
            this.zedGraphFrame1.Location = new System.Drawing.Point(6, 6);
            this.zedGraphFrame1.Name = "zedGraphFrame1";
            this.zedGraphFrame1.ScrollGrace = 0D;
            this.zedGraphFrame1.ScrollMaxX = 0D;
            this.zedGraphFrame1.ScrollMaxY = 0D;
            this.zedGraphFrame1.ScrollMaxY2 = 0D;
            this.zedGraphFrame1.ScrollMinX = 0D;
            this.zedGraphFrame1.ScrollMinY = 0D;
            this.zedGraphFrame1.ScrollMinY2 = 0D;
            this.zedGraphFrame1.Size = new System.Drawing.Size(927, 527);
            this.zedGraphFrame1.TabIndex = 0;
            // 
            // labelCh1
            // 
            this.labelCh1.AutoSize = false;
            this.labelCh1.BackColor = System.Drawing.Color.Black;
            this.labelCh1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelCh1.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCh1.ForeColor = System.Drawing.Color.Yellow;
            this.labelCh1.Location = new System.Drawing.Point(45, 130);
            this.labelCh1.Name = "labelCh1";
            this.labelCh1.Size = new System.Drawing.Size(121, 31);
            this.labelCh1.TabIndex = 1;
            this.labelCh1.Text = "0.00 kN";
            this.labelCh1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelCh2
            // 
            this.labelCh2.AutoSize = false;
            this.labelCh2.BackColor = System.Drawing.Color.Black;
            this.labelCh2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelCh2.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCh2.ForeColor = System.Drawing.Color.Yellow;
            this.labelCh2.Location = new System.Drawing.Point(45, 195);
            this.labelCh2.Name = "labelCh2";
            this.labelCh2.Size = new System.Drawing.Size(121, 31);
            this.labelCh2.TabIndex = 1;
            this.labelCh2.Text = "0.00 mm";
            this.labelCh2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelCh3
            // 
            this.labelCh3.AutoSize = false;
            this.labelCh3.BackColor = System.Drawing.Color.Black;
            this.labelCh3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelCh3.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCh3.ForeColor = System.Drawing.Color.Yellow;
            this.labelCh3.Location = new System.Drawing.Point(45, 260);
            this.labelCh3.Name = "labelCh3";
            this.labelCh3.Size = new System.Drawing.Size(121, 31);
            this.labelCh3.TabIndex = 1;
            this.labelCh3.Text = "0.00 kN";
            this.labelCh3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelCh4
            // 
            this.labelCh4.AutoSize = false;
            this.labelCh4.BackColor = System.Drawing.Color.Black;
            this.labelCh4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelCh4.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCh4.ForeColor = System.Drawing.Color.Yellow;
            this.labelCh4.Location = new System.Drawing.Point(45, 325);
            this.labelCh4.Name = "labelCh4";
            this.labelCh4.Size = new System.Drawing.Size(121, 31);
            this.labelCh4.TabIndex = 1;
            this.labelCh4.Text = "0.00 mm";
            this.labelCh4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // updateTimer
            // 
            this.updateTimer.Interval = 500;
            this.updateTimer.Tick += new System.EventHandler(this.updateTimer_Tick);
            // 
            // tabFrames
            // 
            this.tabFrames.Controls.Add(this.tabFrame1);
            this.tabFrames.Controls.Add(this.tabFrame2);
            this.tabFrames.Controls.Add(this.tabHistory);
            this.tabFrames.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabFrames.Location = new System.Drawing.Point(217, 24);
            this.tabFrames.Multiline = true;
            this.tabFrames.Name = "tabFrames";
            this.tabFrames.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tabFrames.RightToLeftLayout = true;
            this.tabFrames.SelectedIndex = 0;
            this.tabFrames.Size = new System.Drawing.Size(947, 615);
            this.tabFrames.TabIndex = 7;
            // 
            // tabFrame1
            // 
            this.tabFrame1.Controls.Add(this.cbxLoadAgainstTime1);
            this.tabFrame1.Controls.Add(this.lblFrameSamples1);
            this.tabFrame1.Controls.Add(this.label7);
            this.tabFrame1.Controls.Add(this.lblFrameStatus1);
            this.tabFrame1.Controls.Add(this.label6);
            this.tabFrame1.Controls.Add(this.zedGraphFrame1);
            this.tabFrame1.Controls.Add(this.btnStartTest1);
            this.tabFrame1.Location = new System.Drawing.Point(4, 24);
            this.tabFrame1.Name = "tabFrame1";
            this.tabFrame1.Padding = new System.Windows.Forms.Padding(3);
            this.tabFrame1.Size = new System.Drawing.Size(939, 587);
            this.tabFrame1.TabIndex = 0;
            this.tabFrame1.Text = "Frame 1";
            this.tabFrame1.UseVisualStyleBackColor = true;
            // 
            // cbxLoadAgainstTime1
            // 
            this.cbxLoadAgainstTime1.AutoSize = true;
            this.cbxLoadAgainstTime1.Enabled = false;
            this.cbxLoadAgainstTime1.Location = new System.Drawing.Point(603, 554);
            this.cbxLoadAgainstTime1.Name = "cbxLoadAgainstTime1";
            this.cbxLoadAgainstTime1.Size = new System.Drawing.Size(163, 19);
            this.cbxLoadAgainstTime1.TabIndex = 6;
            this.cbxLoadAgainstTime1.Text = "Display load against time";
            this.cbxLoadAgainstTime1.UseVisualStyleBackColor = true;
            this.cbxLoadAgainstTime1.CheckedChanged += new System.EventHandler(this.cbxLoadAgainstTime1_CheckedChanged);
            // 
            // lblFrameSamples1
            // 
            this.lblFrameSamples1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblFrameSamples1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFrameSamples1.Location = new System.Drawing.Point(331, 551);
            this.lblFrameSamples1.Name = "lblFrameSamples1";
            this.lblFrameSamples1.Size = new System.Drawing.Size(71, 23);
            this.lblFrameSamples1.TabIndex = 5;
            this.lblFrameSamples1.Text = "0";
            this.lblFrameSamples1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(268, 554);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(59, 15);
            this.label7.TabIndex = 5;
            this.label7.Text = "Samples:";
            // 
            // lblFrameStatus1
            // 
            this.lblFrameStatus1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblFrameStatus1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFrameStatus1.Location = new System.Drawing.Point(66, 551);
            this.lblFrameStatus1.Name = "lblFrameStatus1";
            this.lblFrameStatus1.Size = new System.Drawing.Size(177, 23);
            this.lblFrameStatus1.TabIndex = 5;
            this.lblFrameStatus1.Text = "No test selected";
            this.lblFrameStatus1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 554);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 15);
            this.label6.TabIndex = 5;
            this.label6.Text = "Frame 1:";
            // 
            // btnStartTest1
            // 
            this.btnStartTest1.BackColor = System.Drawing.SystemColors.Control;
            this.btnStartTest1.Enabled = false;
            this.btnStartTest1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStartTest1.ForeColor = System.Drawing.Color.Black;
            this.btnStartTest1.Location = new System.Drawing.Point(453, 546);
            this.btnStartTest1.Name = "btnStartTest1";
            this.btnStartTest1.Size = new System.Drawing.Size(81, 31);
            this.btnStartTest1.TabIndex = 4;
            this.btnStartTest1.Text = "START";
            this.btnStartTest1.UseVisualStyleBackColor = false;
            this.btnStartTest1.Click += new System.EventHandler(this.btnStartTest1_Click);
            // 
            // tabFrame2
            // 
            this.tabFrame2.Controls.Add(this.cbxLoadAgainstTime2);
            this.tabFrame2.Controls.Add(this.lblFrameSamples2);
            this.tabFrame2.Controls.Add(this.label11);
            this.tabFrame2.Controls.Add(this.lblFrameStatus2);
            this.tabFrame2.Controls.Add(this.label8);
            this.tabFrame2.Controls.Add(this.btnStartTest2);
            this.tabFrame2.Controls.Add(this.zedGraphFrame2);
            this.tabFrame2.Location = new System.Drawing.Point(4, 24);
            this.tabFrame2.Name = "tabFrame2";
            this.tabFrame2.Padding = new System.Windows.Forms.Padding(3);
            this.tabFrame2.Size = new System.Drawing.Size(939, 587);
            this.tabFrame2.TabIndex = 1;
            this.tabFrame2.Text = "Frame 2";
            this.tabFrame2.UseVisualStyleBackColor = true;
            // 
            // cbxLoadAgainstTime2
            // 
            this.cbxLoadAgainstTime2.AutoSize = true;
            this.cbxLoadAgainstTime2.Enabled = false;
            this.cbxLoadAgainstTime2.Location = new System.Drawing.Point(603, 554);
            this.cbxLoadAgainstTime2.Name = "cbxLoadAgainstTime2";
            this.cbxLoadAgainstTime2.Size = new System.Drawing.Size(163, 19);
            this.cbxLoadAgainstTime2.TabIndex = 11;
            this.cbxLoadAgainstTime2.Text = "Display load against time";
            this.cbxLoadAgainstTime2.UseVisualStyleBackColor = true;
            this.cbxLoadAgainstTime2.CheckedChanged += new System.EventHandler(this.cbxLoadAgainstTime2_CheckedChanged);
            // 
            // lblFrameSamples2
            // 
            this.lblFrameSamples2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblFrameSamples2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFrameSamples2.Location = new System.Drawing.Point(331, 551);
            this.lblFrameSamples2.Name = "lblFrameSamples2";
            this.lblFrameSamples2.Size = new System.Drawing.Size(71, 23);
            this.lblFrameSamples2.TabIndex = 9;
            this.lblFrameSamples2.Text = "0";
            this.lblFrameSamples2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(268, 554);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(59, 15);
            this.label11.TabIndex = 10;
            this.label11.Text = "Samples:";
            // 
            // lblFrameStatus2
            // 
            this.lblFrameStatus2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblFrameStatus2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFrameStatus2.Location = new System.Drawing.Point(66, 551);
            this.lblFrameStatus2.Name = "lblFrameStatus2";
            this.lblFrameStatus2.Size = new System.Drawing.Size(177, 23);
            this.lblFrameStatus2.TabIndex = 8;
            this.lblFrameStatus2.Text = "No test selected";
            this.lblFrameStatus2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 554);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 15);
            this.label8.TabIndex = 7;
            this.label8.Text = "Frame 2:";
            // 
            // btnStartTest2
            // 
            this.btnStartTest2.BackColor = System.Drawing.SystemColors.Control;
            this.btnStartTest2.Enabled = false;
            this.btnStartTest2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStartTest2.ForeColor = System.Drawing.Color.Black;
            this.btnStartTest2.Location = new System.Drawing.Point(453, 546);
            this.btnStartTest2.Name = "btnStartTest2";
            this.btnStartTest2.Size = new System.Drawing.Size(81, 31);
            this.btnStartTest2.TabIndex = 6;
            this.btnStartTest2.Text = "START";
            this.btnStartTest2.UseVisualStyleBackColor = false;
            this.btnStartTest2.Click += new System.EventHandler(this.btnStartTest2_Click);
            // 
            // zedGraphFrame2
            // 
            this.zedGraphFrame2.Location = new System.Drawing.Point(6, 6);
            this.zedGraphFrame2.Name = "zedGraphFrame2";
            this.zedGraphFrame2.ScrollGrace = 0D;
            this.zedGraphFrame2.ScrollMaxX = 0D;
            this.zedGraphFrame2.ScrollMaxY = 0D;
            this.zedGraphFrame2.ScrollMaxY2 = 0D;
            this.zedGraphFrame2.ScrollMinX = 0D;
            this.zedGraphFrame2.ScrollMinY = 0D;
            this.zedGraphFrame2.ScrollMinY2 = 0D;
            this.zedGraphFrame2.Size = new System.Drawing.Size(927, 527);
            this.zedGraphFrame2.TabIndex = 1;
            // 
            // tabHistory
            // 
            this.tabHistory.Controls.Add(this.cbxLoadAgainstTimeResults);
            this.tabHistory.Controls.Add(this.listViewDataset);
            this.tabHistory.Controls.Add(this.listViewTestSummary);
            this.tabHistory.Controls.Add(this.zedGraphHistory);
            this.tabHistory.Controls.Add(this.label4);
            this.tabHistory.Controls.Add(this.label3);
            this.tabHistory.Controls.Add(this.label2);
            this.tabHistory.Controls.Add(this.treeViewTests);
            this.tabHistory.Controls.Add(this.btnClearNVData);
            this.tabHistory.Controls.Add(this.btnRefreshDirs);
            this.tabHistory.Controls.Add(this.buttonSave);
            this.tabHistory.Location = new System.Drawing.Point(4, 24);
            this.tabHistory.Name = "tabHistory";
            this.tabHistory.Padding = new System.Windows.Forms.Padding(3);
            this.tabHistory.Size = new System.Drawing.Size(939, 587);
            this.tabHistory.TabIndex = 2;
            this.tabHistory.Text = "Test Results";
            this.tabHistory.UseVisualStyleBackColor = true;
            // 
            // cbxLoadAgainstTimeResults
            // 
            this.cbxLoadAgainstTimeResults.AutoSize = true;
            this.cbxLoadAgainstTimeResults.Enabled = false;
            this.cbxLoadAgainstTimeResults.Location = new System.Drawing.Point(759, 370);
            this.cbxLoadAgainstTimeResults.Name = "cbxLoadAgainstTimeResults";
            this.cbxLoadAgainstTimeResults.Size = new System.Drawing.Size(163, 19);
            this.cbxLoadAgainstTimeResults.TabIndex = 13;
            this.cbxLoadAgainstTimeResults.Text = "Display load against time";
            this.cbxLoadAgainstTimeResults.UseVisualStyleBackColor = true;
            this.cbxLoadAgainstTimeResults.CheckedChanged += new System.EventHandler(this.cbxLoadAgainstTimeResults_CheckedChanged);
            // 
            // listViewDataset
            // 
            this.listViewDataset.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.listViewDataset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewDataset.FullRowSelect = true;
            this.listViewDataset.GridLines = true;
            this.listViewDataset.Location = new System.Drawing.Point(537, 396);
            this.listViewDataset.Name = "listViewDataset";
            this.listViewDataset.Size = new System.Drawing.Size(380, 170);
            this.listViewDataset.TabIndex = 12;
            this.listViewDataset.UseCompatibleStateImageBehavior = false;
            this.listViewDataset.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Control";
            this.columnHeader3.Width = 102;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Displacement (mm)";
            this.columnHeader4.Width = 129;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Load (kN)";
            this.columnHeader5.Width = 114;
            // 
            // listViewTestSummary
            // 
            this.listViewTestSummary.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listViewTestSummary.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewTestSummary.FullRowSelect = true;
            this.listViewTestSummary.GridLines = true;
            this.listViewTestSummary.Location = new System.Drawing.Point(256, 396);
            this.listViewTestSummary.Name = "listViewTestSummary";
            this.listViewTestSummary.Size = new System.Drawing.Size(260, 170);
            this.listViewTestSummary.TabIndex = 12;
            this.listViewTestSummary.UseCompatibleStateImageBehavior = false;
            this.listViewTestSummary.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Item";
            this.columnHeader1.Width = 83;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Value";
            this.columnHeader2.Width = 150;
            // 
            // zedGraphHistory
            // 
            this.zedGraphHistory.Location = new System.Drawing.Point(256, 24);
            this.zedGraphHistory.Name = "zedGraphHistory";
            this.zedGraphHistory.ScrollGrace = 0D;
            this.zedGraphHistory.ScrollMaxX = 0D;
            this.zedGraphHistory.ScrollMaxY = 0D;
            this.zedGraphHistory.ScrollMaxY2 = 0D;
            this.zedGraphHistory.ScrollMinX = 0D;
            this.zedGraphHistory.ScrollMinY = 0D;
            this.zedGraphHistory.ScrollMinY2 = 0D;
            this.zedGraphHistory.Size = new System.Drawing.Size(661, 341);
            this.zedGraphHistory.TabIndex = 11;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(534, 379);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Data values:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(253, 379);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Settings:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 15);
            this.label2.TabIndex = 9;
            this.label2.Text = "Select test:";
            // 
            // treeViewTests
            // 
            this.treeViewTests.Location = new System.Drawing.Point(23, 24);
            this.treeViewTests.Name = "treeViewTests";
            this.treeViewTests.Size = new System.Drawing.Size(213, 508);
            this.treeViewTests.TabIndex = 0;
            this.treeViewTests.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewTests_BeforeExpand);
            this.treeViewTests.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewTests_ItemDrag);
            this.treeViewTests.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewTests_NodeMouseDoubleClick);
            this.treeViewTests.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.treeViewTests_QueryContinueDrag);
            // 
            // btnRefreshDirs
            // 
            this.btnRefreshDirs.Image = ((System.Drawing.Image)(resources.GetObject("btnRefreshDirs.Image")));
            this.btnRefreshDirs.Location = new System.Drawing.Point(177, 538);
            this.btnRefreshDirs.Name = "btnRefreshDirs";
            this.btnRefreshDirs.Size = new System.Drawing.Size(28, 28);
            this.btnRefreshDirs.TabIndex = 4;
            this.toolTip1.SetToolTip(this.btnRefreshDirs, "Refresh Directory");
            this.btnRefreshDirs.UseVisualStyleBackColor = true;
            this.btnRefreshDirs.Click += new System.EventHandler(this.btnRefreshDirs_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Enabled = false;
            this.buttonSave.Image = global::DSULogger.Properties.Resources.save;
            this.buttonSave.Location = new System.Drawing.Point(208, 538);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(28, 28);
            this.buttonSave.TabIndex = 4;
            this.toolTip1.SetToolTip(this.buttonSave, "Save Test Results");
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSaveFile_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConnect.Location = new System.Drawing.Point(108, 614);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(80, 25);
            this.btnConnect.TabIndex = 4;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // txtHostname
            // 
            this.txtHostname.Location = new System.Drawing.Point(22, 92);
            this.txtHostname.Name = "txtHostname";
            this.txtHostname.Size = new System.Drawing.Size(109, 21);
            this.txtHostname.TabIndex = 8;
            this.txtHostname.Text = "BRAMEDEX-DSU01";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(118, 15);
            this.label1.TabIndex = 9;
            this.label1.Text = "Host name / IP addr.";
            // 
            // cbSerialPort
            // 
            this.cbSerialPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSerialPort.FormattingEnabled = true;
            this.cbSerialPort.Location = new System.Drawing.Point(23, 142);
            this.cbSerialPort.Name = "cbSerialPort";
            this.cbSerialPort.Size = new System.Drawing.Size(81, 23);
            this.cbSerialPort.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(22, 124);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(67, 15);
            this.label5.TabIndex = 9;
            this.label5.Text = "Serial Port:";
            // 
            // commsSettings
            // 
            this.commsSettings.Controls.Add(this.rbEthernet);
            this.commsSettings.Controls.Add(this.rbRS232);
            this.commsSettings.Controls.Add(this.txtHostname);
            this.commsSettings.Controls.Add(this.cbSerialPort);
            this.commsSettings.Controls.Add(this.btnRefreshSerialPorts);
            this.commsSettings.Controls.Add(this.label1);
            this.commsSettings.Controls.Add(this.label5);
            this.commsSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.commsSettings.Location = new System.Drawing.Point(22, 405);
            this.commsSettings.Name = "commsSettings";
            this.commsSettings.Size = new System.Drawing.Size(166, 181);
            this.commsSettings.TabIndex = 11;
            this.commsSettings.TabStop = false;
            this.commsSettings.Text = "  Communication Settings";
            // 
            // rbEthernet
            // 
            this.rbEthernet.AutoSize = true;
            this.rbEthernet.Checked = true;
            this.rbEthernet.Enabled = false;
            this.rbEthernet.Location = new System.Drawing.Point(23, 24);
            this.rbEthernet.Name = "rbEthernet";
            this.rbEthernet.Size = new System.Drawing.Size(71, 19);
            this.rbEthernet.TabIndex = 11;
            this.rbEthernet.TabStop = true;
            this.rbEthernet.Text = "Ethernet";
            this.rbEthernet.UseVisualStyleBackColor = true;
            this.rbEthernet.CheckedChanged += new System.EventHandler(this.radioButtonEthernet_CheckedChanged);
            // 
            // rbRS232
            // 
            this.rbRS232.AutoSize = true;
            this.rbRS232.Enabled = false;
            this.rbRS232.Location = new System.Drawing.Point(23, 44);
            this.rbRS232.Name = "rbRS232";
            this.rbRS232.Size = new System.Drawing.Size(63, 19);
            this.rbRS232.TabIndex = 11;
            this.rbRS232.Text = "RS232";
            this.rbRS232.UseVisualStyleBackColor = true;
            this.rbRS232.CheckedChanged += new System.EventHandler(this.radioButtonRS232_CheckedChanged);
            // 
            // btnRefreshSerialPorts
            // 
            this.btnRefreshSerialPorts.Image = ((System.Drawing.Image)(resources.GetObject("btnRefreshSerialPorts.Image")));
            this.btnRefreshSerialPorts.Location = new System.Drawing.Point(109, 140);
            this.btnRefreshSerialPorts.Name = "btnRefreshSerialPorts";
            this.btnRefreshSerialPorts.Size = new System.Drawing.Size(25, 25);
            this.btnRefreshSerialPorts.TabIndex = 4;
            this.toolTip1.SetToolTip(this.btnRefreshSerialPorts, "Refresh Serial Ports");
            this.btnRefreshSerialPorts.UseVisualStyleBackColor = true;
            this.btnRefreshSerialPorts.Click += new System.EventHandler(this.btnRefreshSerialPorts_Click);
            // 
            // btnExit
            // 
            this.btnExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExit.Location = new System.Drawing.Point(22, 614);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(80, 25);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(42, 112);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(49, 16);
            this.label9.TabIndex = 9;
            this.label9.Text = "Load 1";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(42, 176);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(101, 16);
            this.label10.TabIndex = 9;
            this.label10.Text = "Displacement 1";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(42, 242);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(49, 16);
            this.label12.TabIndex = 9;
            this.label12.Text = "Load 2";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(42, 306);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(101, 16);
            this.label13.TabIndex = 9;
            this.label13.Text = "Displacement 2";
            // 
            // btnTest
            // 
            this.btnTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTest.Location = new System.Drawing.Point(63, 374);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(80, 25);
            this.btnTest.TabIndex = 4;
            this.btnTest.Text = "Test";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Visible = false;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::DSULogger.Properties.Resources.BRAMEDEX;
            this.pictureBox1.Location = new System.Drawing.Point(56, 26);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(98, 50);
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            // 
            // btnClearNVData
            // 
            this.btnClearNVData.Image = ((System.Drawing.Image)(resources.GetObject("btnClearNVData.Image")));
            this.btnClearNVData.Location = new System.Drawing.Point(22, 537);
            this.btnClearNVData.Name = "btnClearNVData";
            this.btnClearNVData.Size = new System.Drawing.Size(28, 28);
            this.btnClearNVData.TabIndex = 4;
            this.toolTip1.SetToolTip(this.btnClearNVData, "Delete internal test data");
            this.btnClearNVData.UseVisualStyleBackColor = true;
            this.btnClearNVData.Click += new System.EventHandler(this.btnClearNVData_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1184, 665);
            this.Controls.Add(this.labelCh4);
            this.Controls.Add(this.labelCh3);
            this.Controls.Add(this.labelCh2);
            this.Controls.Add(this.labelCh1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.commsSettings);
            this.Controls.Add(this.tabFrames);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.btnConnect);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DSU Logger - V1.01";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.tabFrames.ResumeLayout(false);
            this.tabFrame1.ResumeLayout(false);
            this.tabFrame1.PerformLayout();
            this.tabFrame2.ResumeLayout(false);
            this.tabFrame2.PerformLayout();
            this.tabHistory.ResumeLayout(false);
            this.tabHistory.PerformLayout();
            this.commsSettings.ResumeLayout(false);
            this.commsSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ZedGraphControl zedGraphFrame1;
        private Label labelCh1;
        private Label labelCh2;
        private Label labelCh3;
        private Label labelCh4;
        private System.Windows.Forms.Timer updateTimer;
        private TabControl tabFrames;
        private TabPage tabFrame1;
        private TabPage tabFrame2;
        private ZedGraphControl zedGraphFrame2;
        private Button btnConnect;
        private TextBox txtHostname;
        private Label label1;
        private TabPage tabHistory;
        private Label label2;
        private TreeView treeViewTests;
        private ZedGraphControl zedGraphHistory;
        private Button buttonSave;
        private ListView listViewTestSummary;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ListView listViewDataset;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private Label label4;
        private Label label3;
        private System.Windows.Forms.ComboBox cbSerialPort;
        private Label label5;
        private GroupBox commsSettings;
        private RadioButton rbEthernet;
        private RadioButton rbRS232;
        private Button btnRefreshSerialPorts;
        private Button btnRefreshDirs;
        private System.Windows.Forms.ToolTip toolTip1;
        private Button btnStartTest1;
        private Label lblFrameStatus1;
        private Label label6;
        private Label lblFrameStatus2;
        private Label label8;
        private Button btnStartTest2;
        private Button btnExit;
        private Label lblFrameSamples1;
        private Label label7;
        private Label lblFrameSamples2;
        private Label label11;
        private PictureBox pictureBox1;
        private Label label9;
        private Label label10;
        private Label label12;
        private Label label13;
        private Button btnTest;
        private CheckBox cbxLoadAgainstTime1;
        private CheckBox cbxLoadAgainstTime2;
        private CheckBox cbxLoadAgainstTimeResults;
        private Button btnClearNVData;
        
    }
}
