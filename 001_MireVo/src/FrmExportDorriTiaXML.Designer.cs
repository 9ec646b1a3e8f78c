namespace MireVo
{
    partial class FrmExportDorriTiaXML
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
            this.btnLoadClashes = new System.Windows.Forms.Button();
            this.chbxClashesSets = new System.Windows.Forms.CheckedListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chbxSelectAllSets = new System.Windows.Forms.CheckBox();
            this.chbxStatuses = new System.Windows.Forms.CheckedListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.chbxSelectAllStatuses = new System.Windows.Forms.CheckBox();
            this.gbFolder = new System.Windows.Forms.GroupBox();
            this.tbxFolder = new System.Windows.Forms.TextBox();
            this.btnSelect = new System.Windows.Forms.Button();
            this.tbxNameObject = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.chbxExportImages = new System.Windows.Forms.CheckBox();
            this.chbxExportNameModel = new System.Windows.Forms.CheckBox();
            this.gbFolder.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnLoadClashes
            // 
            this.btnLoadClashes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoadClashes.Location = new System.Drawing.Point(461, 392);
            this.btnLoadClashes.Name = "btnLoadClashes";
            this.btnLoadClashes.Size = new System.Drawing.Size(92, 26);
            this.btnLoadClashes.TabIndex = 11;
            this.btnLoadClashes.Text = "Готово";
            this.btnLoadClashes.UseVisualStyleBackColor = true;
            this.btnLoadClashes.Click += new System.EventHandler(this.btnLoadClashes_Click);
            // 
            // chbxClashesSets
            // 
            this.chbxClashesSets.FormattingEnabled = true;
            this.chbxClashesSets.Location = new System.Drawing.Point(12, 32);
            this.chbxClashesSets.Name = "chbxClashesSets";
            this.chbxClashesSets.Size = new System.Drawing.Size(297, 364);
            this.chbxClashesSets.TabIndex = 12;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(277, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Выберите проверки, которые необходимо выгрузить";
            // 
            // chbxSelectAllSets
            // 
            this.chbxSelectAllSets.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chbxSelectAllSets.AutoSize = true;
            this.chbxSelectAllSets.Location = new System.Drawing.Point(12, 401);
            this.chbxSelectAllSets.Name = "chbxSelectAllSets";
            this.chbxSelectAllSets.Size = new System.Drawing.Size(91, 17);
            this.chbxSelectAllSets.TabIndex = 14;
            this.chbxSelectAllSets.Text = "Выбрать все";
            this.chbxSelectAllSets.UseVisualStyleBackColor = true;
            // 
            // chbxStatuses
            // 
            this.chbxStatuses.FormattingEnabled = true;
            this.chbxStatuses.Location = new System.Drawing.Point(315, 32);
            this.chbxStatuses.Name = "chbxStatuses";
            this.chbxStatuses.Size = new System.Drawing.Size(238, 124);
            this.chbxStatuses.TabIndex = 15;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(312, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(173, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "Выберите статусы для выгрузки";
            // 
            // chbxSelectAllStatuses
            // 
            this.chbxSelectAllStatuses.AutoSize = true;
            this.chbxSelectAllStatuses.Location = new System.Drawing.Point(315, 162);
            this.chbxSelectAllStatuses.Name = "chbxSelectAllStatuses";
            this.chbxSelectAllStatuses.Size = new System.Drawing.Size(91, 17);
            this.chbxSelectAllStatuses.TabIndex = 17;
            this.chbxSelectAllStatuses.Text = "Выбрать все";
            this.chbxSelectAllStatuses.UseVisualStyleBackColor = true;
            // 
            // gbFolder
            // 
            this.gbFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gbFolder.Controls.Add(this.tbxFolder);
            this.gbFolder.Controls.Add(this.btnSelect);
            this.gbFolder.Location = new System.Drawing.Point(315, 243);
            this.gbFolder.Name = "gbFolder";
            this.gbFolder.Size = new System.Drawing.Size(238, 96);
            this.gbFolder.TabIndex = 38;
            this.gbFolder.TabStop = false;
            this.gbFolder.Text = "Выберите папку для выгрузки XML";
            // 
            // tbxFolder
            // 
            this.tbxFolder.Location = new System.Drawing.Point(6, 25);
            this.tbxFolder.Name = "tbxFolder";
            this.tbxFolder.Size = new System.Drawing.Size(226, 20);
            this.tbxFolder.TabIndex = 1;
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(6, 57);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(90, 30);
            this.btnSelect.TabIndex = 2;
            this.btnSelect.Text = "Обзор";
            this.btnSelect.UseVisualStyleBackColor = true;
            // 
            // tbxNameObject
            // 
            this.tbxNameObject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxNameObject.Location = new System.Drawing.Point(315, 368);
            this.tbxNameObject.Name = "tbxNameObject";
            this.tbxNameObject.Size = new System.Drawing.Size(226, 20);
            this.tbxNameObject.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(318, 342);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(117, 13);
            this.label3.TabIndex = 39;
            this.label3.Text = "Введите имя объекта";
            // 
            // chbxExportImages
            // 
            this.chbxExportImages.AutoSize = true;
            this.chbxExportImages.Location = new System.Drawing.Point(315, 185);
            this.chbxExportImages.Name = "chbxExportImages";
            this.chbxExportImages.Size = new System.Drawing.Size(153, 17);
            this.chbxExportImages.TabIndex = 40;
            this.chbxExportImages.Text = "Выгружать изображения";
            this.chbxExportImages.UseVisualStyleBackColor = true;
            // 
            // chbxExportNameModel
            // 
            this.chbxExportNameModel.AutoSize = true;
            this.chbxExportNameModel.Location = new System.Drawing.Point(315, 208);
            this.chbxExportNameModel.Name = "chbxExportNameModel";
            this.chbxExportNameModel.Size = new System.Drawing.Size(146, 17);
            this.chbxExportNameModel.TabIndex = 41;
            this.chbxExportNameModel.Text = "Выгружать имя модели";
            this.chbxExportNameModel.UseVisualStyleBackColor = true;
            // 
            // FrmExportDorriTiaXML
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(561, 426);
            this.Controls.Add(this.chbxExportNameModel);
            this.Controls.Add(this.chbxExportImages);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbxNameObject);
            this.Controls.Add(this.gbFolder);
            this.Controls.Add(this.chbxSelectAllStatuses);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.chbxStatuses);
            this.Controls.Add(this.chbxSelectAllSets);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chbxClashesSets);
            this.Controls.Add(this.btnLoadClashes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmExportDorriTiaXML";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Выгрузить коллизии в XML DorriTia";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmExportDorriTiaXML_FormClosing);
            this.gbFolder.ResumeLayout(false);
            this.gbFolder.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        public System.Windows.Forms.Button btnLoadClashes;
        public System.Windows.Forms.CheckedListBox chbxClashesSets;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.CheckBox chbxSelectAllSets;
        public System.Windows.Forms.CheckedListBox chbxStatuses;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.CheckBox chbxSelectAllStatuses;
        private System.Windows.Forms.GroupBox gbFolder;
        public System.Windows.Forms.TextBox tbxFolder;
        public System.Windows.Forms.Button btnSelect;
        public System.Windows.Forms.TextBox tbxNameObject;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.CheckBox chbxExportImages;
        public System.Windows.Forms.CheckBox chbxExportNameModel;
    }
}
