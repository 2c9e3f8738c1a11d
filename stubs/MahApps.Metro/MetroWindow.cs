// Stand-in for MahApps.Metro's MetroWindow, which no registry here serves: a plain WPF window, nothing else.
namespace MahApps.Metro.Controls
{
    public class MetroWindow : System.Windows.Window
    {
    }
}
