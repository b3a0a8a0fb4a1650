/*
 * A fixed-size login dialog whose controls InitializeComponent builds.
 */
namespace EFDataProvider
{
    using System.Windows.Forms;

    public partial class Login : Form
    {
        public Login()
        {
            InitializeComponent();
        }
    }
}
