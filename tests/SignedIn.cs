namespace EFDataProvider.Tests
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using EFDataProvider.Service;
    using Xunit;

    // GetLogin keeps the first login for the life of the process, so the run signs in once, the
    // way a caller does: the first dialog is cancelled, the second is answered. Then the database
    // that the stand-in lacks is made, as the program does after signing in.
    public class SignedIn
    {
        public const string User = "welsalor";
        public const string Password = "Label-Printer-1";

        public SignedIn()
        {
            // The cancel must come first: once a login is kept, GetLogin shows no more dialogs.
            CancelError = Record.Exception(() => Answer(null));
            ConnectionString = Answer(User);

            var service = new SqlServerService();
            // Checked before and after so a test can tell what CreateNewDatabase did.
            DatabaseExistedBefore = service.CheckSQLDatabaseExists();
            service.CreateNewDatabase();
            DatabaseExistsAfter = service.CheckSQLDatabaseExists();
        }

        public Exception CancelError { get; private set; }

        public string ConnectionString { get; private set; }

        public bool DatabaseExistedBefore { get; private set; }

        public bool DatabaseExistsAfter { get; private set; }

        private static string Answer(string user)
        {
            // GetLogin blocks on the dialog, so the answer is typed from another task.
            var typing = Task.Run(() =>
            {
                Form form = null;
                // Polls every 50 ms for up to 600 tries, about 30 seconds.
                for (int i = 0; i < 600 && form == null; i++)
                {
                    Thread.Sleep(50);
                    form = Application.OpenForms.OfType<Login>().FirstOrDefault();
                }
                // The controls belong to the dialog's thread, so the typing and the click go
                // through Invoke.
                form.Invoke((Action)(() =>
                {
                    if (user == null)
                    {
                        ((Button)form.CancelButton).PerformClick();
                        return;
                    }
                    form.Controls["userName"].Text = user;
                    form.Controls["password"].Text = Password;
                    ((Button)form.AcceptButton).PerformClick();
                }));
            });
            try
            {
                return WelsaLorContext.GetLogin();
            }
            finally
            {
                // Waiting keeps the typing task from outliving this call and brings its failures
                // out here.
                typing.Wait();
            }
        }
    }

    /// <summary>
    /// One SignedIn is shared by every test in this collection. Those tests don't run in parallel.
    /// </summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<SignedIn>
    {
    }
}
