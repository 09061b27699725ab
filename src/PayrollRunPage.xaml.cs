/*
 * Code-behind whose only work is loading the control's XAML markup.
 */
using System.Windows.Controls;

namespace Ralrotix.Desktop.Pages;

public partial class PayrollRunPage : UserControl
{
    public PayrollRunPage() => InitializeComponent();
}
