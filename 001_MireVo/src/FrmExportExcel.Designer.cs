namespace MireVo
{
    partial class FrmExportExcel
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnLoadClashes = new System.Windows.Forms.Button();
            this.chbxStoryClash = new System.Windows.Forms.CheckBox();
            this.chbxDoneInfo = new System.Windows.Forms.CheckBox();
            this.chbxAcceptable = new System.Windows.Forms.CheckBox();
            this.chbxResponsibleInfo = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnLoadClashes
            // 
            this.btnLoadClashes.Location = new System.Drawing.Point(240, 126);
            this.btnLoadClashes.Name = "btnLoadClashes";
            this.btnLoadClashes.Size = new System.Drawing.Size(92, 26);
            this.btnLoadClashes.TabIndex = 11;
            this.btnLoadClashes.Text = "Готово";
            this.btnLoadClashes.UseVisualStyleBackColor = true;
            // 
            // chbxStoryClash
            // 
            this.chbxStoryClash.AutoSize = true;
            this.chbxStoryClash.Location = new System.Drawing.Point(12, 12);
            this.chbxStoryClash.Name = "chbxStoryClash";
            this.chbxStoryClash.Size = new System.Drawing.Size(194, 17);
            this.chbxStoryClash.TabIndex = 12;
            this.chbxStoryClash.Text = "Вывести историю по отверстиям";
            this.chbxStoryClash.UseVisualStyleBackColor = true;
            // 
            // chbxDoneInfo
            // 
            this.chbxDoneInfo.AutoSize = true;
            this.chbxDoneInfo.Location = new System.Drawing.Point(12, 35);
            this.chbxDoneInfo.Name = "chbxDoneInfo";
            this.chbxDoneInfo.Size = new System.Drawing.Size(229, 17);
            this.chbxDoneInfo.TabIndex = 13;
            this.chbxDoneInfo.Text = "Вывести информацию об обработанных";
            this.chbxDoneInfo.UseVisualStyleBackColor = true;
            // 
            // chbxAcceptable
            // 
            this.chbxAcceptable.AutoSize = true;
            this.chbxAcceptable.Location = new System.Drawing.Point(12, 58);
            this.chbxAcceptable.Name = "chbxAcceptable";
            this.chbxAcceptable.Size = new System.Drawing.Size(212, 17);
            this.chbxAcceptable.TabIndex = 14;
            this.chbxAcceptable.Text = "Вывести информацию о допустимых";
            this.chbxAcceptable.UseVisualStyleBackColor = true;
            // 
            // chbxResponsibleInfo
            // 
            this.chbxResponsibleInfo.AutoSize = true;
            this.chbxResponsibleInfo.Location = new System.Drawing.Point(12, 81);
            this.chbxResponsibleInfo.Name = "chbxResponsibleInfo";
            this.chbxResponsibleInfo.Size = new System.Drawing.Size(301, 17);
            this.chbxResponsibleInfo.TabIndex = 15;
            this.chbxResponsibleInfo.Text = "Вывести информацию об ответственных за коллизию";
            this.chbxResponsibleInfo.UseVisualStyleBackColor = true;
            // 
            // FrmExportExcel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(344, 159);
            this.Controls.Add(this.chbxResponsibleInfo);
            this.Controls.Add(this.chbxAcceptable);
            this.Controls.Add(this.chbxDoneInfo);
            this.Controls.Add(this.chbxStoryClash);
            this.Controls.Add(this.btnLoadClashes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmExportExcel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Вывести информацию от коллизиях в Excel";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmExportExcel_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Button btnLoadClashes;
        public System.Windows.Forms.CheckBox chbxStoryClash;
        public System.Windows.Forms.CheckBox chbxDoneInfo;
        public System.Windows.Forms.CheckBox chbxAcceptable;
        public System.Windows.Forms.CheckBox chbxResponsibleInfo;
    }
}
