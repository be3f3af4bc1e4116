namespace dorvenex.annotator.client
{
    partial class LocationsForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grdLocations = new System.Windows.Forms.DataGridView();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnHide = new System.Windows.Forms.Button();
            this.pnlLocationHeaders = new System.Windows.Forms.Panel();
            this.lblSpecDescription = new System.Windows.Forms.Label();
            this.ColumnRow = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnD = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnF = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnG = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnI = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnJ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grdLocations)).BeginInit();
            this.pnlLocationHeaders.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdLocations
            // 
            this.grdLocations.AllowUserToDeleteRows = false;
            this.grdLocations.AllowUserToResizeColumns = false;
            this.grdLocations.AllowUserToResizeRows = false;
            this.grdLocations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdLocations.ColumnHeadersVisible = false;
            this.grdLocations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnRow,
            this.ColumnA,
            this.ColumnB,
            this.ColumnC,
            this.ColumnD,
            this.ColumnE,
            this.ColumnF,
            this.ColumnG,
            this.ColumnH,
            this.ColumnI,
            this.ColumnJ});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdLocations.DefaultCellStyle = dataGridViewCellStyle3;
            this.grdLocations.Location = new System.Drawing.Point(9, 181);
            this.grdLocations.Name = "grdLocations";
            this.grdLocations.ReadOnly = true;
            this.grdLocations.RowHeadersVisible = false;
            this.grdLocations.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.grdLocations.Size = new System.Drawing.Size(581, 242);
            this.grdLocations.TabIndex = 0;
            this.grdLocations.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdLocations_CellClick);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(12, 13);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(75, 23);
            this.btnSelectAll.TabIndex = 1;
            this.btnSelectAll.Text = "Select All";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnClearAll
            // 
            this.btnClearAll.Location = new System.Drawing.Point(93, 13);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(75, 23);
            this.btnClearAll.TabIndex = 2;
            this.btnClearAll.Text = "Clear All";
            this.btnClearAll.UseVisualStyleBackColor = true;
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(174, 13);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Visible = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnHide
            // 
            this.btnHide.Location = new System.Drawing.Point(515, 13);
            this.btnHide.Name = "btnHide";
            this.btnHide.Size = new System.Drawing.Size(75, 23);
            this.btnHide.TabIndex = 4;
            this.btnHide.Text = "Done";
            this.btnHide.UseVisualStyleBackColor = true;
            this.btnHide.Click += new System.EventHandler(this.btnHide_Click);
            // 
            // pnlLocationHeaders
            // 
            this.pnlLocationHeaders.BackColor = System.Drawing.SystemColors.Control;
            this.pnlLocationHeaders.Controls.Add(this.lblSpecDescription);
            this.pnlLocationHeaders.Location = new System.Drawing.Point(190, 39);
            this.pnlLocationHeaders.Margin = new System.Windows.Forms.Padding(0);
            this.pnlLocationHeaders.Name = "pnlLocationHeaders";
            this.pnlLocationHeaders.Size = new System.Drawing.Size(400, 144);
            this.pnlLocationHeaders.TabIndex = 7;
            this.pnlLocationHeaders.Visible = false;
            // 
            // lblSpecDescription
            // 
            this.lblSpecDescription.AutoSize = true;
            this.lblSpecDescription.BackColor = System.Drawing.SystemColors.Control;
            this.lblSpecDescription.Location = new System.Drawing.Point(3, 45);
            this.lblSpecDescription.Name = "lblSpecDescription";
            this.lblSpecDescription.Size = new System.Drawing.Size(0, 13);
            this.lblSpecDescription.TabIndex = 9;
            // 
            // ColumnRow
            // 
            this.ColumnRow.HeaderText = "Row";
            this.ColumnRow.Name = "ColumnRow";
            this.ColumnRow.ReadOnly = true;
            this.ColumnRow.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnRow.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnRow.Width = 180;
            // 
            // ColumnA
            // 
            this.ColumnA.HeaderText = "";
            this.ColumnA.Name = "ColumnA";
            this.ColumnA.ReadOnly = true;
            this.ColumnA.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnA.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnA.Width = 40;
            // 
            // ColumnB
            // 
            this.ColumnB.HeaderText = "";
            this.ColumnB.Name = "ColumnB";
            this.ColumnB.ReadOnly = true;
            this.ColumnB.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnB.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnB.Width = 40;
            // 
            // ColumnC
            // 
            this.ColumnC.HeaderText = "";
            this.ColumnC.Name = "ColumnC";
            this.ColumnC.ReadOnly = true;
            this.ColumnC.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnC.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnC.Width = 40;
            // 
            // ColumnD
            // 
            this.ColumnD.HeaderText = "";
            this.ColumnD.Name = "ColumnD";
            this.ColumnD.ReadOnly = true;
            this.ColumnD.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnD.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnD.Width = 40;
            // 
            // ColumnE
            // 
            this.ColumnE.HeaderText = "";
            this.ColumnE.Name = "ColumnE";
            this.ColumnE.ReadOnly = true;
            this.ColumnE.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnE.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnE.Width = 40;
            // 
            // ColumnF
            // 
            this.ColumnF.HeaderText = "";
            this.ColumnF.Name = "ColumnF";
            this.ColumnF.ReadOnly = true;
            this.ColumnF.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnF.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnF.Width = 40;
            // 
            // ColumnG
            // 
            this.ColumnG.HeaderText = "";
            this.ColumnG.Name = "ColumnG";
            this.ColumnG.ReadOnly = true;
            this.ColumnG.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnG.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnG.Width = 40;
            // 
            // ColumnH
            // 
            this.ColumnH.HeaderText = "";
            this.ColumnH.Name = "ColumnH";
            this.ColumnH.ReadOnly = true;
            this.ColumnH.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnH.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnH.Width = 40;
            // 
            // ColumnI
            // 
            this.ColumnI.HeaderText = "";
            this.ColumnI.Name = "ColumnI";
            this.ColumnI.ReadOnly = true;
            this.ColumnI.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnI.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnI.Width = 40;
            // 
            // ColumnJ
            // 
            this.ColumnJ.HeaderText = "";
            this.ColumnJ.Name = "ColumnJ";
            this.ColumnJ.ReadOnly = true;
            this.ColumnJ.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnJ.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnJ.Width = 40;
            // 
            // LocationsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(601, 428);
            this.ControlBox = false;
            this.Controls.Add(this.pnlLocationHeaders);
            this.Controls.Add(this.btnHide);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClearAll);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.grdLocations);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LocationsForm";
            this.Text = "Locations";
            ((System.ComponentModel.ISupportInitialize)(this.grdLocations)).EndInit();
            this.pnlLocationHeaders.ResumeLayout(false);
            this.pnlLocationHeaders.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView grdLocations;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Button btnClearAll;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnHide;
        private System.Windows.Forms.Panel pnlLocationHeaders;
        private System.Windows.Forms.Label lblSpecDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRow;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnA;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnB;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnC;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnD;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnE;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnF;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnG;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnH;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnI;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnJ;
      
      
    }
}
