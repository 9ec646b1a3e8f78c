using System.Windows.Forms;

namespace MireVo
{
    partial class FrmRenameObject
    {
        /// <summary>
        /// Обязательная переменная конструктора.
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
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbxNewName = new System.Windows.Forms.TextBox();
            this.lblOldName = new System.Windows.Forms.Label();
            this.btnLoadClashes = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Введите новое имя объекта";
            // 
            // tbxNewName
            // 
            this.tbxNewName.Location = new System.Drawing.Point(15, 66);
            this.tbxNewName.Name = "tbxNewName";
            this.tbxNewName.Size = new System.Drawing.Size(294, 20);
            this.tbxNewName.TabIndex = 1;
            // 
            // lblOldName
            // 
            this.lblOldName.AutoSize = true;
            this.lblOldName.Location = new System.Drawing.Point(12, 13);
            this.lblOldName.Name = "lblOldName";
            this.lblOldName.Size = new System.Drawing.Size(111, 13);
            this.lblOldName.TabIndex = 2;
            this.lblOldName.Text = "Старое имя объекта";
            // 
            // btnLoadClashes
            // 
            this.btnLoadClashes.Location = new System.Drawing.Point(217, 95);
            this.btnLoadClashes.Name = "btnLoadClashes";
            this.btnLoadClashes.Size = new System.Drawing.Size(92, 26);
            this.btnLoadClashes.TabIndex = 11;
            this.btnLoadClashes.Text = "Готово";
            this.btnLoadClashes.UseVisualStyleBackColor = true;
            this.btnLoadClashes.Click += new System.EventHandler(this.btnLoadClashes_Click);
            // 
            // FrmRenameObject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(321, 126);
            this.Controls.Add(this.btnLoadClashes);
            this.Controls.Add(this.lblOldName);
            this.Controls.Add(this.tbxNewName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmRenameObject";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Переименовать объект";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
