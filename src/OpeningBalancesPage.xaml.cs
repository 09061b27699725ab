/*
 * Code-behind whose only work is loading the control's XAML markup.
 */
using System.Windows.Controls;

namespace Ralrotix.Desktop.Pages;

public partial class OpeningBalancesPage : UserControl
{
    public OpeningBalancesPage() => InitializeComponent();
}
