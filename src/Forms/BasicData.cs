using System.Windows.Forms;

namespace DordaVik.Forms
{
    public partial class BasicData : Form
    {
    }
}
