using System.Windows;

namespace Defis.ServiceClient
{
    public partial class App : System.Windows.Application
    {
    }
}
