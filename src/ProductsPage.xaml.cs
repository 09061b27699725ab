/*
 * Code-behind whose only work is loading the control's XAML markup.
 */
using System.Windows.Controls;

namespace Ralrotix.Desktop.Pages;

public partial class ProductsPage : UserControl
{
    public ProductsPage() => InitializeComponent();
}
