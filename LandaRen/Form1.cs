using System.Windows.Forms;

namespace LandaRen
{
    /// <summary>
    /// The start-up dialog: OK lets the client start, Cancel shuts it down.
    /// </summary>
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }
    }
}
