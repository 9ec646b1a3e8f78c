namespace MireVo
{
    partial class FrmLoadClashes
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
            this.chbxLoadToMain = new System.Windows.Forms.CheckBox();
            this.chbxDeleteDoneClash = new System.Windows.Forms.CheckBox();
            this.chbxStory = new System.Windows.Forms.CheckBox();
            this.chbxExportImages = new System.Windows.Forms.CheckBox();
            this.chbxExportNameModel = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnLoadClashes
            // 
            this.btnLoadClashes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoadClashes.Location = new System.Drawing.Point(217, 134);
            this.btnLoadClashes.Name = "btnLoadClashes";
            this.btnLoadClashes.Size = new System.Drawing.Size(92, 26);
            this.btnLoadClashes.TabIndex = 11;
            this.btnLoadClashes.Text = "Готово";
            this.btnLoadClashes.UseVisualStyleBackColor = true;
            // 
            // chbxLoadToMain
            // 
            this.chbxLoadToMain.AutoSize = true;
            this.chbxLoadToMain.Location = new System.Drawing.Point(12, 12);
            this.chbxLoadToMain.Name = "chbxLoadToMain";
            this.chbxLoadToMain.Size = new System.Drawing.Size(258, 17);
            this.chbxLoadToMain.TabIndex = 17;
            this.chbxLoadToMain.Text = "Выгрузить коллизии в основную базу данных";
            this.chbxLoadToMain.UseVisualStyleBackColor = true;
            // 
            // chbxDeleteDoneClash
            // 
            this.chbxDeleteDoneClash.AutoSize = true;
            this.chbxDeleteDoneClash.Location = new System.Drawing.Point(12, 35);
            this.chbxDeleteDoneClash.Name = "chbxDeleteDoneClash";
            this.chbxDeleteDoneClash.Size = new System.Drawing.Size(286, 17);
            this.chbxDeleteDoneClash.TabIndex = 18;
            this.chbxDeleteDoneClash.Text = "Удалить информацию про обработанные коллизии";
            this.chbxDeleteDoneClash.UseVisualStyleBackColor = true;
            // 
            // chbxStory
            // 
            this.chbxStory.AutoSize = true;
            this.chbxStory.Location = new System.Drawing.Point(12, 58);
            this.chbxStory.Name = "chbxStory";
            this.chbxStory.Size = new System.Drawing.Size(206, 17);
            this.chbxStory.TabIndex = 19;
            this.chbxStory.Text = "Сохранить историю для статистики";
            this.chbxStory.UseVisualStyleBackColor = true;
            // 
            // chbxExportImages
            // 
            this.chbxExportImages.AutoSize = true;
            this.chbxExportImages.Location = new System.Drawing.Point(12, 81);
            this.chbxExportImages.Name = "chbxExportImages";
            this.chbxExportImages.Size = new System.Drawing.Size(153, 17);
            this.chbxExportImages.TabIndex = 41;
            this.chbxExportImages.Text = "Выгружать изображения";
            this.chbxExportImages.UseVisualStyleBackColor = true;
            // 
            // chbxExportNameModel
            // 
            this.chbxExportNameModel.AutoSize = true;
            this.chbxExportNameModel.Location = new System.Drawing.Point(12, 104);
            this.chbxExportNameModel.Name = "chbxExportNameModel";
            this.chbxExportNameModel.Size = new System.Drawing.Size(146, 17);
            this.chbxExportNameModel.TabIndex = 42;
            this.chbxExportNameModel.Text = "Выгружать имя модели";
            this.chbxExportNameModel.UseVisualStyleBackColor = true;
            // 
            // FrmLoadClashes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(321, 172);
            this.Controls.Add(this.chbxExportNameModel);
            this.Controls.Add(this.chbxExportImages);
            this.Controls.Add(this.chbxStory);
            this.Controls.Add(this.chbxDeleteDoneClash);
            this.Controls.Add(this.chbxLoadToMain);
            this.Controls.Add(this.btnLoadClashes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmLoadClashes";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Выгрузка коллизий";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmLoadClashes_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Button btnLoadClashes;
        public System.Windows.Forms.CheckBox chbxLoadToMain;
        public System.Windows.Forms.CheckBox chbxDeleteDoneClash;
        public System.Windows.Forms.CheckBox chbxStory;
        public System.Windows.Forms.CheckBox chbxExportImages;
        public System.Windows.Forms.CheckBox chbxExportNameModel;
    }
}
