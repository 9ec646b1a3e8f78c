/*
 * Lets the user export clashes either to a DorriTia XML file or to a SQL Server database, and for
 * the SQL route manages connection settings and the list of stored objects. The constructor
 * restores the server, port, credentials, Windows-auth flag and export format from Config, and the
 * FormClosing handler writes them back together with the form position. Connecting builds a
 * connection string and creates the clash database and its tables when needed. It then appends
 * that database as the catalog, fills the object combo box and enables the object group. The load,
 * delete, rename and Excel buttons each open a modal dialog with that connection string and the
 * selected object name, and rename reloads the list afterwards.
 */
using GARDELIX;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MireVo.Properties;

namespace MireVo
{
    public class FrmExportNavis : Form
    {
		/// <summary>
		/// Null until the first Connect click. After the database step it ends with the clash
		/// database as Initial Catalog. Delete, rename and Excel export refuse to open their
		/// dialogs while it is null or empty.
		/// </summary>
		private string connectionString;

		/// <summary>
		/// Passed by ref to the DataBase calls in UpdateListObjects only; btnConnect_Click declares
		/// a local with the same name, so connect results never reach this field.
		/// </summary>
		private int error = 0;


		private TextBox tbxNameServer;

		private Label label1;

		private Label label2;

		private TextBox tbxPort;

		public Button btnConnect;

		private Label label3;

		private TextBox tbxUserName;

		private Label label4;

		private TextBox tbxPassword;

		private GroupBox gbMain;

		private Label label5;

		private ComboBox cbxObjects;

		public Button btnLoadClashes;

		public Button btnDelete;

		public CheckBox chbxAuthWindows;
        public Button btnRenameObject;

		private Button btnExportToExcel;

		private Button btnGuide;

		private Button btnYouTube;

		public RadioButton rbtXMLDorriTia;

		public RadioButton rbtSQLServer;

		private GroupBox gbSQL;

		public Button btnExportBSXML;

		private IContainer components = null;

		public FrmExportNavis()
		{
			InitializeComponent();
			base.Location = HelpForms.Position();
			TR.TranslateForm(this);
			chbxAuthWindows.CheckedChanged += delegate
			{
				EnableControls();
			};
			btnRenameObject.Click += delegate
			{
				RenameObject();
			};
			btnExportToExcel.MouseEnter +=  new EventHandler(HelpForms.btn_MouseEnter);

			btnExportToExcel.MouseLeave +=  new EventHandler(HelpForms.btn_MouseLeave);
			
			btnExportToExcel.Click += delegate
			{
				ExportToExcel();
			};
			btnLoadClashes.Click += delegate
			{
				LoadClashes();
			};
			btnDelete.MouseEnter += HelpForms.btn_MouseEnter;
			btnDelete.MouseLeave += HelpForms.btn_MouseLeave;
			ToolTip toolTip = new ToolTip();
			toolTip.SetToolTip(btnDelete, TR.GT("Удалить коллизии из базы данных"));
			btnRenameObject.MouseEnter += HelpForms.btn_MouseEnter;
			btnRenameObject.MouseLeave += HelpForms.btn_MouseLeave;
			ToolTip toolTip2 = new ToolTip();
			toolTip2.SetToolTip(btnRenameObject, TR.GT("Переименовать объект"));
			ToolTip toolTip3 = new ToolTip();
			toolTip3.SetToolTip(btnLoadClashes, TR.GT("Выгрузить коллизии в базу данных"));
			ToolTip toolTip4 = new ToolTip();
			toolTip4.SetToolTip(btnConnect, TR.GT("Подключиться к базе данных"));
			this.btnYouTube.MouseEnter += HelpForms.btnYouTube_MouseEnter;
			this.btnYouTube.MouseLeave += HelpForms.btnYouTube_MouseLeave;
			this.btnYouTube.Click += delegate
			{
				HelpForms.btnYouTube_Click(HelpYouTubeVideos.GetLink("Коллизии"));
			};
			this.btnYouTube.Image = new Bitmap(global::MireVo.Properties.Resources.YouTube_Серый);
			this.btnGuide.MouseEnter += HelpForms.btnGuide_MouseEnter;
			this.btnGuide.MouseLeave += HelpForms.btnGuide_MouseLeave;
            btnGuide.Image = new Bitmap(global::MireVo.Properties.Resources.BS_info_grey_24);
			btnGuide.Click += delegate
			{
				HelpForms.OpenInstruction("Коллизии");
			};
			rbtXMLDorriTia.CheckedChanged += delegate (object sender, EventArgs e)
			{
				EnableControls();
			};

			rbtSQLServer.CheckedChanged += delegate (object sender, EventArgs e)
			{
				EnableControls();
			};

			// Restored values are applied before the final EnableControls call. Setting Checked
			// raises CheckedChanged only when the value changes: an unchecked box with a stored
			// "Нет" raises nothing, so the explicit call on the last line is what syncs the
			// controls.
			Config config = new Config("");
			tbxNameServer.Text = config.Read("FrmExportNavistbxNameServer", "");
			tbxPort.Text = config.Read("FrmExportNavistbxPort", "1433");
			tbxUserName.Text = config.Read("FrmExportNavistbxUserName", "");
			tbxPassword.Text = config.Read("FrmExportNavistbxPassword", "");
			// Stays disabled until UpdateListObjects runs after a successful connect, so the
			// object actions cannot be used first.
			gbMain.Enabled = false;
			if (config.Read("FrmExportNavischbxAuthWindows", "Нет") == "Да")
			{
				chbxAuthWindows.Checked = true;
			}
			else
			{
				chbxAuthWindows.Checked = false;
			}

			// Any stored value other than "1", including the default "2", selects SQL Server.
			if (config.Read("FrmExportNavisFormatWork", "2") == "1")//два формата выгрузки 1 - DorriTia, 2 - SQL
			{
				this.rbtSQLServer.Checked = false;
				this.rbtXMLDorriTia.Checked = true;
			}
			else
			{
				this.rbtSQLServer.Checked = true;
				this.rbtXMLDorriTia.Checked = false;
			}
			EnableControls();
		}

		/// <summary>
		/// Writes the same keys the constructor reads. The auth flag is saved as "Да"/"Нет" and the
		/// format as "1"/"2", matching the constructor's string comparisons.
		/// </summary>
		private void FrmExportNavis_FormClosing(object sender, FormClosingEventArgs e)
		{
			Config config = new Config("");
			config.Write("X", base.Location.X.ToString());
			config.Write("Y", base.Location.Y.ToString());
			config.Write("FrmExportNavistbxNameServer", tbxNameServer.Text);
			config.Write("FrmExportNavistbxPort", tbxPort.Text);
			config.Write("FrmExportNavistbxUserName", tbxUserName.Text);
			config.Write("FrmExportNavistbxPassword", tbxPassword.Text);
			if (chbxAuthWindows.Checked)
			{
				config.Write("FrmExportNavischbxAuthWindows", "Да");
			}
			else
			{
				config.Write("FrmExportNavischbxAuthWindows", "Нет");
			}
			if (rbtXMLDorriTia.Checked)
			{
				config.Write("FrmExportNavisFormatWork", "1");
			}
			else
			{
				config.Write("FrmExportNavisFormatWork", "2");
			}
		}


		private void btnConnect_Click(object sender, EventArgs e)
		{
			// Hides the error field; the DataBase calls below set this local to 1 on failure.
			int error = 0;
			if (chbxAuthWindows.Checked == false)
			{
				// With Windows auth off, SQL login credentials are embedded. Otherwise the user
				// fields are ignored, e.g. "srv" and "1433" give "Server=srv,1433;Integrated
				// Security=True;".
				connectionString = "Server=" + tbxNameServer.Text + "," + tbxPort.Text +";User Id=" + tbxUserName.Text + ";Password=" + tbxPassword.Text + ";";
			}
			else
			{
				connectionString = "Server=" + tbxNameServer.Text + "," + tbxPort.Text + ";Integrated Security=True;";
			}
			// This first connection has no Initial Catalog, so the clash database can be checked
			// and created at server level before it is used.
			SqlConnection sqlConnection = DataBase.OpenConnectDB(connectionString, ref error);
			if (error == 1)
			{
				System.Windows.MessageBox.Show(TR.GT("Не удалось подключиться к SQL серверу! Проверьте все настройки для подключения"));
			}
			else
			{
				if (!DataBase.CheckExistDB(DataBase.nameDBClash, sqlConnection))
				{
					DataBase.CreateDB(DataBase.nameDBClash, sqlConnection, ref error);
					if (error == 1)
					{
						System.Windows.MessageBox.Show(TR.GT("Не удалось создать базу данных на SQL сервере! Проверьте права доступа для пользователя!"));
						DataBase.CloseConnectDB(sqlConnection);
						return;
					}
				}
				DataBase.CloseConnectDB(sqlConnection);
				// The string already ends in ';', so the catalog can be appended directly, giving
				// "...;Integrated Security=True;Initial Catalog=" plus nameDBClash plus ";".
				connectionString = connectionString + "Initial Catalog=" + DataBase.nameDBClash + ";";
				sqlConnection = DataBase.OpenConnectDB(connectionString, ref error);
				DataBase.CheckTables(sqlConnection, ref error);
				DataBase.CloseConnectDB(sqlConnection);
				if (error == 1)
				{
					System.Windows.MessageBox.Show(TR.GT("Не удалось создать таблицу на SQL сервере! Проверьте права доступа для пользователя!"));
				}
				else
				{
					System.Windows.MessageBox.Show(TR.GT("Соединение с SQL сервером устанолено!"));
					UpdateListObjects();
				}
			}
		}

		/// <summary>
		/// Keeps the current combo text across the reload and restores it only if that name is
		/// still among the distinct nameObject values. After a rename the old name is gone, so the
		/// box is blanked.
		/// </summary>
		private void UpdateListObjects()
		{
			string text = cbxObjects.Text;
			SqlConnection sqlConnection = DataBase.OpenConnectDB(connectionString, ref error);
			List<string> nameObjects = DataBase.GetListFromDB("SELECT DISTINCT nameObject FROM " + DataBase.nameTableClash, sqlConnection, 0);
			cbxObjects.Items.Clear();
			cbxObjects.Items.AddRange(nameObjects.ToArray());
			// This is the only place gbMain becomes enabled, which gates all object actions behind
			// a successful connect.
			gbMain.Enabled = true;
			DataBase.CloseConnectDB(sqlConnection);
			if (nameObjects.Contains(text))
			{
				cbxObjects.Text = text;
			}
			else
			{
				cbxObjects.Text = "";
			}
		}

		/// <summary>
		/// Does no connection or object check of its own; it relies on btnLoadClashes living in
		/// gbMain, which stays disabled until UpdateListObjects has run.
		/// </summary>
		private void LoadClashes()
		{
			using FrmLoadClashes frmLoadClashes = new FrmLoadClashes(connectionString, cbxObjects.Text);
			frmLoadClashes.ShowDialog();
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(connectionString))
			{
				System.Windows.MessageBox.Show(TR.GT("Вы еще не подключились к серверу!"));
			}
			else if (string.IsNullOrEmpty(cbxObjects.Text))
			{
				System.Windows.MessageBox.Show(TR.GT("Объект не выбран!"));
			}
			else
			{
				using FrmDeleteInformation frmDeleteInformation = new FrmDeleteInformation(connectionString, cbxObjects.Text);
				frmDeleteInformation.ShowDialog();
			}
		}

		/// <summary>
		/// Two independent toggles. Windows auth disables the credential boxes. The format choice
		/// switches between the whole gbSQL group and the XML button; gbSQL contains gbMain, so
		/// choosing XML also disables the object actions.
		/// </summary>
		private void EnableControls()
		{
			if (chbxAuthWindows.Checked == true)
			{
				tbxUserName.Enabled = false;
				tbxPassword.Enabled = false;
			}
			else
			{
				tbxUserName.Enabled = true;
				tbxPassword.Enabled = true;
			}
			if (rbtXMLDorriTia.Checked == true)
			{
				gbSQL.Enabled = false;
				btnExportBSXML.Enabled = true;
			}
			else
			{
				gbSQL.Enabled = true;
				btnExportBSXML.Enabled = false;
			}
		}

		/// <summary>
		/// The list is reloaded after the dialog closes, whatever the dialog did, so the combo box
		/// reflects names now in the database.
		/// </summary>
		private void RenameObject()
		{
			if (string.IsNullOrEmpty(connectionString))
			{
				System.Windows.MessageBox.Show(TR.GT("Вы еще не подключились к серверу!"));
			}
			else if (string.IsNullOrEmpty(cbxObjects.Text))
			{
				System.Windows.MessageBox.Show(TR.GT("Объект не выбран!"));
			}
			else
			{
				using FrmRenameObject frmRenameObject = new FrmRenameObject(connectionString, cbxObjects.Text);
				frmRenameObject.ShowDialog();
				UpdateListObjects();
			}
		}

		private void ExportToExcel()
		{
			if (string.IsNullOrEmpty(connectionString))
			{
				System.Windows.MessageBox.Show(TR.GT("Вы еще не подключились к серверу!"));
			}
			else if (string.IsNullOrEmpty(cbxObjects.Text))
			{
				System.Windows.MessageBox.Show(TR.GT("Объект не выбран!"));
			}
			else
			{
				using FrmExportExcel frmExportExcel = new FrmExportExcel(connectionString, cbxObjects.Text);
				frmExportExcel.ShowDialog();
			}
		}

		/// <summary>
		/// The XML route needs neither a connection string nor a selected object.
		/// </summary>
		private void btnExportBSXML_Click(object sender, EventArgs e)
		{
			using FrmExportDorriTiaXML frmExportDorriTiaXML = new FrmExportDorriTiaXML();
			frmExportDorriTiaXML.ShowDialog();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Nests gbMain inside gbSQL, which the enable logic depends on. Only btnDelete,
		/// btnConnect, btnExportBSXML and FormClosing are wired here; the remaining handlers are
		/// attached in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmExportNavis));
			this.tbxNameServer = new TextBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.tbxPort = new TextBox();
			this.label3 = new Label();
			this.tbxUserName = new TextBox();
			this.label4 = new Label();
			this.tbxPassword = new TextBox();
			this.gbMain = new GroupBox();
			this.btnExportToExcel = new Button();
			this.btnRenameObject = new Button();
			this.btnDelete = new Button();
			this.btnLoadClashes = new Button();
			this.label5 = new Label();
			this.cbxObjects = new ComboBox();
			this.chbxAuthWindows = new CheckBox();
			this.btnGuide = new Button();
			this.btnYouTube = new Button();
			this.btnConnect = new Button();
			this.rbtXMLDorriTia = new RadioButton();
			this.rbtSQLServer = new RadioButton();
			this.gbSQL = new GroupBox();
			this.btnExportBSXML = new Button();
			this.gbMain.SuspendLayout();
			this.gbSQL.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbxNameServer
			// 
			this.tbxNameServer.Location = new Point(129, 24);
			this.tbxNameServer.Name = "tbxNameServer";
			this.tbxNameServer.Size = new Size(214, 20);
			this.tbxNameServer.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(6, 27);
			this.label1.Name = "label1";
			this.label1.Size = new Size(117, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Введите имя сервера";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(6, 53);
			this.label2.Name = "label2";
			this.label2.Size = new Size(75, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Введите порт";
			// 
			// tbxPort
			// 
			this.tbxPort.Location = new Point(129, 50);
			this.tbxPort.Name = "tbxPort";
			this.tbxPort.Size = new Size(214, 20);
			this.tbxPort.TabIndex = 2;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(6, 79);
			this.label3.Name = "label3";
			this.label3.Size = new Size(103, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Имя пользователя";
			// 
			// tbxUserName
			// 
			this.tbxUserName.Location = new Point(129, 76);
			this.tbxUserName.Name = "tbxUserName";
			this.tbxUserName.Size = new Size(214, 20);
			this.tbxUserName.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new Point(6, 105);
			this.label4.Name = "label4";
			this.label4.Size = new Size(45, 13);
			this.label4.TabIndex = 8;
			this.label4.Text = "Пароль";
			// 
			// tbxPassword
			// 
			this.tbxPassword.Location = new Point(129, 102);
			this.tbxPassword.Name = "tbxPassword";
			this.tbxPassword.Size = new Size(214, 20);
			this.tbxPassword.TabIndex = 7;
			// 
			// gbMain
			// 
			this.gbMain.Controls.Add(this.btnExportToExcel);
			this.gbMain.Controls.Add(this.btnRenameObject);
			this.gbMain.Controls.Add(this.btnDelete);
			this.gbMain.Controls.Add(this.btnLoadClashes);
			this.gbMain.Controls.Add(this.label5);
			this.gbMain.Controls.Add(this.cbxObjects);
			this.gbMain.Location = new Point(9, 212);
			this.gbMain.Name = "gbMain";
			this.gbMain.Size = new Size(334, 127);
			this.gbMain.TabIndex = 9;
			this.gbMain.TabStop = false;
			this.gbMain.Text = "Выгрузка коллизий в БД";
			// 
			// btnExportToExcel
			// 
			this.btnExportToExcel.BackColor = Color.WhiteSmoke;
			this.btnExportToExcel.FlatAppearance.BorderColor = Color.WhiteSmoke;
			this.btnExportToExcel.FlatAppearance.BorderSize = 0;
			this.btnExportToExcel.FlatAppearance.MouseDownBackColor = Color.WhiteSmoke;
			this.btnExportToExcel.FlatAppearance.MouseOverBackColor = Color.WhiteSmoke;
			this.btnExportToExcel.FlatStyle = FlatStyle.Flat;
			this.btnExportToExcel.ForeColor = SystemColors.ButtonHighlight;
			this.btnExportToExcel.Image = global::MireVo.Properties.Resources.BS_excel_upload_24;
			this.btnExportToExcel.Location = new Point(91, 77);
			this.btnExportToExcel.Name = "btnExportToExcel";
			this.btnExportToExcel.Size = new Size(36, 36);
			this.btnExportToExcel.TabIndex = 55;
			this.btnExportToExcel.UseVisualStyleBackColor = false;
			// 
			// btnRenameObject
			// 
			this.btnRenameObject.FlatAppearance.BorderColor = Color.WhiteSmoke;
			this.btnRenameObject.FlatStyle = FlatStyle.Flat;
			this.btnRenameObject.Image = global::MireVo.Properties.Resources.BS_edit_24;
			this.btnRenameObject.Location = new Point(48, 77);
			this.btnRenameObject.Name = "btnRenameObject";
			this.btnRenameObject.Size = new Size(36, 36);
			this.btnRenameObject.TabIndex = 12;
			this.btnRenameObject.UseVisualStyleBackColor = true;
			// 
			// btnDelete
			// 
			this.btnDelete.FlatAppearance.BorderColor = Color.WhiteSmoke;
			this.btnDelete.FlatStyle = FlatStyle.Flat;
			this.btnDelete.ForeColor = SystemColors.ButtonHighlight;
			this.btnDelete.Image = (Image)resources.GetObject("btnDelete.Image");
			this.btnDelete.Location = new Point(6, 77);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new Size(36, 36);
			this.btnDelete.TabIndex = 11;
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
			// 
			// btnLoadClashes
			// 
			this.btnLoadClashes.FlatAppearance.BorderColor = Color.WhiteSmoke;
			this.btnLoadClashes.Image = global::MireVo.Properties.Resources.BS_коллизии_upload_24;
			this.btnLoadClashes.ImageAlign = ContentAlignment.MiddleLeft;
			this.btnLoadClashes.Location = new Point(228, 77);
			this.btnLoadClashes.Name = "btnLoadClashes";
			this.btnLoadClashes.Size = new Size(100, 36);
			this.btnLoadClashes.TabIndex = 10;
			this.btnLoadClashes.Text = "Выгрузить коллизии";
			this.btnLoadClashes.TextAlign = ContentAlignment.MiddleRight;
			this.btnLoadClashes.UseVisualStyleBackColor = true;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(6, 28);
			this.label5.Name = "label5";
			this.label5.Size = new Size(190, 13);
			this.label5.TabIndex = 10;
			this.label5.Text = "Выберите или введите имя объекта";
			// 
			// cbxObjects
			// 
			this.cbxObjects.FormattingEnabled = true;
			this.cbxObjects.Location = new Point(6, 49);
			this.cbxObjects.Name = "cbxObjects";
			this.cbxObjects.Size = new Size(322, 21);
			this.cbxObjects.TabIndex = 0;
			// 
			// chbxAuthWindows
			// 
			this.chbxAuthWindows.AutoSize = true;
			this.chbxAuthWindows.Location = new Point(9, 133);
			this.chbxAuthWindows.Name = "chbxAuthWindows";
			this.chbxAuthWindows.Size = new Size(139, 17);
			this.chbxAuthWindows.TabIndex = 10;
			this.chbxAuthWindows.Text = "Авторизация Windows";
			this.chbxAuthWindows.UseVisualStyleBackColor = true;
			// 
			// btnGuide
			// 
			this.btnGuide.BackColor = Color.WhiteSmoke;
			this.btnGuide.FlatAppearance.BorderColor = Color.WhiteSmoke;
			this.btnGuide.FlatAppearance.BorderSize = 0;
			this.btnGuide.FlatAppearance.MouseDownBackColor = Color.WhiteSmoke;
			this.btnGuide.FlatAppearance.MouseOverBackColor = Color.WhiteSmoke;
			this.btnGuide.FlatStyle = FlatStyle.Flat;
			this.btnGuide.ForeColor = SystemColors.ButtonHighlight;
			this.btnGuide.Image = global::MireVo.Properties.Resources.BS_info_color_24;
			this.btnGuide.Location = new Point(15, 460);
			this.btnGuide.Name = "btnGuide";
			this.btnGuide.Size = new Size(32, 32);
			this.btnGuide.TabIndex = 66;
			this.btnGuide.UseVisualStyleBackColor = false;
			// 
			// btnYouTube
			// 
			this.btnYouTube.BackColor = Color.WhiteSmoke;
			this.btnYouTube.FlatAppearance.BorderColor = Color.WhiteSmoke;
			this.btnYouTube.FlatAppearance.BorderSize = 0;
			this.btnYouTube.FlatAppearance.MouseDownBackColor = Color.WhiteSmoke;
			this.btnYouTube.FlatAppearance.MouseOverBackColor = Color.WhiteSmoke;
			this.btnYouTube.FlatStyle = FlatStyle.Flat;
			this.btnYouTube.ForeColor = SystemColors.ButtonHighlight;
			this.btnYouTube.Image = global::MireVo.Properties.Resources.YouTube;
			this.btnYouTube.Location = new Point(53, 460);
			this.btnYouTube.Name = "btnYouTube";
			this.btnYouTube.Size = new Size(40, 32);
			this.btnYouTube.TabIndex = 65;
			this.btnYouTube.UseVisualStyleBackColor = false;
			// 
			// btnConnect
			// 
			this.btnConnect.FlatAppearance.BorderColor = Color.WhiteSmoke;
			this.btnConnect.Image = global::MireVo.Properties.Resources.BS_Connect_24;
			this.btnConnect.ImageAlign = ContentAlignment.MiddleLeft;
			this.btnConnect.Location = new Point(9, 161);
			this.btnConnect.Name = "btnConnect";
			this.btnConnect.Size = new Size(100, 36);
			this.btnConnect.TabIndex = 4;
			this.btnConnect.Text = "Соединить";
			this.btnConnect.TextAlign = ContentAlignment.MiddleRight;
			this.btnConnect.UseVisualStyleBackColor = true;
			this.btnConnect.Click += new EventHandler(this.btnConnect_Click);
			// 
			// rbtXMLDorriTia
			// 
			this.rbtXMLDorriTia.AutoSize = true;
			this.rbtXMLDorriTia.Location = new Point(15, 12);
			this.rbtXMLDorriTia.Name = "rbtXMLDorriTia";
			this.rbtXMLDorriTia.Size = new Size(155, 17);
			this.rbtXMLDorriTia.TabIndex = 67;
			this.rbtXMLDorriTia.TabStop = true;
			this.rbtXMLDorriTia.Text = "Выгрузить в XML DorriTia";
			this.rbtXMLDorriTia.UseVisualStyleBackColor = true;
			// 
			// rbtSQLServer
			// 
			this.rbtSQLServer.AutoSize = true;
			this.rbtSQLServer.Location = new Point(15, 80);
			this.rbtSQLServer.Name = "rbtSQLServer";
			this.rbtSQLServer.Size = new Size(152, 17);
			this.rbtSQLServer.TabIndex = 68;
			this.rbtSQLServer.TabStop = true;
			this.rbtSQLServer.Text = "Выгрузить на SQL Server";
			this.rbtSQLServer.UseVisualStyleBackColor = true;
			// 
			// gbSQL
			// 
			this.gbSQL.Controls.Add(this.label1);
			this.gbSQL.Controls.Add(this.tbxNameServer);
			this.gbSQL.Controls.Add(this.tbxPort);
			this.gbSQL.Controls.Add(this.label2);
			this.gbSQL.Controls.Add(this.btnConnect);
			this.gbSQL.Controls.Add(this.chbxAuthWindows);
			this.gbSQL.Controls.Add(this.tbxUserName);
			this.gbSQL.Controls.Add(this.gbMain);
			this.gbSQL.Controls.Add(this.label3);
			this.gbSQL.Controls.Add(this.label4);
			this.gbSQL.Controls.Add(this.tbxPassword);
			this.gbSQL.Location = new Point(15, 103);
			this.gbSQL.Name = "gbSQL";
			this.gbSQL.Size = new Size(353, 351);
			this.gbSQL.TabIndex = 69;
			this.gbSQL.TabStop = false;
			// 
			// btnExportBSXML
			// 
			this.btnExportBSXML.FlatAppearance.BorderColor = Color.WhiteSmoke;
			this.btnExportBSXML.Image = global::MireVo.Properties.Resources.BS_коллизии_upload_24;
			this.btnExportBSXML.ImageAlign = ContentAlignment.MiddleLeft;
			this.btnExportBSXML.Location = new Point(15, 35);
			this.btnExportBSXML.Name = "btnExportBSXML";
			this.btnExportBSXML.Size = new Size(100, 36);
			this.btnExportBSXML.TabIndex = 56;
			this.btnExportBSXML.Text = "Выгрузить коллизии";
			this.btnExportBSXML.TextAlign = ContentAlignment.MiddleRight;
			this.btnExportBSXML.UseVisualStyleBackColor = true;
			this.btnExportBSXML.Click += new EventHandler(this.btnExportBSXML_Click);
			// 
			// FrmExportNavis
			// 
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.WhiteSmoke;
			this.ClientSize = new Size(372, 506);
			this.Controls.Add(this.btnExportBSXML);
			this.Controls.Add(this.gbSQL);
			this.Controls.Add(this.rbtSQLServer);
			this.Controls.Add(this.rbtXMLDorriTia);
			this.Controls.Add(this.btnGuide);
			this.Controls.Add(this.btnYouTube);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "FrmExportNavis";
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "Выгрузить коллизии";
			this.FormClosing += new FormClosingEventHandler(this.FrmExportNavis_FormClosing);
			this.gbMain.ResumeLayout(false);
			this.gbMain.PerformLayout();
			this.gbSQL.ResumeLayout(false);
			this.gbSQL.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
