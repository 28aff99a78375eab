namespace pdfslim
{
    partial class preview_frm
    {
        /// <summary>
        /// Holds designer-created components. Only these are disposed here; the child controls are
        /// disposed by the base Form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// disposing is true for an explicit Dispose call and false from a finalizer. Managed
        /// components are released only in the first case.
        /// </summary>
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.revert_btn = new System.Windows.Forms.Button();
            this.units_cmb = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.autotrim_chk = new System.Windows.Forms.CheckBox();
            this.right_spin = new System.Windows.Forms.NumericUpDown();
            this.left_spin = new System.Windows.Forms.NumericUpDown();
            this.bottom_spin = new System.Windows.Forms.NumericUpDown();
            this.top_spin = new System.Windows.Forms.NumericUpDown();
            this.zero_btn = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.constrain_chk = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.pageEvenOdd_cmb = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.pageMax_lbl = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pageEnd_txt = new System.Windows.Forms.TextBox();
            this.pageStart_txt = new System.Windows.Forms.TextBox();
            this.pagePool_rdo = new System.Windows.Forms.RadioButton();
            this.pageAll_rdo = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pagesize_lbl = new System.Windows.Forms.Label();
            this.curPage_txt = new System.Windows.Forms.TextBox();
            this.last_btn = new System.Windows.Forms.Button();
            this.next_btn = new System.Windows.Forms.Button();
            this.prev_btn = new System.Windows.Forms.Button();
            this.first_btn = new System.Windows.Forms.Button();
            this.ok_btn = new System.Windows.Forms.Button();
            this.cancel_btn = new System.Windows.Forms.Button();
            this.trimming_pb = new System.Windows.Forms.ProgressBar();
            this.apply_btn = new System.Windows.Forms.Button();
            this.preview_pic = new System.Windows.Forms.PreviewBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.right_spin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.left_spin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottom_spin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.top_spin)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.preview_pic)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.revert_btn);
            this.groupBox1.Controls.Add(this.units_cmb);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.autotrim_chk);
            this.groupBox1.Controls.Add(this.right_spin);
            this.groupBox1.Controls.Add(this.left_spin);
            this.groupBox1.Controls.Add(this.bottom_spin);
            this.groupBox1.Controls.Add(this.top_spin);
            this.groupBox1.Controls.Add(this.zero_btn);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.constrain_chk);
            this.groupBox1.Location = new System.Drawing.Point(21, 20);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(199, 352);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "余白の制御";
            // 
            // revert_btn
            // 
            this.revert_btn.Location = new System.Drawing.Point(26, 316);
            this.revert_btn.Name = "revert_btn";
            this.revert_btn.Size = new System.Drawing.Size(149, 23);
            this.revert_btn.TabIndex = 24;
            this.revert_btn.Text = "選択範囲に復帰(&V)";
            this.revert_btn.UseVisualStyleBackColor = true;
            this.revert_btn.Click += new System.EventHandler(this.revert_btn_Click);
            // 
            // units_cmb
            // 
            this.units_cmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.units_cmb.FormattingEnabled = true;
            this.units_cmb.Items.AddRange(new object[] {
            "センチ",
            "インチ"});
            this.units_cmb.Location = new System.Drawing.Point(96, 33);
            this.units_cmb.Name = "units_cmb";
            this.units_cmb.Size = new System.Drawing.Size(80, 21);
            this.units_cmb.TabIndex = 23;
            this.units_cmb.SelectedIndexChanged += new System.EventHandler(this.units_cmb_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 22;
            this.label1.Text = "単位(&N) :";
            // 
            // autotrim_chk
            // 
            this.autotrim_chk.AutoSize = true;
            this.autotrim_chk.Enabled = false;
            this.autotrim_chk.Location = new System.Drawing.Point(26, 70);
            this.autotrim_chk.Name = "autotrim_chk";
            this.autotrim_chk.Size = new System.Drawing.Size(127, 17);
            this.autotrim_chk.TabIndex = 21;
            this.autotrim_chk.Text = "余白を自動削除(&W)";
            this.autotrim_chk.UseVisualStyleBackColor = true;
            this.autotrim_chk.CheckedChanged += new System.EventHandler(this.autotrim_chk_CheckedChanged);
            // 
            // right_spin
            // 
            this.right_spin.DecimalPlaces = 1;
            this.right_spin.Enabled = false;
            this.right_spin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.right_spin.Location = new System.Drawing.Point(99, 244);
            this.right_spin.Name = "right_spin";
            this.right_spin.Size = new System.Drawing.Size(76, 20);
            this.right_spin.TabIndex = 9;
            this.right_spin.ValueChanged += new System.EventHandler(this.right_spin_ValueChanged);
            // 
            // left_spin
            // 
            this.left_spin.DecimalPlaces = 1;
            this.left_spin.Enabled = false;
            this.left_spin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.left_spin.Location = new System.Drawing.Point(99, 209);
            this.left_spin.Name = "left_spin";
            this.left_spin.Size = new System.Drawing.Size(76, 20);
            this.left_spin.TabIndex = 7;
            this.left_spin.ValueChanged += new System.EventHandler(this.left_spin_ValueChanged);
            // 
            // bottom_spin
            // 
            this.bottom_spin.DecimalPlaces = 1;
            this.bottom_spin.Enabled = false;
            this.bottom_spin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.bottom_spin.Location = new System.Drawing.Point(99, 173);
            this.bottom_spin.Name = "bottom_spin";
            this.bottom_spin.Size = new System.Drawing.Size(76, 20);
            this.bottom_spin.TabIndex = 5;
            this.bottom_spin.ValueChanged += new System.EventHandler(this.bottom_spin_ValueChanged);
            // 
            // top_spin
            // 
            this.top_spin.DecimalPlaces = 1;
            this.top_spin.Enabled = false;
            this.top_spin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.top_spin.Location = new System.Drawing.Point(99, 137);
            this.top_spin.Name = "top_spin";
            this.top_spin.Size = new System.Drawing.Size(76, 20);
            this.top_spin.TabIndex = 2;
            this.top_spin.ValueChanged += new System.EventHandler(this.top_spin_ValueChanged);
            // 
            // zero_btn
            // 
            this.zero_btn.Location = new System.Drawing.Point(26, 282);
            this.zero_btn.Name = "zero_btn";
            this.zero_btn.Size = new System.Drawing.Size(149, 23);
            this.zero_btn.TabIndex = 15;
            this.zero_btn.Text = "ゼロに設定(&Z)";
            this.zero_btn.UseVisualStyleBackColor = true;
            this.zero_btn.Click += new System.EventHandler(this.zero_btn_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(23, 246);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(39, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "右(&R) :";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(23, 211);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "左(&L) :";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 175);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "下(&B) :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 139);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "上(&O) :";
            // 
            // constrain_chk
            // 
            this.constrain_chk.AutoSize = true;
            this.constrain_chk.Enabled = false;
            this.constrain_chk.Location = new System.Drawing.Point(26, 102);
            this.constrain_chk.Name = "constrain_chk";
            this.constrain_chk.Size = new System.Drawing.Size(135, 17);
            this.constrain_chk.TabIndex = 0;
            this.constrain_chk.Text = "縦横の比率を固定(&P)";
            this.constrain_chk.UseVisualStyleBackColor = true;
            this.constrain_chk.CheckedChanged += new System.EventHandler(this.constrain_chk_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.pageEvenOdd_cmb);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.pageMax_lbl);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.pageEnd_txt);
            this.groupBox2.Controls.Add(this.pageStart_txt);
            this.groupBox2.Controls.Add(this.pagePool_rdo);
            this.groupBox2.Controls.Add(this.pageAll_rdo);
            this.groupBox2.Location = new System.Drawing.Point(21, 378);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(468, 128);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "ページ範囲";
            // 
            // pageEvenOdd_cmb
            // 
            this.pageEvenOdd_cmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pageEvenOdd_cmb.FormattingEnabled = true;
            this.pageEvenOdd_cmb.Items.AddRange(new object[] {
            "偶数ようび奇数ページ",
            "奇数ページのみ",
            "偶数ページのみ"});
            this.pageEvenOdd_cmb.Location = new System.Drawing.Point(115, 91);
            this.pageEvenOdd_cmb.Name = "pageEvenOdd_cmb";
            this.pageEvenOdd_cmb.Size = new System.Drawing.Size(141, 21);
            this.pageEvenOdd_cmb.TabIndex = 8;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(31, 94);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(56, 13);
            this.label7.TabIndex = 7;
            this.label7.Text = "適用先(&Y)";
            // 
            // pageMax_lbl
            // 
            this.pageMax_lbl.AutoSize = true;
            this.pageMax_lbl.Location = new System.Drawing.Point(363, 62);
            this.pageMax_lbl.Name = "pageMax_lbl";
            this.pageMax_lbl.Size = new System.Drawing.Size(40, 13);
            this.pageMax_lbl.TabIndex = 6;
            this.pageMax_lbl.Text = "of XXX";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(205, 62);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(83, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "終了ページ(&T):";
            // 
            // pageEnd_txt
            // 
            this.pageEnd_txt.Enabled = false;
            this.pageEnd_txt.Location = new System.Drawing.Point(288, 59);
            this.pageEnd_txt.Name = "pageEnd_txt";
            this.pageEnd_txt.Size = new System.Drawing.Size(70, 20);
            this.pageEnd_txt.TabIndex = 6;
            // 
            // pageStart_txt
            // 
            this.pageStart_txt.Enabled = false;
            this.pageStart_txt.Location = new System.Drawing.Point(127, 59);
            this.pageStart_txt.Name = "pageStart_txt";
            this.pageStart_txt.Size = new System.Drawing.Size(70, 20);
            this.pageStart_txt.TabIndex = 3;
            // 
            // pagePool_rdo
            // 
            this.pagePool_rdo.AutoSize = true;
            this.pagePool_rdo.Enabled = false;
            this.pagePool_rdo.Location = new System.Drawing.Point(26, 60);
            this.pagePool_rdo.Name = "pagePool_rdo";
            this.pagePool_rdo.Size = new System.Drawing.Size(100, 17);
            this.pagePool_rdo.TabIndex = 2;
            this.pagePool_rdo.TabStop = true;
            this.pagePool_rdo.Text = "開始ページ(&F):";
            this.pagePool_rdo.UseVisualStyleBackColor = true;
            this.pagePool_rdo.CheckedChanged += new System.EventHandler(this.pagePool_rdo_CheckedChanged);
            // 
            // pageAll_rdo
            // 
            this.pageAll_rdo.AutoSize = true;
            this.pageAll_rdo.Location = new System.Drawing.Point(26, 30);
            this.pageAll_rdo.Name = "pageAll_rdo";
            this.pageAll_rdo.Size = new System.Drawing.Size(74, 17);
            this.pageAll_rdo.TabIndex = 0;
            this.pageAll_rdo.TabStop = true;
            this.pageAll_rdo.Text = "すべて(&A)";
            this.pageAll_rdo.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.pagesize_lbl);
            this.groupBox3.Controls.Add(this.curPage_txt);
            this.groupBox3.Controls.Add(this.last_btn);
            this.groupBox3.Controls.Add(this.next_btn);
            this.groupBox3.Controls.Add(this.prev_btn);
            this.groupBox3.Controls.Add(this.first_btn);
            this.groupBox3.Controls.Add(this.preview_pic);
            this.groupBox3.Location = new System.Drawing.Point(245, 20);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(244, 352);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "プレビュー画面";
            // 
            // pagesize_lbl
            // 
            this.pagesize_lbl.Location = new System.Drawing.Point(24, 297);
            this.pagesize_lbl.Name = "pagesize_lbl";
            this.pagesize_lbl.Size = new System.Drawing.Size(200, 15);
            this.pagesize_lbl.TabIndex = 11;
            this.pagesize_lbl.Text = "ページサイズ:";
            this.pagesize_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // curPage_txt
            // 
            this.curPage_txt.Location = new System.Drawing.Point(103, 318);
            this.curPage_txt.Name = "curPage_txt";
            this.curPage_txt.Size = new System.Drawing.Size(38, 20);
            this.curPage_txt.TabIndex = 5;
            this.curPage_txt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.curPage_txt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.curPage_txt_KeyDown);
            // 
            // last_btn
            // 
            this.last_btn.Enabled = false;
            this.last_btn.Location = new System.Drawing.Point(185, 317);
            this.last_btn.Name = "last_btn";
            this.last_btn.Size = new System.Drawing.Size(31, 23);
            this.last_btn.TabIndex = 4;
            this.last_btn.Text = ">>";
            this.last_btn.UseVisualStyleBackColor = true;
            this.last_btn.Click += new System.EventHandler(this.last_btn_Click);
            // 
            // next_btn
            // 
            this.next_btn.Enabled = false;
            this.next_btn.Location = new System.Drawing.Point(148, 317);
            this.next_btn.Name = "next_btn";
            this.next_btn.Size = new System.Drawing.Size(31, 23);
            this.next_btn.TabIndex = 3;
            this.next_btn.Text = ">";
            this.next_btn.UseVisualStyleBackColor = true;
            this.next_btn.Click += new System.EventHandler(this.next_btn_Click);
            // 
            // prev_btn
            // 
            this.prev_btn.Enabled = false;
            this.prev_btn.Location = new System.Drawing.Point(64, 317);
            this.prev_btn.Name = "prev_btn";
            this.prev_btn.Size = new System.Drawing.Size(31, 23);
            this.prev_btn.TabIndex = 2;
            this.prev_btn.Text = "<";
            this.prev_btn.UseVisualStyleBackColor = true;
            this.prev_btn.Click += new System.EventHandler(this.prev_btn_Click);
            // 
            // first_btn
            // 
            this.first_btn.Enabled = false;
            this.first_btn.Location = new System.Drawing.Point(27, 317);
            this.first_btn.Name = "first_btn";
            this.first_btn.Size = new System.Drawing.Size(31, 23);
            this.first_btn.TabIndex = 1;
            this.first_btn.Text = "<<";
            this.first_btn.UseVisualStyleBackColor = true;
            this.first_btn.Click += new System.EventHandler(this.first_btn_Click);
            // 
            // ok_btn
            // 
            this.ok_btn.Location = new System.Drawing.Point(229, 518);
            this.ok_btn.Name = "ok_btn";
            this.ok_btn.Size = new System.Drawing.Size(75, 23);
            this.ok_btn.TabIndex = 12;
            this.ok_btn.Text = "OK";
            this.ok_btn.UseVisualStyleBackColor = true;
            this.ok_btn.Click += new System.EventHandler(this.ok_btn_Click);
            // 
            // cancel_btn
            // 
            this.cancel_btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel_btn.Location = new System.Drawing.Point(321, 518);
            this.cancel_btn.Name = "cancel_btn";
            this.cancel_btn.Size = new System.Drawing.Size(75, 23);
            this.cancel_btn.TabIndex = 13;
            this.cancel_btn.Text = "キャンセル";
            this.cancel_btn.UseVisualStyleBackColor = true;
            // 
            // trimming_pb
            // 
            this.trimming_pb.BackColor = System.Drawing.Color.LightPink;
            this.trimming_pb.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.trimming_pb.Location = new System.Drawing.Point(-1, 541);
            this.trimming_pb.Name = "trimming_pb";
            this.trimming_pb.Size = new System.Drawing.Size(514, 13);
            this.trimming_pb.TabIndex = 11;
            this.trimming_pb.Visible = false;
            // 
            // apply_btn
            // 
            this.apply_btn.Location = new System.Drawing.Point(414, 518);
            this.apply_btn.Name = "apply_btn";
            this.apply_btn.Size = new System.Drawing.Size(75, 23);
            this.apply_btn.TabIndex = 14;
            this.apply_btn.Text = "設定";
            this.apply_btn.UseVisualStyleBackColor = true;
            this.apply_btn.Click += new System.EventHandler(this.apply_btn_Click);
            // 
            // preview_pic
            // 
            this.preview_pic.Location = new System.Drawing.Point(17, 24);
            this.preview_pic.Name = "preview_pic";
            this.preview_pic.Parent = null;
            this.preview_pic.Size = new System.Drawing.Size(210, 270);
            this.preview_pic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.preview_pic.TabIndex = 0;
            this.preview_pic.TabStop = false;
            // 
            // preview_frm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FloralWhite;
            this.ClientSize = new System.Drawing.Size(512, 554);
            this.Controls.Add(this.apply_btn);
            this.Controls.Add(this.cancel_btn);
            this.Controls.Add(this.ok_btn);
            this.Controls.Add(this.trimming_pb);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "preview_frm";
            this.Text = "トリミング";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.preview_frm_FormClosed);
            this.Load += new System.EventHandler(this.preview_frm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.right_spin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.left_spin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottom_spin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.top_spin)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.preview_pic)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox constrain_chk;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button zero_btn;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton pagePool_rdo;
        private System.Windows.Forms.RadioButton pageAll_rdo;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox pageEnd_txt;
        private System.Windows.Forms.TextBox pageStart_txt;
        private System.Windows.Forms.Label pageMax_lbl;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox curPage_txt;
        private System.Windows.Forms.Button first_btn;
        private System.Windows.Forms.Button last_btn;
        private System.Windows.Forms.Button next_btn;
        private System.Windows.Forms.Button prev_btn;
        /// <summary>
        /// The four margin spins have one decimal place, step 0.1 and start disabled. The auto trim
        /// and constrain checkboxes control whether they are enabled.
        /// </summary>
        private System.Windows.Forms.NumericUpDown right_spin;
        private System.Windows.Forms.NumericUpDown left_spin;
        private System.Windows.Forms.NumericUpDown bottom_spin;
        private System.Windows.Forms.NumericUpDown top_spin;
        /// <summary>
        /// This preview control is given the form as Parent in the constructor, after
        /// InitializeComponent sets it to null.
        /// </summary>
        private System.Windows.Forms.PreviewBox preview_pic;
        private System.Windows.Forms.CheckBox autotrim_chk;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Item order matters: GetPageNumbers treats index 1 as odd pages and index 2 as even
        /// pages.
        /// </summary>
        private System.Windows.Forms.ComboBox pageEvenOdd_cmb;
        private System.Windows.Forms.Button ok_btn;
        private System.Windows.Forms.Button cancel_btn;
        private System.Windows.Forms.ComboBox units_cmb;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label pagesize_lbl;
        private System.Windows.Forms.ProgressBar trimming_pb;
        private System.Windows.Forms.Button revert_btn;
        private System.Windows.Forms.Button apply_btn;
    }
}
