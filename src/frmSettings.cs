/*
 * A settings dialog that copies the static Settings values into its controls on Load and, when
 * Save is clicked, writes them back and calls Save on the Settings instance it was given. All
 * option pages are panels on the one form. A tree click looks up the lower-cased node text in the
 * panels table, and PlacePanel moves that panel into view while parking the previous one outside
 * the visible area. The browse buttons share one folder dialog and fill a path box only when the
 * expected executable is in the chosen folder. Validating handlers on the two size boxes and the
 * Python path box keep focus on bad input.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace guie
{
	public class frmSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Keys are the lower-cased tree node texts, so a new page needs a node and a key whose
		/// lower-cased spellings match.
		/// </summary>
		private Hashtable panels;
		/// <summary>
		/// The page now shown at (160,17), or null before the first PlacePanel call.
		/// </summary>
		private System.Windows.Forms.Panel currentPanel;

		private Validation validation;

		private frmMain main;
		/// <summary>
		/// Only Save is called on this instance; the values themselves are read and written through
		/// Settings' static members.
		/// </summary>
		public  Settings settings;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.Windows.Forms.TreeView treeOptions;
		private System.Windows.Forms.Panel pnlRuby;
		private System.Windows.Forms.CheckBox cbUseRbDefault;
		private System.Windows.Forms.Button btnRubyBrowse;
		private System.Windows.Forms.TextBox txtRubyPath;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Panel pnlPython;
		private System.Windows.Forms.CheckBox cbUsePyDefault;
		private System.Windows.Forms.Button btnPythonBrowse;
		private System.Windows.Forms.TextBox txtPythonPath;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel pnlExport;
		private System.Windows.Forms.CheckBox cbAskExport;
		private guiTypeSelection guiTypeSelection1;
		private System.Windows.Forms.CheckBox cbShowCode;
		private System.Windows.Forms.Panel pnlGeneral;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton rbWindowStateRes;
		private System.Windows.Forms.RadioButton rbWindowStateMax;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox checkAskClose;
		private System.Windows.Forms.Panel pnlPerl;
		private System.Windows.Forms.CheckBox cbUsePlDefault;
		private System.Windows.Forms.Button btnPerlBrowse;
		private System.Windows.Forms.TextBox txtPerlPath;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Panel pnlIronPython;
		private System.Windows.Forms.Button btnIronPythonBrowse;
		private System.Windows.Forms.TextBox txtIronPythonPath;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.RadioButton rbSpace;
		private System.Windows.Forms.RadioButton rbTab;
		private System.Windows.Forms.MaskedTextBox mtxtHeight;
		private System.Windows.Forms.MaskedTextBox mtxtWidth;
		private System.Windows.Forms.MaskedTextBox mtxtNumSpace;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmSettings(frmMain main, Settings settings)
		{
			this.main   = main;
			this.settings = settings;

			validation = new Validation();

			InitializeComponent();
			
			// Filled after InitializeComponent, because the panel fields are still null before it
			// runs.
			panels = new Hashtable();
			panels["general"] = pnlGeneral;
			panels["export"]  = pnlExport;
			panels["python"]  = pnlPython;
			panels["ruby"]    = pnlRuby;
			panels["perl"]    = pnlPerl;
			panels["ironpython"] = pnlIronPython;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("General");
			System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Python");
			System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Ruby");
			System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Perl");
			System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("IronPython");
			System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Export", new System.Windows.Forms.TreeNode[] {
																																		   treeNode2,
																																		   treeNode3,
																																		   treeNode4,
																																		   treeNode5});
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.treeOptions = new System.Windows.Forms.TreeView();
			this.pnlGeneral = new System.Windows.Forms.Panel();
			this.mtxtHeight = new System.Windows.Forms.MaskedTextBox();
			this.mtxtWidth = new System.Windows.Forms.MaskedTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.rbWindowStateRes = new System.Windows.Forms.RadioButton();
			this.rbWindowStateMax = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.checkAskClose = new System.Windows.Forms.CheckBox();
			this.pnlExport = new System.Windows.Forms.Panel();
			this.mtxtNumSpace = new System.Windows.Forms.MaskedTextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.cbAskExport = new System.Windows.Forms.CheckBox();
			this.label11 = new System.Windows.Forms.Label();
			this.cbShowCode = new System.Windows.Forms.CheckBox();
			this.rbSpace = new System.Windows.Forms.RadioButton();
			this.rbTab = new System.Windows.Forms.RadioButton();
			this.pnlPython = new System.Windows.Forms.Panel();
			this.pnlIronPython = new System.Windows.Forms.Panel();
			this.btnIronPythonBrowse = new System.Windows.Forms.Button();
			this.txtIronPythonPath = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.cbUsePyDefault = new System.Windows.Forms.CheckBox();
			this.btnPythonBrowse = new System.Windows.Forms.Button();
			this.txtPythonPath = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.pnlRuby = new System.Windows.Forms.Panel();
			this.cbUseRbDefault = new System.Windows.Forms.CheckBox();
			this.btnRubyBrowse = new System.Windows.Forms.Button();
			this.txtRubyPath = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.pnlPerl = new System.Windows.Forms.Panel();
			this.cbUsePlDefault = new System.Windows.Forms.CheckBox();
			this.btnPerlBrowse = new System.Windows.Forms.Button();
			this.txtPerlPath = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.guiTypeSelection1 = new guie.guiTypeSelection();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.pnlGeneral.SuspendLayout();
			this.pnlExport.SuspendLayout();
			this.pnlPython.SuspendLayout();
			this.pnlIronPython.SuspendLayout();
			this.pnlRuby.SuspendLayout();
			this.pnlPerl.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnSave
			// 
			this.btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
			this.btnSave.Location = new System.Drawing.Point(323, 240);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 1;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.CausesValidation = false;
			this.btnCancel.Location = new System.Drawing.Point(158, 240);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// treeOptions
			// 
			this.treeOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.treeOptions.Location = new System.Drawing.Point(14, 17);
			this.treeOptions.Name = "treeOptions";
			treeNode1.Name = "nodeGeneral";
			treeNode1.Text = "General";
			treeNode2.Name = "nodePython";
			treeNode2.Text = "Python";
			treeNode3.Name = "nodeRuby";
			treeNode3.Text = "Ruby";
			treeNode4.Name = "nodePerl";
			treeNode4.Text = "Perl";
			treeNode5.Name = "nodeIronPython";
			treeNode5.Text = "IronPython";
			treeNode6.Name = "nodeExport";
			treeNode6.Text = "Export";
			this.treeOptions.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
																					treeNode1,
																					treeNode6});
			this.treeOptions.Size = new System.Drawing.Size(131, 216);
			this.treeOptions.TabIndex = 12;
			this.treeOptions.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeOptions_NodeMouseClick);
			// 
			// pnlGeneral
			// 
			this.pnlGeneral.BackColor = System.Drawing.Color.LemonChiffon;
			this.pnlGeneral.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlGeneral.Controls.Add(this.mtxtHeight);
			this.pnlGeneral.Controls.Add(this.mtxtWidth);
			this.pnlGeneral.Controls.Add(this.label3);
			this.pnlGeneral.Controls.Add(this.label2);
			this.pnlGeneral.Controls.Add(this.rbWindowStateRes);
			this.pnlGeneral.Controls.Add(this.rbWindowStateMax);
			this.pnlGeneral.Controls.Add(this.label1);
			this.pnlGeneral.Controls.Add(this.checkAskClose);
			this.pnlGeneral.Location = new System.Drawing.Point(617, 275);
			this.pnlGeneral.Name = "pnlGeneral";
			this.pnlGeneral.Size = new System.Drawing.Size(241, 216);
			this.pnlGeneral.TabIndex = 13;
			// 
			// mtxtHeight
			// 
			this.mtxtHeight.Location = new System.Drawing.Point(172, 129);
			this.mtxtHeight.Mask = "0000";
			this.mtxtHeight.Name = "mtxtHeight";
			this.mtxtHeight.PromptChar = ' ';
			this.mtxtHeight.Size = new System.Drawing.Size(34, 20);
			this.mtxtHeight.TabIndex = 20;
			this.mtxtHeight.Validating += delegate(object sender, CancelEventArgs e) { CheckValidSize(mtxtHeight, e); };
			// 
			// mtxtWidth
			// 
			this.mtxtWidth.Location = new System.Drawing.Point(120, 129);
			this.mtxtWidth.Mask = "0000";
			this.mtxtWidth.Name = "mtxtWidth";
			this.mtxtWidth.PromptChar = ' ';
			this.mtxtWidth.Size = new System.Drawing.Size(34, 20);
			this.mtxtWidth.TabIndex = 19;
			this.mtxtWidth.Validating += delegate(object sender, CancelEventArgs e) { CheckValidSize(mtxtWidth, e); };
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(157, 131);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(16, 16);
			this.label3.TabIndex = 17;
			this.label3.Text = "x";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 131);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 16);
			this.label2.TabIndex = 15;
			this.label2.Text = "Initial GUI form size:";
			// 
			// rbWindowStateRes
			// 
			this.rbWindowStateRes.Location = new System.Drawing.Point(15, 85);
			this.rbWindowStateRes.Name = "rbWindowStateRes";
			this.rbWindowStateRes.Size = new System.Drawing.Size(88, 24);
			this.rbWindowStateRes.TabIndex = 14;
			this.rbWindowStateRes.Text = "Restored";
			// 
			// rbWindowStateMax
			// 
			this.rbWindowStateMax.Location = new System.Drawing.Point(15, 61);
			this.rbWindowStateMax.Name = "rbWindowStateMax";
			this.rbWindowStateMax.Size = new System.Drawing.Size(88, 32);
			this.rbWindowStateMax.TabIndex = 13;
			this.rbWindowStateMax.Text = "Maximized";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 50);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 23);
			this.label1.TabIndex = 12;
			this.label1.Text = "Initial window state:";
			// 
			// checkAskClose
			// 
			this.checkAskClose.Location = new System.Drawing.Point(12, 12);
			this.checkAskClose.Name = "checkAskClose";
			this.checkAskClose.Size = new System.Drawing.Size(136, 24);
			this.checkAskClose.TabIndex = 11;
			this.checkAskClose.Text = "Ask before closing";
			// 
			// pnlExport
			// 
			this.pnlExport.BackColor = System.Drawing.Color.LemonChiffon;
			this.pnlExport.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlExport.Controls.Add(this.mtxtNumSpace);
			this.pnlExport.Controls.Add(this.label10);
			this.pnlExport.Controls.Add(this.cbAskExport);
			this.pnlExport.Controls.Add(this.label11);
			this.pnlExport.Controls.Add(this.cbShowCode);
			this.pnlExport.Controls.Add(this.guiTypeSelection1);
			this.pnlExport.Controls.Add(this.rbSpace);
			this.pnlExport.Controls.Add(this.rbTab);
			this.pnlExport.Location = new System.Drawing.Point(36, 298);
			this.pnlExport.Name = "pnlExport";
			this.pnlExport.Size = new System.Drawing.Size(241, 216);
			this.pnlExport.TabIndex = 14;
			// 
			// mtxtNumSpace
			// 
			this.mtxtNumSpace.Location = new System.Drawing.Point(109, 161);
			this.mtxtNumSpace.Mask = "00";
			this.mtxtNumSpace.Name = "mtxtNumSpace";
			this.mtxtNumSpace.PromptChar = ' ';
			this.mtxtNumSpace.Size = new System.Drawing.Size(22, 20);
			this.mtxtNumSpace.TabIndex = 22;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(10, 123);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(115, 13);
			this.label10.TabIndex = 21;
			this.label10.Text = "Choose Spacing Type:";
			// 
			// cbAskExport
			// 
			this.cbAskExport.Location = new System.Drawing.Point(117, 17);
			this.cbAskExport.Name = "cbAskExport";
			this.cbAskExport.Size = new System.Drawing.Size(123, 26);
			this.cbAskExport.TabIndex = 6;
			this.cbAskExport.Text = "Ask before export";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(132, 164);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(46, 13);
			this.label11.TabIndex = 20;
			this.label11.Text = "Spaces.";
			// 
			// cbShowCode
			// 
			this.cbShowCode.Location = new System.Drawing.Point(117, 33);
			this.cbShowCode.Name = "cbShowCode";
			this.cbShowCode.Size = new System.Drawing.Size(123, 52);
			this.cbShowCode.TabIndex = 4;
			this.cbShowCode.Text = "Show code on export";
			// 
			// rbSpace
			// 
			this.rbSpace.AutoSize = true;
			this.rbSpace.Location = new System.Drawing.Point(13, 161);
			this.rbSpace.Name = "rbSpace";
			this.rbSpace.Size = new System.Drawing.Size(56, 17);
			this.rbSpace.TabIndex = 18;
			this.rbSpace.TabStop = true;
			this.rbSpace.Text = "Space";
			this.rbSpace.UseVisualStyleBackColor = true;
			this.rbSpace.CheckedChanged += new System.EventHandler(this.rbSpace_CheckedChanged);
			// 
			// rbTab
			// 
			this.rbTab.AutoSize = true;
			this.rbTab.Location = new System.Drawing.Point(13, 142);
			this.rbTab.Name = "rbTab";
			this.rbTab.Size = new System.Drawing.Size(44, 17);
			this.rbTab.TabIndex = 17;
			this.rbTab.TabStop = true;
			this.rbTab.Text = "Tab";
			this.rbTab.UseVisualStyleBackColor = true;
			this.rbTab.CheckedChanged += new System.EventHandler(this.rbTab_CheckedChanged);
			// 
			// pnlPython
			// 
			this.pnlPython.BackColor = System.Drawing.Color.LemonChiffon;
			this.pnlPython.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlPython.Controls.Add(this.cbUsePyDefault);
			this.pnlPython.Controls.Add(this.btnPythonBrowse);
			this.pnlPython.Controls.Add(this.txtPythonPath);
			this.pnlPython.Controls.Add(this.label4);
			this.pnlPython.Location = new System.Drawing.Point(246, 298);
			this.pnlPython.Name = "pnlPython";
			this.pnlPython.Size = new System.Drawing.Size(241, 216);
			this.pnlPython.TabIndex = 15;
			// 
			// pnlIronPython
			// 
			this.pnlIronPython.BackColor = System.Drawing.Color.LemonChiffon;
			this.pnlIronPython.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlIronPython.Controls.Add(this.btnIronPythonBrowse);
			this.pnlIronPython.Controls.Add(this.txtIronPythonPath);
			this.pnlIronPython.Controls.Add(this.label7);
			this.pnlIronPython.Location = new System.Drawing.Point(480, 271);
			this.pnlIronPython.Name = "pnlIronPython";
			this.pnlIronPython.Size = new System.Drawing.Size(241, 216);
			this.pnlIronPython.TabIndex = 18;
			// 
			// btnIronPythonBrowse
			// 
			this.btnIronPythonBrowse.Location = new System.Drawing.Point(176, 28);
			this.btnIronPythonBrowse.Name = "btnIronPythonBrowse";
			this.btnIronPythonBrowse.Size = new System.Drawing.Size(56, 20);
			this.btnIronPythonBrowse.TabIndex = 11;
			this.btnIronPythonBrowse.Text = "browse";
			this.btnIronPythonBrowse.UseVisualStyleBackColor = true;
			this.btnIronPythonBrowse.Click += new System.EventHandler(this.btnIronPythonBrowse_Click);
			// 
			// txtIronPythonPath
			// 
			this.txtIronPythonPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtIronPythonPath.Location = new System.Drawing.Point(16, 28);
			this.txtIronPythonPath.Name = "txtIronPythonPath";
			this.txtIronPythonPath.Size = new System.Drawing.Size(152, 20);
			this.txtIronPythonPath.TabIndex = 10;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 12);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(100, 23);
			this.label7.TabIndex = 9;
			this.label7.Text = "IronPython Path:";
			// 
			// cbUsePyDefault
			// 
			this.cbUsePyDefault.Location = new System.Drawing.Point(16, 52);
			this.cbUsePyDefault.Name = "cbUsePyDefault";
			this.cbUsePyDefault.Size = new System.Drawing.Size(184, 24);
			this.cbUsePyDefault.TabIndex = 8;
			this.cbUsePyDefault.Text = "Use default .py association";
			this.cbUsePyDefault.CheckedChanged += new System.EventHandler(this.cbUsePyDefault_CheckedChanged);
			// 
			// btnPythonBrowse
			// 
			this.btnPythonBrowse.Location = new System.Drawing.Point(176, 28);
			this.btnPythonBrowse.Name = "btnPythonBrowse";
			this.btnPythonBrowse.Size = new System.Drawing.Size(56, 20);
			this.btnPythonBrowse.TabIndex = 7;
			this.btnPythonBrowse.Text = "browse";
			this.btnPythonBrowse.UseVisualStyleBackColor = true;
			this.btnPythonBrowse.Click += new System.EventHandler(this.btnPythonBrowse_Click);
			// 
			// txtPythonPath
			// 
			this.txtPythonPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPythonPath.Location = new System.Drawing.Point(16, 28);
			this.txtPythonPath.Name = "txtPythonPath";
			this.txtPythonPath.Size = new System.Drawing.Size(152, 20);
			this.txtPythonPath.TabIndex = 6;
			this.txtPythonPath.Validating += new System.ComponentModel.CancelEventHandler(this.txtPythonPath_Validating);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 12);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 23);
			this.label4.TabIndex = 5;
			this.label4.Text = "Python path:";
			// 
			// pnlRuby
			// 
			this.pnlRuby.BackColor = System.Drawing.Color.LemonChiffon;
			this.pnlRuby.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlRuby.Controls.Add(this.cbUseRbDefault);
			this.pnlRuby.Controls.Add(this.btnRubyBrowse);
			this.pnlRuby.Controls.Add(this.txtRubyPath);
			this.pnlRuby.Controls.Add(this.label5);
			this.pnlRuby.Location = new System.Drawing.Point(493, 298);
			this.pnlRuby.Name = "pnlRuby";
			this.pnlRuby.Size = new System.Drawing.Size(241, 216);
			this.pnlRuby.TabIndex = 16;
			// 
			// cbUseRbDefault
			// 
			this.cbUseRbDefault.Location = new System.Drawing.Point(16, 52);
			this.cbUseRbDefault.Name = "cbUseRbDefault";
			this.cbUseRbDefault.Size = new System.Drawing.Size(184, 24);
			this.cbUseRbDefault.TabIndex = 12;
			this.cbUseRbDefault.Text = "Use default .rb association";
			this.cbUseRbDefault.CheckedChanged += new System.EventHandler(this.cbUseRbDefault_CheckedChanged);
			// 
			// btnRubyBrowse
			// 
			this.btnRubyBrowse.Location = new System.Drawing.Point(176, 28);
			this.btnRubyBrowse.Name = "btnRubyBrowse";
			this.btnRubyBrowse.Size = new System.Drawing.Size(56, 20);
			this.btnRubyBrowse.TabIndex = 11;
			this.btnRubyBrowse.Text = "browse";
			this.btnRubyBrowse.UseVisualStyleBackColor = true;
			this.btnRubyBrowse.Click += new System.EventHandler(this.btnRubyBrowse_Click);
			// 
			// txtRubyPath
			// 
			this.txtRubyPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtRubyPath.Location = new System.Drawing.Point(16, 28);
			this.txtRubyPath.Name = "txtRubyPath";
			this.txtRubyPath.Size = new System.Drawing.Size(152, 20);
			this.txtRubyPath.TabIndex = 10;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 12);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(100, 23);
			this.label5.TabIndex = 9;
			this.label5.Text = "Ruby path:";
			// 
			// pnlPerl
			// 
			this.pnlPerl.BackColor = System.Drawing.Color.LemonChiffon;
			this.pnlPerl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlPerl.Controls.Add(this.cbUsePlDefault);
			this.pnlPerl.Controls.Add(this.btnPerlBrowse);
			this.pnlPerl.Controls.Add(this.txtPerlPath);
			this.pnlPerl.Controls.Add(this.label6);
			this.pnlPerl.Location = new System.Drawing.Point(550, 30);
			this.pnlPerl.Name = "pnlPerl";
			this.pnlPerl.Size = new System.Drawing.Size(241, 216);
			this.pnlPerl.TabIndex = 17;
			// 
			// cbUsePlDefault
			// 
			this.cbUsePlDefault.Location = new System.Drawing.Point(16, 52);
			this.cbUsePlDefault.Name = "cbUsePlDefault";
			this.cbUsePlDefault.Size = new System.Drawing.Size(184, 24);
			this.cbUsePlDefault.TabIndex = 12;
			this.cbUsePlDefault.Text = "Use default .pl association";
			this.cbUsePlDefault.CheckedChanged += new System.EventHandler(this.cbUsePlDefault_CheckedChanged);
			// 
			// btnPerlBrowse
			// 
			this.btnPerlBrowse.Location = new System.Drawing.Point(176, 28);
			this.btnPerlBrowse.Name = "btnPerlBrowse";
			this.btnPerlBrowse.Size = new System.Drawing.Size(56, 20);
			this.btnPerlBrowse.TabIndex = 11;
			this.btnPerlBrowse.Text = "browse";
			this.btnPerlBrowse.UseVisualStyleBackColor = true;
			this.btnPerlBrowse.Click += new System.EventHandler(this.btnPerlBrowse_Click);
			// 
			// txtPerlPath
			// 
			this.txtPerlPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPerlPath.Location = new System.Drawing.Point(16, 28);
			this.txtPerlPath.Name = "txtPerlPath";
			this.txtPerlPath.Size = new System.Drawing.Size(152, 20);
			this.txtPerlPath.TabIndex = 10;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 12);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(100, 23);
			this.label6.TabIndex = 9;
			this.label6.Text = "Perl path:";
			// 
			// guiTypeSelection1
			// 
			this.guiTypeSelection1.BackColor = System.Drawing.Color.Transparent;
			this.guiTypeSelection1.Location = new System.Drawing.Point(13, 12);
			this.guiTypeSelection1.Name = "guiTypeSelection1";
			this.guiTypeSelection1.Size = new System.Drawing.Size(120, 98);
			this.guiTypeSelection1.TabIndex = 5;
			// 
			// frmSettings
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(843, 470);
			this.Controls.Add(this.pnlIronPython);
			this.Controls.Add(this.pnlGeneral);
			this.Controls.Add(this.pnlPerl);
			this.Controls.Add(this.pnlRuby);
			this.Controls.Add(this.pnlPython);
			this.Controls.Add(this.pnlExport);
			this.Controls.Add(this.treeOptions);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Settings";
			this.Load += new System.EventHandler(this.frmSettings_Load);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.pnlGeneral.ResumeLayout(false);
			this.pnlGeneral.PerformLayout();
			this.pnlExport.ResumeLayout(false);
			this.pnlExport.PerformLayout();
			this.pnlPython.ResumeLayout(false);
			this.pnlPython.PerformLayout();
			this.pnlIronPython.ResumeLayout(false);
			this.pnlIronPython.PerformLayout();
			this.pnlRuby.ResumeLayout(false);
			this.pnlRuby.PerformLayout();
			this.pnlPerl.ResumeLayout(false);
			this.pnlPerl.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void frmSettings_Load(object sender, System.EventArgs e)
		{
			// Shrinks the designer's 843x470 layout to the Save button's corner, as the layout was
			// scaled to the font, so that only the page moved to (160,17) falls inside the form.
			this.ClientSize = new Size(btnSave.Right + 12, btnSave.Bottom + 12);
			// currentPanel is still null here, so this call only moves the General page into view.
			PlacePanel("general");

			cbShowCode.Checked = Settings.SHOW_CODE;
			checkAskClose.Checked = Settings.MAIN_ASK_EXIT;

			guiTypeSelection1.SetSelection(Settings.SELECTED_GUI_TYPE);
			cbAskExport.Checked = Settings.ASK_GUI_TYPE;

			// An empty path means "use the default association". Ticking the box also fires its
			// CheckedChanged handler, which disables the box again. IronPython has no such
			// checkbox, so its path is always shown as stored.
			if ( Settings.RUBY_PATH == "" )
			{
				txtRubyPath.Enabled = false;
				cbUseRbDefault.Checked = true;
			}
			if ( Settings.PYTHON_PATH == "" )
			{
				txtPythonPath.Enabled = false;
				cbUsePyDefault.Checked = true;
			}
			if ( Settings.PERL_PATH == "" )
			{
				txtPerlPath.Enabled = false;
				cbUsePlDefault.Checked = true;
			}

			if ( Settings.MAIN_OPEN_MAXIMIZED )
			{
				rbWindowStateMax.Checked = true;
			}
			else 
			{
				rbWindowStateRes.Checked = true;
			}

			// Setting rbTab or rbSpace raises its CheckedChanged handler, which sets the same
			// Enabled state as the next line.
			if ( Settings.TABTYPE == TabTypeEnum.Tab )
			{
				rbTab.Checked = true;
				mtxtNumSpace.Enabled = false;
			}
			else
			{
				mtxtNumSpace.Enabled = true;
				rbSpace.Checked = true;
			}

			mtxtNumSpace.Text = Settings.NUMSPACE.ToString();

			mtxtWidth.Text  = Settings.GUIFORM_DEFAULT_SIZE.Width.ToString();
			mtxtHeight.Text = Settings.GUIFORM_DEFAULT_SIZE.Height.ToString();

			txtPythonPath.Text = Settings.PYTHON_PATH;
			txtRubyPath.Text   = Settings.RUBY_PATH;
			txtPerlPath.Text   = Settings.PERL_PATH;
			txtIronPythonPath.Text = Settings.IRONPYTHON_PATH;

			// One dialog serves all four browse buttons, so these options apply to each of them.
			folderBrowserDialog1.ShowNewFolderButton = false;
			folderBrowserDialog1.RootFolder = Environment.SpecialFolder.MyComputer;
		}

		private void cbUsePyDefault_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( cbUsePyDefault.Checked )
			{
				txtPythonPath.Enabled = false;
			}
			else
			{
				txtPythonPath.Enabled = true;
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// A blank space count is refused before anything is stored, and the dialog stays open.
			int numspace;
			if ( !rbTab.Checked && !int.TryParse(mtxtNumSpace.Text, out numspace) )
			{
				errorProvider.SetError(mtxtNumSpace, "bad value entered");
				return;
			}

			Settings.MAIN_ASK_EXIT = checkAskClose.Checked;
			Settings.MAIN_OPEN_MAXIMIZED = rbWindowStateMax.Checked;
			Settings.SHOW_CODE = cbShowCode.Checked;
			Settings.ASK_GUI_TYPE = cbAskExport.Checked;

			Settings.RUBY_PATH = txtRubyPath.Text;
			Settings.IRONPYTHON_PATH = txtIronPythonPath.Text;

			Settings.SELECTED_GUI_TYPE = guiTypeSelection1.GetSelection();

			// The masks allow at most four digits for the size and two for the spaces; the size
			// boxes' Validating checks refuse a blank or out-of-range size before this runs.
			Size size = new Size(Convert.ToInt32(mtxtWidth.Text), Convert.ToInt32(mtxtHeight.Text));
			Settings.GUIFORM_DEFAULT_SIZE = size;

			// Storing an empty string here is what makes frmSettings_Load tick the default box
			// next time. This branch also overrides the earlier plain RUBY_PATH assignment for
			// Ruby below.
			if ( cbUsePyDefault.Checked )
			{
				Settings.PYTHON_PATH = "";
			}
			else
			{
				Settings.PYTHON_PATH = txtPythonPath.Text;
			}

			if ( cbUseRbDefault.Checked )
			{
				Settings.RUBY_PATH = "";
			}
			else
			{
				Settings.RUBY_PATH = txtRubyPath.Text;
			}

			if ( cbUsePlDefault.Checked )
			{
				Settings.PERL_PATH = "";
			}
			else
			{
				Settings.PERL_PATH = txtPerlPath.Text;
			}

			if ( rbTab.Checked )
			{
				Settings.TABTYPE = TabTypeEnum.Tab;
			}
			else
			{
				Settings.TABTYPE = TabTypeEnum.Space;
				// The space count is stored only for the Space choice, so choosing Tab keeps the
				// old NUMSPACE.
				Settings.NUMSPACE = Convert.ToInt32(mtxtNumSpace.Text);
			}
			
			// The static values are already changed when Save runs, so a failed save leaves them
			// changed in memory while the dialog stays open.
			if ( settings.Save() )
			{
				Close();
			}
			else
			{
				ErrorHandling.ReportError("Error saving settings.");
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// btnCancel has CausesValidation off, so a focused box that fails validation cannot
			// block this close, and no Settings value is touched.
			Close();
		}

		private void btnPythonBrowse_Click(object sender, System.EventArgs e)
		{
			if ( folderBrowserDialog1.ShowDialog() != DialogResult.OK ) return;

			// The executable name is appended to the chosen folder, for example a folder ending in
			// \Python gives \Python\python.exe. Anything else in the folder is ignored.
			string str = folderBrowserDialog1.SelectedPath + "\\python.exe";

			if ( File.Exists(str) )
			{
				txtPythonPath.Text = str;
			}
			else
			{
				ErrorHandling.ReportError("Python not found in selected path.");
			}
		}

		private bool IsPythonExe(string path)
		{
			// An empty box passes, so clearing the path is allowed. Otherwise the method only
			// checks that some file exists at the path, whatever its name.
			if ( File.Exists(path) || path == "" )
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Shared by the width and height boxes through their Validating delegates. Setting
		/// e.Cancel keeps focus in the box. Each SetError replaces the control's previous message,
		/// so the text shown comes from the last check that fails.
		/// </summary>
		private void CheckValidSize(Control ctrl, CancelEventArgs e)
		{
			if ( !validation.IsPositiveNumber(ctrl.Text) || 
				!validation.IsWholeNumber(ctrl.Text) )
			{
				errorProvider.SetError(ctrl, "bad value entered");
				e.Cancel = true;
			}

			int num = 0;
			try
			{
				// The catch returns at once, so the range check below only sees a converted
				// number.
				num = Convert.ToInt32(ctrl.Text);
			}
			catch
			{
				errorProvider.SetError(ctrl, "not a valid integer");
				e.Cancel = true;
				return;
			}

			// Accepts 15 to 8999 inclusive: 15 passes, while 14 and 9000 fail, even though the
			// four-digit mask lets values up to 9999 be typed.
			if ( num < 15 || num >= 9000 )
			{
				errorProvider.SetError(ctrl, "size out of range");
				e.Cancel = true;
			}
		}

		private void txtPythonPath_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Of the four path boxes, only the Python one is validated when it loses focus.
			if ( !IsPythonExe(txtPythonPath.Text) )
			{
				errorProvider.SetError(txtPythonPath, "Python executable not found");
				e.Cancel = true;
			}
		}

		private void btnRubyBrowse_Click(object sender, System.EventArgs e)
		{
			if ( folderBrowserDialog1.ShowDialog() != DialogResult.OK ) return;

			string str = folderBrowserDialog1.SelectedPath + "\\ruby.exe";

			if ( File.Exists(str) )
			{
				txtRubyPath.Text = str;
			}
			else
			{
				ErrorHandling.ReportError("Ruby not found in selected path.");
			}
		}

		private void cbUseRbDefault_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( cbUseRbDefault.Checked )
			{
				txtRubyPath.Enabled = false;
			}
			else 
			{
				txtRubyPath.Enabled = true;
			}
		}

		private void treeOptions_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			PlacePanel(e.Node.Text);
		}

		private void PlacePanel(string nodeText)
		{
			// An unknown key gives null from the Hashtable, and that case is ignored below, as is
			// clicking the page already shown.
			Panel pnl = (Panel) panels[nodeText.ToLower()];

			if ( pnl == null || pnl == currentPanel )
			{
				return;
			}
			if ( currentPanel != null )
			{
				// With the designer's positions the form is shrunk to 323+75+12 = 410 by 240+23+12
				// = 275, so a panel parked at y = 400 lies below the visible area.
				currentPanel.Location = new Point(400,400);
			}
			pnl.Location = new Point(160,17);
			currentPanel = pnl;
		}

		private void btnPerlBrowse_Click(object sender, System.EventArgs e)
		{
			if ( folderBrowserDialog1.ShowDialog() != DialogResult.OK ) return;

			string str = folderBrowserDialog1.SelectedPath + "\\perl.exe";
			
			if ( File.Exists(str) )
			{
				txtPerlPath.Text = str;
			}
			else
			{
				ErrorHandling.ReportError("Perl not found in selected path.");
			}
		}

		private void cbUsePlDefault_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( cbUsePlDefault.Checked )
			{
				txtPerlPath.Enabled = false;
			}
			else
			{
				txtPerlPath.Enabled = true;
			}
		}

		private void btnIronPythonBrowse_Click(object sender, System.EventArgs e)
		{
			if ( folderBrowserDialog1.ShowDialog() != DialogResult.OK ) return;
   
			string str = folderBrowserDialog1.SelectedPath + "\\ipy.exe";
   
			if ( File.Exists(str) )
			{
				txtIronPythonPath.Text = str;
			}
			else
			{
				ErrorHandling.ReportError("IronPython ipy.exe) not found in selected path.");
			}  
		}

		private void rbSpace_CheckedChanged(object sender, System.EventArgs e)
		{
			// Each radio button's handler acts only when its own button becomes checked. Enabling
			// or disabling the box therefore happens in the handler of the button being checked.
			if ( rbSpace.Checked )
			{
				mtxtNumSpace.Enabled = true;
			}
		}

		private void rbTab_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( rbTab.Checked )
			{
				mtxtNumSpace.Enabled = false;
			}
		}

	}
}
