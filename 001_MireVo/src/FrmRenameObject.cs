/*
 * Dialog that renames an object by rewriting its name in six database tables. The constructor
 * stores the connection string and the current name and shows that name in a label. The click
 * handler opens a connection, runs one UPDATE per table that swaps the old name for the typed one,
 * reports success and sets DialogResult to OK.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using MessageBox = System.Windows.MessageBox;

namespace MireVo
{
    public partial class FrmRenameObject : Form
    {
        /// <summary>
        /// Kept from the constructor and used only when the button is clicked.
        /// </summary>
        private string connectionString;
        private string oldNameObject;
        private Label label1;
        private TextBox tbxNewName;
        private Label lblOldName;
        public Button btnLoadClashes;

        public FrmRenameObject(string _connectionString, string _oldNameObject)
        {
            InitializeComponent();
            Location=HelpForms.Position();
            // The label text is set after translation, so its prefix is translated separately
            // through TR.GT.
            TR.TranslateForm(this);
            connectionString = _connectionString;
            oldNameObject = _oldNameObject;
            lblOldName.Text = TR.GT("Старое имя объекта: ")+ oldNameObject;
        }

        private void btnLoadClashes_Click(object sender, EventArgs e)
        {
            int error = 0;
            using SqlConnection myConn = DataBase.OpenConnectDB(connectionString, ref error);
            // A value of 1 in error means the connection failed, so the method returns before any
            // table is touched.
            if (error == 1)
            {
                MessageBox.Show(TR.GT("Не удалось подключиться к SQL серверу! Проверьте все настройки для подключения"));
                return;
            }

            // Null becomes an empty string so each parameter always has a string value. An empty
            // box is accepted: old "A" with new "" sets matching rows to "".
            string newName = tbxNewName.Text ?? "";
            string oldName = oldNameObject ?? "";

            // Only the table name is concatenated, from DataBase fields; both names go in as
            // parameters. Only rows whose nameObject equals the old name change, and zero matches
            // is not an error.
            SqlCommand cmd1 = new SqlCommand("UPDATE " + DataBase.nameTableClash + " SET nameObject = @newName WHERE nameObject = @oldName", myConn);
            cmd1.Parameters.AddWithValue("@newName", newName);
            cmd1.Parameters.AddWithValue("@oldName", oldName);
            cmd1.ExecuteNonQuery();

            cmd1 = new SqlCommand("UPDATE " + DataBase.nameTableDone + " SET nameObject = @newName WHERE nameObject = @oldName", myConn);
            cmd1.Parameters.AddWithValue("@newName", newName);
            cmd1.Parameters.AddWithValue("@oldName", oldName);
            cmd1.ExecuteNonQuery();

            cmd1 = new SqlCommand("UPDATE " + DataBase.nameTableAcceptable + " SET nameObject = @newName WHERE nameObject = @oldName", myConn);
            cmd1.Parameters.AddWithValue("@newName", newName);
            cmd1.Parameters.AddWithValue("@oldName", oldName);
            cmd1.ExecuteNonQuery();

            cmd1 = new SqlCommand("UPDATE " + DataBase.nameTableJournal + " SET nameObject = @newName WHERE nameObject = @oldName", myConn);
            cmd1.Parameters.AddWithValue("@newName", newName);
            cmd1.Parameters.AddWithValue("@oldName", oldName);
            cmd1.ExecuteNonQuery();

            cmd1 = new SqlCommand("UPDATE " + DataBase.nameTableResponsible + " SET nameObject = @newName WHERE nameObject = @oldName", myConn);
            cmd1.Parameters.AddWithValue("@newName", newName);
            cmd1.Parameters.AddWithValue("@oldName", oldName);
            cmd1.ExecuteNonQuery();

            cmd1 = new SqlCommand("UPDATE " + DataBase.nameTableStat + " SET nameObject = @newName WHERE nameObject = @oldName", myConn);
            cmd1.Parameters.AddWithValue("@newName", newName);
            cmd1.Parameters.AddWithValue("@oldName", oldName);
            cmd1.ExecuteNonQuery();

            MessageBox.Show(TR.GT("Объект ") + tbxNewName.Text+ TR.GT(" был изменен в БД!"));
            // On a form shown with ShowDialog, setting OK closes it and returns OK to the caller.
            DialogResult=DialogResult.OK;
            // The using declaration also disposes the connection when the method ends.
            DataBase.CloseConnectDB(myConn);
        }
    }
}
