namespace Common
{
    partial class Ct_ColorSelect
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgv_color = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.颜色编码 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.颜色 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.色彩 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.色彩_显示 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_color)).BeginInit();
            this.SuspendLayout();
            // 
            // dgv_color
            // 
            this.dgv_color.AllowUserToAddRows = false;
            this.dgv_color.AllowUserToDeleteRows = false;
            this.dgv_color.AllowUserToOrderColumns = true;
            this.dgv_color.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_color.ColumnHeadersVisible = false;
            this.dgv_color.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.颜色编码,
            this.颜色,
            this.色彩,
            this.色彩_显示});
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_color.DefaultCellStyle = dataGridViewCellStyle5;
            this.dgv_color.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_color.EnableHeadersVisualStyles = false;
            this.dgv_color.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.dgv_color.HighlightSelectedColumnHeaders = false;
            this.dgv_color.Location = new System.Drawing.Point(0, 0);
            this.dgv_color.MultiSelect = false;
            this.dgv_color.Name = "dgv_color";
            this.dgv_color.PaintEnhancedSelection = false;
            this.dgv_color.RowHeadersWidth = 4;
            this.dgv_color.RowTemplate.Height = 23;
            this.dgv_color.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_color.Size = new System.Drawing.Size(190, 236);
            this.dgv_color.TabIndex = 0;
            this.dgv_color.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_color_CellDoubleClick);
            // 
            // 颜色编码
            // 
            this.颜色编码.DataPropertyName = "颜色编码";
            this.颜色编码.HeaderText = "编码";
            this.颜色编码.Name = "颜色编码";
            this.颜色编码.Width = 45;
            // 
            // 颜色
            // 
            this.颜色.DataPropertyName = "颜色";
            dataGridViewCellStyle6.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.颜色.DefaultCellStyle = dataGridViewCellStyle6;
            this.颜色.HeaderText = "颜色";
            this.颜色.Name = "颜色";
            this.颜色.Width = 60;
            // 
            // 色彩
            // 
            this.色彩.DataPropertyName = "色彩";
            dataGridViewCellStyle7.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.色彩.DefaultCellStyle = dataGridViewCellStyle7;
            this.色彩.HeaderText = "色彩";
            this.色彩.Name = "色彩";
            this.色彩.Visible = false;
            // 
            // 色彩_显示
            // 
            dataGridViewCellStyle8.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.色彩_显示.DefaultCellStyle = dataGridViewCellStyle8;
            this.色彩_显示.HeaderText = "色彩";
            this.色彩_显示.Name = "色彩_显示";
            this.色彩_显示.Width = 40;
            // 
            // Ct_ColorSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgv_color);
            this.Name = "Ct_ColorSelect";
            this.Size = new System.Drawing.Size(190, 236);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_color)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.Controls.DataGridViewX dgv_color;
        private System.Windows.Forms.DataGridViewTextBoxColumn 颜色编码;
        private System.Windows.Forms.DataGridViewTextBoxColumn 颜色;
        private System.Windows.Forms.DataGridViewTextBoxColumn 色彩;
        private System.Windows.Forms.DataGridViewTextBoxColumn 色彩_显示;
    }
}
