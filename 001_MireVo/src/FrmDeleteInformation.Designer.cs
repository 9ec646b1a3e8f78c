using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MireVo
{
    partial class FrmDeleteInformation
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
            this.btnLoadClashes = new System.Windows.Forms.Button();
            this.chbxDeleteFromMain = new System.Windows.Forms.CheckBox();
            this.chbxStoryClashes = new System.Windows.Forms.CheckBox();
            this.chbxDoneInfo = new System.Windows.Forms.CheckBox();
            this.chbxAcceptableInfo = new System.Windows.Forms.CheckBox();
            this.chbxResponsibleInfo = new System.Windows.Forms.CheckBox();
            this.chbxStat = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnLoadClashes
            // 
            this.btnLoadClashes.Location = new System.Drawing.Point(240, 186);
            this.btnLoadClashes.Name = "btnLoadClashes";
            this.btnLoadClashes.Size = new System.Drawing.Size(92, 26);
            this.btnLoadClashes.TabIndex = 11;
            this.btnLoadClashes.Text = "Готово";
            this.btnLoadClashes.UseVisualStyleBackColor = true;
            // 
            // chbxDeleteFromMain
            // 
            this.chbxDeleteFromMain.AutoSize = true;
            this.chbxDeleteFromMain.Location = new System.Drawing.Point(12, 12);
            this.chbxDeleteFromMain.Name = "chbxDeleteFromMain";
            this.chbxDeleteFromMain.Size = new System.Drawing.Size(255, 17);
            this.chbxDeleteFromMain.TabIndex = 12;
            this.chbxDeleteFromMain.Text = "Удалить коллизии из основной базы данных";
            this.chbxDeleteFromMain.UseVisualStyleBackColor = true;
            // 
            // chbxStoryClashes
            // 
            this.chbxStoryClashes.AutoSize = true;
            this.chbxStoryClashes.Location = new System.Drawing.Point(12, 35);
            this.chbxStoryClashes.Name = "chbxStoryClashes";
            this.chbxStoryClashes.Size = new System.Drawing.Size(166, 17);
            this.chbxStoryClashes.TabIndex = 13;
            this.chbxStoryClashes.Text = "Удалить историю коллизий";
            this.chbxStoryClashes.UseVisualStyleBackColor = true;
            // 
            // chbxDoneInfo
            // 
            this.chbxDoneInfo.AutoSize = true;
            this.chbxDoneInfo.Location = new System.Drawing.Point(12, 58);
            this.chbxDoneInfo.Name = "chbxDoneInfo";
            this.chbxDoneInfo.Size = new System.Drawing.Size(284, 17);
            this.chbxDoneInfo.TabIndex = 14;
            this.chbxDoneInfo.Text = "Удалить информацию об обработанных коллизиях";
            this.chbxDoneInfo.UseVisualStyleBackColor = true;
            // 
            // chbxAcceptableInfo
            // 
            this.chbxAcceptableInfo.AutoSize = true;
            this.chbxAcceptableInfo.Location = new System.Drawing.Point(12, 81);
            this.chbxAcceptableInfo.Name = "chbxAcceptableInfo";
            this.chbxAcceptableInfo.Size = new System.Drawing.Size(267, 17);
            this.chbxAcceptableInfo.TabIndex = 15;
            this.chbxAcceptableInfo.Text = "Удалить информацию о допустимых коллизиях";
            this.chbxAcceptableInfo.UseVisualStyleBackColor = true;
            // 
            // chbxResponsibleInfo
            // 
            this.chbxResponsibleInfo.AutoSize = true;
            this.chbxResponsibleInfo.Location = new System.Drawing.Point(12, 104);
            this.chbxResponsibleInfo.Name = "chbxResponsibleInfo";
            this.chbxResponsibleInfo.Size = new System.Drawing.Size(300, 17);
            this.chbxResponsibleInfo.TabIndex = 16;
            this.chbxResponsibleInfo.Text = "Удалить информацию об ответственных за коллизию";
            this.chbxResponsibleInfo.UseVisualStyleBackColor = true;
            // 
            // chbxStat
            // 
            this.chbxStat.AutoSize = true;
            this.chbxStat.Location = new System.Drawing.Point(12, 127);
            this.chbxStat.Name = "chbxStat";
            this.chbxStat.Size = new System.Drawing.Size(213, 17);
            this.chbxStat.TabIndex = 17;
            this.chbxStat.Text = "Удалить информацию из статистики";
            this.chbxStat.UseVisualStyleBackColor = true;
            // 
            // FrmDeleteInformation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(344, 224);
            this.Controls.Add(this.chbxStat);
            this.Controls.Add(this.chbxResponsibleInfo);
            this.Controls.Add(this.chbxAcceptableInfo);
            this.Controls.Add(this.chbxDoneInfo);
            this.Controls.Add(this.chbxStoryClashes);
            this.Controls.Add(this.chbxDeleteFromMain);
            this.Controls.Add(this.btnLoadClashes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmDeleteInformation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Удалить информацию о коллизиях";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmDeleteInformation_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        public Button btnLoadClashes;
        public CheckBox chbxDeleteFromMain;
        public CheckBox chbxStoryClashes;
        public CheckBox chbxDoneInfo;
        public CheckBox chbxAcceptableInfo;
        public CheckBox chbxResponsibleInfo;
        public CheckBox chbxStat;
        #endregion

    }
}
