using System.Windows;

namespace Ralrotix.Desktop;

public partial class App : Application
{
}
