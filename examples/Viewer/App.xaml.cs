using System.Windows;

namespace Viewer
{
    public partial class App : Application
    {
    }
}
