using System.Reflection;
using System.Windows.Forms;

namespace BeltaRa.MyTracker
{
    /// <summary>
    /// The About dialog: the product, its version and what the assembly says of itself.
    /// </summary>
    public partial class frmAboutBox : Form
    {
        public frmAboutBox()
        {
            InitializeComponent();
            this.Text = "About " + Application.ProductName;
            lblProductName.Text = Application.ProductName;
            lblVersion.Text = "Version " + Application.ProductVersion;
            AssemblyDescriptionAttribute description = (AssemblyDescriptionAttribute)Assembly.GetExecutingAssembly().GetCustomAttribute(typeof(AssemblyDescriptionAttribute));
            txtDescription.Text = description == null ? string.Empty : description.Description;
        }
    }
}
