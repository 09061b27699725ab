/*
 * Code-behind only loads the XAML markup and has no other logic.
 */
using System.Windows.Controls;

namespace Ralrotix.Desktop.Pages;

public partial class VouchersPage : UserControl
{
    public VouchersPage()
    {
        InitializeComponent();
    }
}
