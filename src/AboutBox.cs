using System.Windows.Forms;

namespace SpringEmbedders
{
    /// <summary>
    /// The program's name and an OK button.
    /// </summary>
    public partial class AboutBox : Form
    {
        public AboutBox()
        {
            InitializeComponent();
        }
    }
}
