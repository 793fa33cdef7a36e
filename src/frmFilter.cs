using System.Windows.Forms;

namespace BeltaRa.MyTracker
{
    /// <summary>
    /// Asks for the dates between which the tasks are extracted.
    /// </summary>
    public partial class frmFilter : Form
    {
        public frmFilter()
        {
            InitializeComponent();
        }
    }
}
